// What Unity builds from the game's scene files, written as the shortest code that creates the game's real
// classes: for each scene name the code loads, its objects, their components and the references between them
// that the code needs. Engine-typed fields left null get blank placeholders from the engine stand-in.
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	public const string First = "00LoaderScene";

	public static void Register()
	{
		Engine.Version = "1.0.0";
		Engine.RegisterScene("00LoaderScene", LoaderScene);
		Engine.RegisterScene("IntermediateSwitch", () => Add<Intermediate>("Intermediate"));
		Engine.RegisterScene("GameMainScene", GameMainScene);
		RegisterMiniGames();
	}

	// ---------------------------------------------------------------- helpers
	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	// A tk2d button that sends its click to the target's method.
	static tk2dUIItem Button(string name, Transform parent, Component target, string method)
	{
		tk2dUIItem item = Add<tk2dUIItem>(name, parent);
		item.sendMessageTarget = target.gameObject;
		item.SendMessageOnClickMethodName = method;
		return item;
	}

	// A button made of the game's tkUI_ButtonExtended on a tk2d item with its collider.
	static tkUI_ButtonExtended GameButton(string name, Transform parent, Component target, string method)
	{
		tk2dUIItem item = Button(name, parent, target, method);
		item.gameObject.AddComponent<BoxCollider>();
		return item.gameObject.AddComponent<tkUI_ButtonExtended>();
	}

	// A button whose own script takes the click (its OnClick method, as tk2d sends it).
	static T OnClickButton<T>(string name, Transform parent, bool active = true) where T : Component
	{
		GameObject go = Obj(name, parent, active);
		T script = go.AddComponent<T>();
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = go;
		item.SendMessageOnClickMethodName = "OnClick";
		return script;
	}

	static TextAsset Csv(string name)
	{
		return new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", name + ".csv"))) { name = name };
	}

	static TMPro.TextMeshPro Text(string name, Transform parent, string text = "")
	{
		TMPro.TextMeshPro t = Add<TMPro.TextMeshPro>(name, parent);
		t.text = text;
		return t;
	}

	static void MainCamera(string name, Transform parent = null)
	{
		GameObject cam = Obj(name, parent);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<AudioSource>();
	}

	// ---------------------------------------------------------------- 00LoaderScene
	static void LoaderScene()
	{
		Add<GlobalEventsDispatcher>("GlobalEventsDispatcher");
		Add<AdsManager>("AdsManager");
		Add<NotificationManager>("NotificationManager");
		Add<PlayFabManager>("PlayFabManager");
		Add<GPlayManager>("GPlayManager");

		UI_AlphaDisclaimer disclaimer = Add<UI_AlphaDisclaimer>("AlphaDisclaimer");
		disclaimer.Container_AlphaDisclaimer = Obj("Container_AlphaDisclaimer", disclaimer.transform);
		Text("txtDisclaimer", disclaimer.Container_AlphaDisclaimer.transform, "This is an alpha version of the game. Thanks for playing!");
		Button("btn_CloseDisclaimer", disclaimer.Container_AlphaDisclaimer.transform, disclaimer, "CloseForever");
		disclaimer.Container_Version1_Removed = Obj("Container_Version1_Removed", disclaimer.transform);
		Text("txtVersionRemoved", disclaimer.Container_Version1_Removed.transform, "This version was removed: your game starts again with a gift.");
		Button("btn_CloseVersionRemoved", disclaimer.Container_Version1_Removed.transform, disclaimer, "CloseForever");
		disclaimer.Container_UpdateRequired = Obj("Container_UpdateRequired", disclaimer.transform, false);
		Text("txtUpdateRequired", disclaimer.Container_UpdateRequired.transform, "Update required: please update the game from the store.");
		Button("btn_GoStore", disclaimer.Container_UpdateRequired.transform, disclaimer, "Go_Store_Update");

		LoaderSceneManager loader = Add<LoaderSceneManager>("LoaderSceneManager");
		loader.Canvas_Preloader = Obj("Canvas_Preloader", loader.transform);
		loader.tkui_progress_Loading = Add<tk2dUIProgressBar>("tkui_progress_Loading", loader.Canvas_Preloader.transform);
		loader.txt_Steps = Text("txt_Steps", loader.Canvas_Preloader.transform);
		loader.Container_FirstTimeMessage = Obj("Container_FirstTimeMessage", loader.Canvas_Preloader.transform, false);
		Text("txtFirstTime", loader.Container_FirstTimeMessage.transform, "Preparing your game for the first time...");
		loader.Container_PreloaderCam = Obj("Container_PreloaderCam", null, false);
		MainCamera("PreloaderCamera", loader.Container_PreloaderCam.transform);
	}

	// ---------------------------------------------------------------- GameMainScene
	// The objects every part of the game reaches through UI_Manager, GameLogic and the managers; each part of the
	// scene below fills its own objects.
	static UI_Manager ui;
	static GameLogic logic;

	static void GameMainScene()
	{
		MainCamera("Main Camera");
		logic = Add<GameLogic>("GameLogic");
		logic.CSV_ClickerGames = Csv("CSV_ClickerGames");
		logic.CSV_ClickerBoosts = Csv("CSV_ClickerBoosts");
		logic.CSV_Minions = Csv("CSV_Minions");
		logic.CSV_PowerCards = Csv("CSV_PowerCards");
		tk2dUIItem tapArea = Button("TapArea", null, logic, "OnTapForMoney");
		tapArea.SendMessageOnDownMethodName = "OnDownTap";
		tapArea.SendMessageOnReleaseMethodName = "OnReleaseTap";

		Add<InventoryManager>("InventoryManager");
		Add<TotBox>("TotBox");
		Add<FriendsManager>("FriendsManager");
		Add<FBManager>("FBManager");
		Add<AchievementsManager>("AchievementsManager");
		Add<PowerCardsManager>("PowerCardsManager");
		Add<TeamsManager>("TeamsManager");
		Add<KattierManager>("KattierManager");
		Add<SoundManager>("SoundManager").gameObject.AddComponent<AudioSource>();

		ui = Add<UI_Manager>("UI_Manager");
		ui.ModalOneClickerGameDetails = Add<UI_ModalClickerDetails>("ModalClickerDetails", null, false);
		ui.ModalWhileAFK = Add<UI_ModalWhileAFK>("ModalWhileAFK", null, false);
		ui.ModalAdBosts = Add<UI_ModalAdBoost>("ModalAdBoost", null, false);
		ui.ModalNews = Add<UI_ModalNews>("ModalNews", null, false);
		ui.DebugWindow = Add<UI_ModalDebug>("ModalDebug", null, false);
		ui.ModalPrestige = Add<UI_ModalPrestige>("ModalPrestige", null, false);
		ui.ModalSetName = Add<UI_ModalSetUserName>("ModalSetName", null, false);
		Text("txtSetName", ui.ModalSetName.transform, "What is your name, master?");
		ui.ModalSetName.Input = Add<tk2dUITextInput>("InputName", ui.ModalSetName.transform);
		ui.ModalSetName.txtError = Add<tk2dTextMesh>("txtError", ui.ModalSetName.transform);
		Button("btn_NameOk", ui.ModalSetName.transform, ui.ModalSetName, "NameSelected");
		ui.ModalOptions = Add<UI_ModalOptions>("ModalOptions", null, false);
		ui.ModalStats = Add<UI_ModalStatistics>("ModalStats", null, false);
		ui.Panel_IngameAchievements = Add<UI_ModalIngameAchievements>("ModalIngameAchievements");
		ui.ModalDailyRewards = Add<UI_ModalDailyRewards>("ModalDailyRewards");
		ui.Panel_Cards = Add<UIPanel_Cards>("Panel_Cards");
		ui.Panel_Minions = Add<UIPanel_Minions>("Panel_Minions");
		ui.Panel_Perks = Add<UIPanel_Perks>("Panel_Perks");
		ui.Panel_MiniGames = Add<UIPanel_MiniGames>("Panel_MiniGames");
		ui.Panel_Player = Add<UIPanel_Player>("Panel_Player");

		Economy();
		Boosts();
		Progression();
		Play();
		Meta();
	}
}
