// What Unity builds from the game's scene files, written as the shortest code that creates the game's real
// classes: for each scene name the code loads, its objects, their components and the references between them
// that the code needs. Engine-typed fields left null get blank placeholders from the engine stand-in.
using System.IO;
using CinemaDirector;
using UnityEngine;

/// <summary>
/// Registers six scene builders with Engine and builds each scene's object tree in code: every
/// builder makes GameObjects with Obj, adds the game's components with Add, and assigns the fields
/// those components read, so a scene's references all exist once its builder returns. Clickable
/// parts are tk2dUIItem objects that send a named message to a target's GameObject, made through
/// Button, GameButton, OnClickButton or ScriptButton. GameMainScene first stores the UI_Manager and
/// GameLogic in the static ui and logic fields, then runs Economy, Boosts, Progression, Play and
/// Meta in that order. Later parts rely on objects made by earlier ones, such as the player panel's
/// containers that Prestige and Tournaments create before PlayerPanel fills them. The three
/// mini-game scenes each build under their own root, lifted 100, 200 or 300 units up.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Equals the name under which Register records LoaderScene, so the constant and that literal
	/// have to change together.
	/// </summary>
	public const string First = "00LoaderScene";

	/// <summary>
	/// Pairs each scene name with the method that builds it; IntermediateSwitch needs no method of
	/// its own, as its lambda makes a single Intermediate component on an object named
	/// Intermediate, and the three mini-game names are added through RegisterMiniGames, which makes
	/// six names in all.
	/// </summary>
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
		// Every object a builder makes comes from here, so the names given here are the names the
		// objects carry at run time, and any lookup by name depends on them.
		GameObject go = new GameObject(name);
		// The false argument of SetParent keeps the new object's local position, rotation and
		// scale as they are, so a fresh child sits exactly at its parent's origin; a null parent
		// leaves the object at the scene root.
		if (parent != null) go.transform.SetParent(parent, false);
		// The active flag is applied after parenting; an object made with active false stays
		// hidden, and so does everything later placed under it, until something turns it on.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Makes the object and adds T in one step; the object's active state is already set when T
	/// goes on, so a component built with active false sits on a hidden object from the start.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Adds T to an object that already exists, for a second component beside one made earlier, as
	/// with the gift icon's sprite or the achievement collect button's sliced sprite.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	// A tk2d button that sends its click to the target's method.
	static tk2dUIItem Button(string name, Transform parent, Component target, string method)
	{
		tk2dUIItem item = Add<tk2dUIItem>(name, parent);
		// The message goes to the target's GameObject, not to the component passed in; tk2d
		// delivers it by SendMessage, so any script on that object with a method of that name can
		// receive it.
		item.sendMessageTarget = target.gameObject;
		// Only the click message is set here; callers that need press or release set those names
		// on the returned item, as the main tap area and the Loopy Roads pedals do.
		item.SendMessageOnClickMethodName = method;
		return item;
	}

	// A button made of the game's tkUI_ButtonExtended on a tk2d item with its collider.
	static tkUI_ButtonExtended GameButton(string name, Transform parent, Component target, string method)
	{
		// The tk2d item comes first, then a BoxCollider and the tkUI_ButtonExtended on the same
		// object; callers keep the extended button, and the item and collider are reached through
		// its GameObject.
		tk2dUIItem item = Button(name, parent, target, method);
		item.gameObject.AddComponent<BoxCollider>();
		return item.gameObject.AddComponent<tkUI_ButtonExtended>();
	}

	// A button whose own script takes the click (its OnClick method, as tk2d sends it).
	static T OnClickButton<T>(string name, Transform parent, bool active = true) where T : Component
	{
		// The object gets its active state before either component is added, so a button made
		// hidden receives its script and its tk2d item while hidden.
		GameObject go = Obj(name, parent, active);
		T script = go.AddComponent<T>();
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		// The item targets its own object with OnClick, so the click reaches the script T added
		// just above; ScriptButton reuses this and only replaces the method name.
		item.sendMessageTarget = go;
		item.SendMessageOnClickMethodName = "OnClick";
		return script;
	}

	static TextAsset Csv(string name)
	{
		// Reads <name>.csv from a Data folder under the program's base directory and wraps the
		// whole text in a TextAsset named after the file, so CSV_Minions comes from
		// Data/CSV_Minions.csv; File.ReadAllText throws when the file or the folder is absent,
		// which stops the scene build at that line.
		return new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", name + ".csv"))) { name = name };
	}

	static TMPro.TextMeshPro Text(string name, Transform parent, string text = "")
	{
		// Puts a TextMeshPro on a new child object and sets its text; the default empty string
		// leaves a label blank for the game to fill later, while fixed captions pass their wording
		// here.
		TMPro.TextMeshPro t = Add<TMPro.TextMeshPro>(name, parent);
		t.text = text;
		return t;
	}

	static void MainCamera(string name, Transform parent = null)
	{
		// The MainCamera tag is what Unity's Camera.main searches for; the same object also
		// carries the AudioListener and an AudioSource.
		GameObject cam = Obj(name, parent);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<AudioSource>();
	}

	// ---------------------------------------------------------------- 00LoaderScene
	static void LoaderScene()
	{
		// The service managers come first, each on a root object that carries its class name and
		// has no children or fields set here.
		Add<GlobalEventsDispatcher>("GlobalEventsDispatcher");
		Add<AdsManager>("AdsManager");
		Add<NotificationManager>("NotificationManager");
		Add<PlayFabManager>("PlayFabManager");
		Add<GPlayManager>("GPlayManager");

		// The disclaimer holds three message boxes as children of its own object: the alpha notice
		// and the version-removed notice start active, the update-required box starts hidden; the
		// first two close buttons both send CloseForever to the disclaimer and the third sends
		// Go_Store_Update.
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

		// The loader's preloader view: a progress bar and a steps text under Canvas_Preloader, a
		// first-run message that starts hidden, and a camera of its own.
		LoaderSceneManager loader = Add<LoaderSceneManager>("LoaderSceneManager");
		loader.Canvas_Preloader = Obj("Canvas_Preloader", loader.transform);
		loader.tkui_progress_Loading = Add<tk2dUIProgressBar>("tkui_progress_Loading", loader.Canvas_Preloader.transform);
		loader.txt_Steps = Text("txt_Steps", loader.Canvas_Preloader.transform);
		loader.Container_FirstTimeMessage = Obj("Container_FirstTimeMessage", loader.Canvas_Preloader.transform, false);
		Text("txtFirstTime", loader.Container_FirstTimeMessage.transform, "Preparing your game for the first time...");
		// The preloader camera sits under a hidden container at the scene root rather than under
		// Canvas_Preloader, so it stays off while Container_PreloaderCam is hidden, whatever
		// happens to the canvas.
		loader.Container_PreloaderCam = Obj("Container_PreloaderCam", null, false);
		MainCamera("PreloaderCamera", loader.Container_PreloaderCam.transform);
	}

	// ---------------------------------------------------------------- GameMainScene
	// The objects every part of the game reaches through UI_Manager, GameLogic and the managers; each part of the
	// scene below fills its own.
	static UI_Manager ui;
	/// <summary>
	/// Both fields are null until GameMainScene assigns them, and every part builder reads them
	/// without a check, so those builders can run only after the opening lines of GameMainScene.
	/// </summary>
	static GameLogic logic;

	static void GameMainScene()
	{
		MainCamera("Main Camera");
		// GameLogic and its four CSV assets are set before Economy, whose Canvas step splits
		// CSV_ClickerGames to make the floating phones; moving these lines after Economy would
		// leave that text unset.
		logic = Add<GameLogic>("GameLogic");
		logic.CSV_ClickerGames = Csv("CSV_ClickerGames");
		logic.CSV_ClickerBoosts = Csv("CSV_ClickerBoosts");
		logic.CSV_Minions = Csv("CSV_Minions");
		logic.CSV_PowerCards = Csv("CSV_PowerCards");
		// The tap area is a root-level button aimed at GameLogic's object: a click sends
		// OnTapForMoney, and the next two lines add OnDownTap for the press and OnReleaseTap for
		// the release, so one tap can produce three separate messages.
		tk2dUIItem tapArea = Button("TapArea", null, logic, "OnTapForMoney");
		tapArea.SendMessageOnDownMethodName = "OnDownTap";
		tapArea.SendMessageOnReleaseMethodName = "OnReleaseTap";

		// Managers with nothing wired here, each on a root object named after its class; Kattier
		// later finds KattierManager with GameObject.Find by this exact name, so renaming the
		// object breaks that lookup.
		Add<InventoryManager>("InventoryManager");
		Add<TotBox>("TotBox");
		Add<FriendsManager>("FriendsManager");
		Add<FBManager>("FBManager");
		Add<AchievementsManager>("AchievementsManager");
		Add<PowerCardsManager>("PowerCardsManager");
		Add<TeamsManager>("TeamsManager");
		Add<KattierManager>("KattierManager");
		Add<SoundManager>("SoundManager").gameObject.AddComponent<AudioSource>();

		// The UI_Manager's modals are made hidden at the scene root, while the achievements, the
		// daily rewards and the five panels start active; later builders change some of this, as
		// AdBoosts and ModalContainer turn modals back on and Achievements hides its own.
		ui = Add<UI_Manager>("UI_Manager");
		ui.ModalOneClickerGameDetails = Add<UI_ModalClickerDetails>("ModalClickerDetails", null, false);
		ui.ModalWhileAFK = Add<UI_ModalWhileAFK>("ModalWhileAFK", null, false);
		ui.ModalAdBosts = Add<UI_ModalAdBoost>("ModalAdBoost", null, false);
		ui.ModalNews = Add<UI_ModalNews>("ModalNews", null, false);
		ui.DebugWindow = Add<UI_ModalDebug>("ModalDebug", null, false);
		ui.ModalPrestige = Add<UI_ModalPrestige>("ModalPrestige", null, false);
		ui.ModalSetName = Add<UI_ModalSetUserName>("ModalSetName", null, false);
		// The set-name modal is filled in place: its caption, a text input, a tk2d error text and
		// an OK button hang under the hidden modal, and OK sends NameSelected to the modal's
		// object.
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

		// The five parts run in this order because later ones use what earlier ones made:
		// Progression fills the options and debug modals created above, and Meta's PlayerPanel
		// fills the player panel containers that Progression's Prestige and Tournaments create.
		Economy();
		Boosts();
		Progression();
		Play();
		Meta();
	}

	// ---------------------------------------------------------------- the core economy
	// The clicker list, the world canvas, the minions panel, the tap bar and the level icons.
	static void Economy()
	{
		// ClickerList and Canvas make their own root objects; Canvas is handed logic and reads its
		// clicker CSV text, which GameMainScene set before calling Economy.
		ClickerList();
		Canvas(logic);
		MinionsPanel(ui.Panel_Minions);
		// The tap upgrade bar's button is a GameButton under the bar that sends UpgradeTap_OnClick
		// back to the bar's own object.
		UpdateTapPlayer_BarOnList tapBar = Add<UpdateTapPlayer_BarOnList>("UpdateTapPlayer_BarOnList");
		tapBar.btn_Upgrade = GameButton("btn_UpgradeTap", tapBar.transform, tapBar, "UpgradeTap_OnClick");
		Add<TopPanel>("TopPanel");
		TopIcons();
		Popups();
		ClickerDetails(ui.ModalOneClickerGameDetails);
		WhileAFK(ui.ModalWhileAFK);
		// The effect templates are made hidden under EffectsManager so none of them shows;
		// Prefab_TapSparks is stored as a GameObject, while the two critical tap effects are
		// stored as FXCriticalTap components with names of their own.
		EffectsManager effects = Add<EffectsManager>("EffectsManager");
		effects.Prefab_TapSparks = Add<TapZap>("Prefab_TapSparks", effects.transform, false).gameObject;
		effects.Prefab_TapCriticalFX = Add<FXCriticalTap>("Prefab_TapCriticalFX", effects.transform, false);
		effects.Prefab_TapCriticalFXSmall = Add<FXCriticalTap>("Prefab_TapCriticalFXSmall", effects.transform, false);
		// The flying diamond is active itself but sits under its own hidden holder,
		// Prefabs_FlyingDiamond, so it shows nothing; its CurvedGoToPoint goes on the same object
		// and is stored on the diamond as MyCurveLogic.
		effects.prefab_FXCurvedFlyingDiamond = Add<fxCurvedFlyingDiamond>("prefab_FXCurvedFlyingDiamond", Obj("Prefabs_FlyingDiamond", effects.transform, false).transform);
		effects.prefab_FXCurvedFlyingDiamond.MyCurveLogic = Add<CurvedGoToPoint>(effects.prefab_FXCurvedFlyingDiamond.gameObject);
	}

	static void ClickerList()
	{
		// The list keeps one OneClickerGame row, hidden under Cont_Clickers, as prefabOneClicker;
		// the row has three state containers, locked, buy-first and active-upgrading, all active
		// as built.
		UI_ListOfClickers list = Add<UI_ListOfClickers>("ListOfClickers");
		// The two block-buy references sit at local y 100 and -100 of the list, 200 units apart,
		// and are stored as transforms rather than objects.
		list.t_ReferenceToBlockBuys = Obj("ReferenceToBlockBuys", list.transform).transform;
		list.t_ReferenceToBlockBuys.localPosition = new Vector3(0, 100, 0);
		list.t_ReferenceToBlockBuys_Bottom = Obj("ReferenceToBlockBuys_Bottom", list.transform).transform;
		list.t_ReferenceToBlockBuys_Bottom.localPosition = new Vector3(0, -100, 0);
		list.t_Cont_Clickers = Obj("Cont_Clickers", list.transform).transform;
		OneClickerGame row = Add<OneClickerGame>("Clicker", list.t_Cont_Clickers, false);
		list.prefabOneClicker = row;
		row.Container_Locked = Obj("Container_Locked", row.transform);
		row.txt_ClickerName_Locked = Text("txt_ClickerName_Locked", row.Container_Locked.transform);
		row.txt_LockedRequirement = Text("txt_LockedRequirement", row.Container_Locked.transform);
		row.Container_BuyFirst = Obj("Container_BuyFirst", row.transform);
		row.txt_ClickerName_BuyFirst = Text("txt_ClickerName_BuyFirst", row.Container_BuyFirst.transform);
		row.txt_CostsBuy = Text("txt_CostsBuy", row.Container_BuyFirst.transform);
		// btn_BuyFirstTime, btn_Upgrade, btn_BoostUp and btn_Ascension all send the same Upgrade
		// message to the row's object.
		row.btn_BuyFirstTime = GameButton("btn_BuyFirstTime", row.Container_BuyFirst.transform, row, "Upgrade");
		row.Container_ActiveUpgrading = Obj("Container_ActiveUpgrading", row.transform);
		Transform active = row.Container_ActiveUpgrading.transform;
		row.txt_ClickerName = Text("txt_ClickerName", active);
		row.txt_Level = Text("txt_Level", active);
		row.txt_Profits = Text("txt_Profits", active);
		row.txt_CollectTime = Text("txt_CollectTime", active);
		row.txt_SpecialSkillInfo = Text("txt_SpecialSkillInfo", active);
		row.goBtnUpgrade = Obj("goBtnUpgrade", active);
		row.btn_Upgrade = GameButton("btn_Upgrade", row.goBtnUpgrade.transform, row, "Upgrade");
		// These two texts are children of the upgrade button's own object, so they move and hide
		// together with that button.
		row.txt_CostsUpgrade = Text("txt_CostsUpgrade", row.btn_Upgrade.transform);
		row.txt_QtyUpgrade = Text("txt_QtyUpgrade", row.btn_Upgrade.transform);
		row.btn_BoostUp = GameButton("btn_BoostUp", active, row, "Upgrade");
		row.txt_CostsBoost = Text("txt_CostsBoost", row.btn_BoostUp.transform);
		row.txt_BoostDetail = Text("txt_BoostDetail", row.btn_BoostUp.transform);
		row.btn_Ascension = GameButton("btn_Ascension", active, row, "Upgrade");
		// The avatar button lies directly under the row, outside all three state containers, so it
		// stays present whichever container is shown; it sends ViewDetails.
		row.btn_Avatar = GameButton("btn_Avatar", row.transform, row, "ViewDetails");
		// Three minion spots, MinionSpot0 to MinionSpot2, each a sprite on its own object under
		// the active-upgrading container, stored by index.
		row.MinionSpots = new tk2dSprite[3];
		for (int i = 0; i < row.MinionSpots.Length; i++) row.MinionSpots[i] = Add<tk2dSprite>("MinionSpot" + i, active);
		// A zero-length array rather than null, so a loop over it runs no times and Length reads
		// 0.
		row.All_BoostInfo_Lines = new One_ClickerBoost_Line[0];
		// x1 / x10 / x100 / MAX for the next buy
		btnBuyMultiplier multiplier = OnClickButton<btnBuyMultiplier>("btnBuyMultiplier", list.transform);
		// The quantity label is a child of the multiplier button, whose own script receives
		// OnClick.
		multiplier.QtyText = Text("QtyText", multiplier.transform);
	}

	static void Canvas(GameLogic logic)
	{
		// The info-bar template is hidden under the canvas; the two lists start empty and the
		// arrows array has length 0, so the loop below is the only thing that adds entries here.
		CanvasManager canvas = Add<CanvasManager>("CanvasManager");
		canvas.prefabCanvasInfoBar = Add<OneInfoBar>("prefabCanvasInfoBar", canvas.transform, false);
		canvas.FloatingPhones = new System.Collections.Generic.List<OneFloatingPhone>();
		canvas.AllInfoBars = new System.Collections.Generic.List<OneInfoBar>();
		canvas.LevelUpPlayerArrows = new ArrowLeveling[0];
		// One floating phone per clicker of the data, named "Phone_<clicker ID>" (the phone reads its ID from its name).
		string[,] grid = CSVReader.SplitCsvGrid(logic.CSV_ClickerGames.text);
		// n starts at 1 and stops before GetLength(1) - 1, so index 0 and the last index of the
		// second dimension get no phone; with GetLength(1) of 6 the phones come from n = 1 to 4
		// and are named from grid[0, 1] to grid[0, 4], and with 2 or less the loop makes none.
		for (int n = 1; n < grid.GetLength(1) - 1; n++)
		{
			GameObject go = Obj("Phone_" + grid[0, n], canvas.transform);
			// The renderer, sprite, tk2d item and collider all go on the phone's own object beside
			// the OneFloatingPhone script, so a click on the phone stays on that object.
			go.AddComponent<MeshRenderer>();
			go.AddComponent<tk2dSprite>();
			go.AddComponent<tk2dUIItem>();
			go.AddComponent<BoxCollider>();
			OneFloatingPhone phone = go.AddComponent<OneFloatingPhone>();
			// The fire effect is a child carrying a ParticleSystem, and FXPhoneCollect is a second
			// child; both start active.
			phone.PowerFireEffect = Obj("PowerFireEffect", go.transform);
			phone.PowerFireEffect.AddComponent<ParticleSystem>();
			phone.FXPhoneCollect = Add<EffectPhoneCollect>("FXPhoneCollect", go.transform);
			// Phones enter FloatingPhones in the loop's order, so list index 0 holds the phone for
			// n = 1.
			canvas.FloatingPhones.Add(phone);
		}
	}

	static void MinionsPanel(UIPanel_Minions minions)
	{
		// Everything the panel shows hangs under its Container, which the bottom tab builder later
		// finds already set and keeps.
		minions.Container = Obj("Container", minions.transform);
		Transform panel = minions.Container.transform;
		minions.txtTitleTab = Text("txtTitleTab", panel);
		minions.txtDescriptionTab = Text("txtDescriptionTab", panel);
		minions.txtShowTypeBTN = Text("txtShowTypeBTN", panel);
		// The show-type button sends OnClick_ShowType to the panel; its label txtShowTypeBTN is a
		// sibling of the button, not its child.
		Button("btn_MinionsShowType", panel, minions, "OnClick_ShowType");
		minions.TabIndicators = new GameObject[3];
		minions.TabSignals = new GameObject[3];
		// Three tabs, MinionsTab_0 to MinionsTab_2, each paired by index with an indicator and a
		// signal object, all sending ShowPanelNumber to the panel's object.
		for (int i = 0; i < 3; i++)
		{
			// the tab reads its number from its name: "<name>_<n>"
			Button("MinionsTab_" + i, panel, minions, "ShowPanelNumber");
			minions.TabIndicators[i] = Obj("TabIndicator" + i, panel);
			minions.TabSignals[i] = Obj("TabSignal" + i, panel);
		}
		// The scroll area's contentContainer is Container_Minions, which is also its child, so the
		// rows placed in that container are what the area moves.
		minions.ScrolleableArea = Add<tk2dUIScrollableArea>("ScrolleableArea", panel);
		minions.Container_Minions = Obj("Container_Minions", minions.ScrolleableArea.transform);
		minions.ScrolleableArea.contentContainer = minions.Container_Minions;
		// The minion row template is active and sits inside the scrolled container; its hire
		// button sends Buy to the row, and the acquired container starts hidden while the
		// not-acquired one shows.
		OneMinionRowExtended minionRow = Add<OneMinionRowExtended>("MinionRow", minions.Container_Minions.transform);
		minionRow.goContainerNotAdquired = Obj("goContainerNotAdquired", minionRow.transform);
		minionRow.goContainerAdquired = Obj("goContainerAdquired", minionRow.transform, false);
		minionRow.btnHire = GameButton("btnHire", minionRow.goContainerNotAdquired.transform, minionRow, "Buy");
		minionRow.txtBtnHirePrice = Text("txtBtnHirePrice", minionRow.btnHire.transform);
		minions.preMinionRow = minionRow;
	}

	static void TopIcons()
	{
		// Two containers under TopMasterIcons; the tap-to-level-up item under cont_MustTap is a
		// bare tk2d item with no message target set here.
		TopMasterIcons icons = Add<TopMasterIcons>("TopMasterIcons");
		icons.cont_Leveling = Obj("cont_Leveling", icons.transform);
		icons.cont_MustTap = Obj("cont_MustTap", icons.transform);
		Text("txtTapToLevelUp", icons.cont_MustTap.transform, "Tap to Level Up!");
		icons.btn_TapToLevelUp = Add<tk2dUIItem>("btn_TapToLevelUp", icons.cont_MustTap.transform);
	}

	static void Popups()
	{
		// Three popups, each a root object whose Container child holds what it shows; all three
		// start active.
		UI_PopUp_ClickerDiscovered discovered = Add<UI_PopUp_ClickerDiscovered>("PopUp_ClickerDiscovered");
		discovered.Container = Obj("Container", discovered.transform);
		discovered.spClickerAvatar = Add<tk2dSprite>("spClickerAvatar", discovered.Container.transform);

		PopUp_ClickerAscension ascension = Add<PopUp_ClickerAscension>("PopUp_ClickerAscension");
		ascension.Container = Obj("Container", ascension.transform);
		Transform asc = ascension.Container.transform;
		ascension.spClickerAvatar = Add<tk2dSprite>("spClickerAvatar", asc);
		ascension.txtClickerName = Text("txtClickerName", asc);
		ascension.txtPrice = Text("txtPrice", asc);
		// Confirm and cancel are bare tk2d items stored on the popup, with no message wired here.
		ascension.btn_Confirm = Add<tk2dUIItem>("btn_AscendConfirm", asc);
		ascension.btn_Cancel = Add<tk2dUIItem>("btn_AscendCancel", asc);

		NotificationPopUp notification = Add<NotificationPopUp>("NotificationPopUp");
		notification.Container = Obj("Container", notification.transform);
		notification.spIcon = Add<tk2dSprite>("spIcon", notification.Container.transform);
		notification.txtMessage = Text("txtMessage", notification.Container.transform);
	}

	static void ClickerDetails(UI_ModalClickerDetails details)
	{
		// The details modal, made hidden in GameMainScene, gets its parts straight under its own
		// object: one header sprite in the colour list, three minion rows MinionRow1 to
		// MinionRow3, and ten boost lines BoostLine1 to BoostLine10 filled by index.
		Transform t = details.transform;
		details.SpritesToChangeByColor = new[] { Add<tk2dSprite>("spHeader", t) };
		details.TheMinionRows = new OneMinionRow[3];
		for (int i = 0; i < 3; i++) details.TheMinionRows[i] = Add<OneMinionRow>("MinionRow" + (i + 1), t);
		details.Boost_Info_Lines = new One_ClickerBoost_Line[10];
		for (int i = 0; i < 10; i++) details.Boost_Info_Lines[i] = Add<One_ClickerBoost_Line>("BoostLine" + (i + 1), t);
		// The more-info popup starts hidden; the three buttons send ShowMoreInfoPopUp,
		// ShowPowerUpInfo and Hide to the modal's object.
		details.PopUp_MoreInfo = Add<Oneclicker_MoreInfo>("PopUp_MoreInfo", t, false);
		Button("btn_ClickerMoreInfo", t, details, "ShowMoreInfoPopUp");
		Button("btn_ClickerSkillInfo", t, details, "ShowPowerUpInfo");
		Button("btn_CloseClickerDetails", t, details, "Hide");
	}

	static void WhileAFK(UI_ModalWhileAFK afk)
	{
		// The ad button's object holds the caption and the button that sends DuplicateWithAd,
		// while close sits directly on the modal.
		afk.goBtnAdDuplicate = Obj("goBtnAdDuplicate", afk.transform);
		Text("txtAdDuplicate", afk.goBtnAdDuplicate.transform, "Watch a video: +50%");
		Button("btn_AFKDuplicateWithAd", afk.goBtnAdDuplicate.transform, afk, "DuplicateWithAd");
		Button("btn_CloseAFK", afk.transform, afk, "Hide");
	}

	// ---------------------------------------------------------------- boosts
	// Ads, the seagull, perks, power cards, gifts and daily rewards.
	static void Boosts()
	{
		// Seagull runs first and builds its own root objects; the other five fill UI_Manager's
		// modals and panels or add root objects of their own.
		Seagull();
		AdBoosts();
		Perks();
		Cards();
		DailyRewards();
		Gifts();
	}

	// The Nats icon, its popup of ad boosts and the popup that tells the Golden Nats statue skipped an ad.
	static void AdBoosts()
	{
		NatsIconController nats = Add<NatsIconController>("NatsIcon");
		nats.gameObject.AddComponent<BoxCollider>().enabled = false;	// tappable once it slides in
		// The icon's tk2d item targets the UI_Manager's object with ShowAdsPopup, not the icon's
		// own script.
		tk2dUIItem natsTap = nats.gameObject.AddComponent<tk2dUIItem>();
		natsTap.sendMessageTarget = ui.gameObject;
		natsTap.SendMessageOnClickMethodName = "ShowAdsPopup";

		UI_ModalAdBoost modal = ui.ModalAdBosts;
		// the modal's object stays active (its Update bails out while the container is hidden)
		modal.gameObject.SetActive(true);
		modal.Container = Obj("Container", modal.transform, false);
		Transform c = modal.Container.transform;
		Text("txtAdBoostTitle", c, "Watch a video: a boost for 4 hours");
		Button("btn_CloseAdBoost", c, modal, "Hide");

		// Each boost has an amount text, a remaining-time text and a button whose label is its
		// child; profits have no blocked variant, while speed and costs each get an active
		// container and a blocked one with its level caption, both active as built.
		modal.txt_Profits_Amount = Text("txt_Profits_Amount", c);
		modal.txtRemainingTime_boostx2 = Text("txtRemainingTime_boostx2", c);
		tk2dUIItem profits = Button("btn_ViewProfitsx2", c, modal, "OnClick_ViewProfitsx2");
		modal.txtBTN_Boostx2 = Text("txtBTN_Boostx2", profits.transform);

		modal.Container_Speed_Active = Obj("Container_Speed_Active", c);
		modal.txt_Speed_Amount = Text("txt_Speed_Amount", modal.Container_Speed_Active.transform);
		modal.txtRemainingTime_Timex2 = Text("txtRemainingTime_Timex2", modal.Container_Speed_Active.transform);
		tk2dUIItem speed = Button("btn_ViewTimex2", modal.Container_Speed_Active.transform, modal, "OnClick_ViewTimex2");
		modal.txtBTN_Timex2 = Text("txtBTN_Timex2", speed.transform);
		modal.Container_Speed_Blocked = Obj("Container_Speed_Blocked", c);
		Text("txtSpeedBlocked", modal.Container_Speed_Blocked.transform, "Collect Speed: unlocks at Level 8");

		modal.Container_Costs_Active = Obj("Container_Costs_Active", c);
		modal.txt_Costs_Amount = Text("txt_Costs_Amount", modal.Container_Costs_Active.transform);
		modal.txtRemainingTime_Cost085 = Text("txtRemainingTime_Cost085", modal.Container_Costs_Active.transform);
		tk2dUIItem costs = Button("btn_ViewCostsx085", modal.Container_Costs_Active.transform, modal, "OnClick_ViewCostsx085");
		modal.txtBTN_Cost085 = Text("txtBTN_Cost085", costs.transform);
		modal.Container_Costs_Blocked = Obj("Container_Costs_Blocked", c);
		Text("txtCostsBlocked", modal.Container_Costs_Blocked.transform, "Clickers Cost: unlocks at Level 13");

		// The Golden Nats block starts hidden inside the already hidden Container.
		modal.container_GoldenNats = Obj("container_GoldenNats", c, false);
		Text("txtGoldenNats", modal.container_GoldenNats.transform, "Golden Nats Statue");
		modal.txtGoldenNatsActivated = Text("txtGoldenNatsActivated", modal.container_GoldenNats.transform);

		// The auto-granted popup is a separate hidden root object stored on UI_Manager, and its
		// close button sends Hide_Autogranted_NatsGolden to UI_Manager's object, not to the modal.
		GameObject golden = Obj("Popup_GoldenNats_Activated", null, false);
		ui.UI_Popup_GoldenNats_Activated = golden;
		Text("txtGoldenNatsSkipped", golden.transform, "The Golden Nats Statue watched the ad for you: reward granted!");
		Button("btn_CloseGoldenNats", golden.transform, ui, "Hide_Autogranted_NatsGolden");
	}

	static void Seagull()
	{
		// Sprite animator, renderer, collider and tk2d item all share the seagull's object, and
		// the click goes back to that object as OnClick.
		AnimatedSeagull seagull = Add<AnimatedSeagull>("Seagull");
		seagull.gameObject.AddComponent<BoxCollider>().enabled = false;	// tappable while it flies
		seagull.gameObject.AddComponent<tk2dSpriteAnimator>();
		seagull.gameObject.AddComponent<MeshRenderer>();
		tk2dUIItem seagullItem = seagull.gameObject.AddComponent<tk2dUIItem>();
		seagullItem.sendMessageTarget = seagull.gameObject;
		seagullItem.SendMessageOnClickMethodName = "OnClick";

		// the offer popups start closed (an open popup does not show again)
		Seagull_OfferPopUp offer = Add<Seagull_OfferPopUp>("Seagull_OfferPopUp", null, false);
		// Both offer popups are hidden root objects referenced from the seagull, each with its own
		// cont_Duration_info holding the duration text.
		Text("txtOfferTitle", offer.transform, "Watch a video for this gift?");
		offer.txtReward = Text("txtReward", offer.transform);
		offer.cont_Duration_info = Obj("cont_Duration_info", offer.transform);
		offer.txtDuration = Text("txtDuration", offer.cont_Duration_info.transform);
		Button("btn_AcceptOffer", offer.transform, offer, "OnClick_Accept");
		Button("btn_DeclineOffer", offer.transform, offer, "OnClick_Decline");
		// Accept and decline send OnClick_Accept and OnClick_Decline to the offer popup, and the
		// collect popup closes with Hide.
		seagull.OfferPopup = offer;

		Seagull_OfferPopUpCollect collect = Add<Seagull_OfferPopUpCollect>("Seagull_OfferPopUpCollect", null, false);
		Text("txtCollectTitle", collect.transform, "You got:");
		collect.txtReward = Text("txtReward", collect.transform);
		collect.cont_Duration_info = Obj("cont_Duration_info", collect.transform);
		collect.txtDuration = Text("txtDuration", collect.cont_Duration_info.transform);
		Button("btn_CloseOfferCollect", collect.transform, collect, "Hide");
		seagull.OfferPopupCollect = collect;

		// a prefab: active itself, under an inactive holder, so its copies (the floating value) run
		GameObject prefabs = Obj("Prefabs_Seagull", null, false);
		// txtQty is a child of the bounty prefab, so every copy made from the prefab carries its
		// own quantity text.
		seagull.prefabOnClickBounty = Add<TapEffect_DiamondsGot>("prefabOnClickBounty", prefabs.transform);
		seagull.prefabOnClickBounty.txtQty = Text("txtQty", seagull.prefabOnClickBounty.transform);

		// the bounty waits off the screen, where the game puts it after a pickup, until a tapped seagull drops it
		SeagullBountyItem bountyItem = Add<SeagullBountyItem>("SeagullBounty");
		// Only x places the bounty off the screen; the y and z values are kept as given.
		bountyItem.transform.position = new Vector3(-10000, 62.44f, 0);
		// Rigidbody, sprite and tk2d item share the bounty's object, and its click goes back to
		// that object as OnClick.
		bountyItem.gameObject.AddComponent<Rigidbody>();
		bountyItem.gameObject.AddComponent<tk2dSprite>();
		tk2dUIItem bountyTap = bountyItem.gameObject.AddComponent<tk2dUIItem>();
		bountyTap.sendMessageTarget = bountyItem.gameObject;
		bountyTap.SendMessageOnClickMethodName = "OnClick";
	}

	// The perks panel: three profit perks, two make-it-rain perks and the hold tap power, each with its buy button,
	// its countdown and its confirm dialog.
	static void Perks()
	{
		UIPanel_Perks panel = ui.Panel_Perks;
		panel.Container = Obj("Container", panel.transform);
		Transform c = panel.Container.transform;
		Text("txtPerksTitle", c, "Perks");
		// names and types are paired by index: i = 1 builds Perk_x4 with PROFITS24HS_X4, a buy
		// button btn_BuyPerk_x4, and dialog buttons btn_ConfirmPerk_x4 and btn_CancelPerk_x4.
		string[] names = { "x2", "x4", "x7" };
		EPerkType[] types = { EPerkType.PROFITS24HS_X2, EPerkType.PROFITS24HS_X4, EPerkType.PROFITS24HS_X7 };
		for (int i = 0; i < 3; i++)
		{
			btnPerk_MultiplyProfit perk = Add<btnPerk_MultiplyProfit>("Perk_" + names[i], c);
			perk.Type = types[i];
			perk.txtMyTitle = Text("txtMyTitle", perk.transform);
			perk.txtMyDescription = Text("txtMyDescription", perk.transform);
			perk.ContainerButton = Obj("ContainerButton", perk.transform);
			// The buy button sits in ContainerButton, which shows, while ContainerCooldown starts
			// hidden; the buy button sends OnClick to the perk's object.
			perk.btn_Buy = GameButton("btn_BuyPerk_" + names[i], perk.ContainerButton.transform, perk, "OnClick");
			perk.txtMyCost = Text("txtMyCost", perk.btn_Buy.transform);
			perk.ContainerCooldown = Obj("ContainerCooldown", perk.transform, false);
			perk.txtMyCooldown = Text("txtMyCooldown", perk.ContainerCooldown.transform);
			perk.Confirm_Dialog = PerkConfirmDialog(names[i], perk);
		}

		// The same index pairing holds here: i = 0 gives Perk_Rain12 with MAKEITRAIN_12HS and the
		// description Get 12 hours of collects now, taken from rainHours[0].
		string[] rains = { "Rain12", "Rain24" };
		EPerkType[] rainTypes = { EPerkType.MAKEITRAIN_12HS, EPerkType.MAKEITRAIN_24HS };
		string[] rainHours = { "12", "24" };
		for (int i = 0; i < 2; i++)
		{
			btnPerk_MakeItRain rain = Add<btnPerk_MakeItRain>("Perk_" + rains[i], c);
			rain.Type = rainTypes[i];
			rain.txtMyTitle = Text("txtMyTitle", rain.transform, "Make it Rain");
			rain.txtMyDescription = Text("txtMyDescription", rain.transform, "Get " + rainHours[i] + " hours of collects now");
			// Unlike the profit perks, rain perks add txtMoneyToEarn and keep their buy button in
			// ContainerBuy rather than ContainerButton.
			rain.txtMoneyToEarn = Text("txtMoneyToEarn", rain.transform);
			rain.ContainerBuy = Obj("ContainerBuy", rain.transform);
			rain.btn_Buy = GameButton("btn_BuyPerk_" + rains[i], rain.ContainerBuy.transform, rain, "OnClick");
			rain.txtMyCost = Text("txtMyCost", rain.btn_Buy.transform);
			rain.ContainerCooldown = Obj("ContainerCooldown", rain.transform, false);
			rain.txtMyCooldown = Text("txtMyCooldown", rain.ContainerCooldown.transform);
			rain.Confirm_Dialog = PerkConfirmDialog(rains[i], rain);
		}

		// The hold-tap perk is built once, outside the loops, and no Type is set on it here.
		btn_Perk_HoldTapPower hold = Add<btn_Perk_HoldTapPower>("Perk_HoldTap", c);
		hold.txtMyTitle = Text("txtMyTitle", hold.transform, "Hold Tap Power");
		hold.txtMyDescription = Text("txtMyDescription", hold.transform, "Hold your tap for auto taps during 1 hour");
		hold.ContainerButton = Obj("ContainerButton", hold.transform);
		hold.btn_Buy = GameButton("btn_BuyPerk_HoldTap", hold.ContainerButton.transform, hold, "OnClick");
		hold.txtMyCost = Text("txtMyCost", hold.btn_Buy.transform);
		hold.ContainerCooldown = Obj("ContainerCooldown", hold.transform, false);
		hold.txtMyCooldown = Text("txtMyCooldown", hold.ContainerCooldown.transform);
		hold.Confirm_Dialog = PerkConfirmDialog("HoldTap", hold);
	}

	static GameObject PerkConfirmDialog(string name, Component perk)
	{
		// The dialog is a hidden child of the perk, so it moves with the perk; both buttons target
		// the perk's object with On_Confirm or On_Cancel, and the name argument only makes the
		// button names distinct, as in btn_ConfirmPerk_HoldTap.
		GameObject dialog = Obj("Confirm_Dialog", perk.transform, false);
		Text("txtConfirm", dialog.transform, "Spend your diamonds on this perk?");
		Button("btn_ConfirmPerk_" + name, dialog.transform, perk, "On_Confirm");
		Button("btn_CancelPerk_" + name, dialog.transform, perk, "On_Cancel");
		return dialog;
	}

	// The power cards panel: the thumbs (copies of preCardThumb), the booster and the popup of one card.
	static void Cards()
	{
		// The locked part, the cards container and the booster all sit under Container; the
		// booster and the popup's buy and close controls are bare tk2d items with no message wired
		// here.
		UIPanel_Cards cards = ui.Panel_Cards;
		cards.Container = Obj("Container", cards.transform);
		Transform c = cards.Container.transform;
		cards.Container_Locked = Obj("Container_Locked", c);
		cards.txtLocked = Text("txtCardsLocked", cards.Container_Locked.transform);
		cards.Container_Cards = Obj("Container_Cards", c);
		cards.btn_Booster = Add<tk2dUIItem>("btn_CardsBooster", c);
		cards.txtBoosterCost = Text("txtBoosterCost", cards.btn_Booster.transform);

		// kept inactive: a thumb runs its Update only once it has a card
		OneCardThumb thumb = Add<OneCardThumb>("preCardThumb", cards.transform, false);
		// The thumb template sits under the panel's own object, outside Container, with its tk2d
		// item and sprite on that same object.
		thumb.gameObject.AddComponent<tk2dUIItem>();
		thumb.MySprite = thumb.gameObject.AddComponent<tk2dSprite>();
		thumb.txtQty = Text("txtQty", thumb.transform);
		cards.preCardThumb = thumb;

		// The one-card popup starts hidden under Container; its cost text is a child of the buy
		// item.
		GameObject popup = Obj("PopUp_OneCard", c, false);
		cards.PopUp_OneCard = popup;
		cards.spCard = Add<tk2dSprite>("spCard", popup.transform);
		cards.spCardRarityFrame = Add<tk2dSprite>("spCardRarityFrame", popup.transform);
		cards.txtCardName = Text("txtCardName", popup.transform);
		cards.txtCardQuote = Text("txtCardQuote", popup.transform);
		cards.txtCardDescription = Text("txtCardDescription", popup.transform);
		cards.txtCardQty = Text("txtCardQty", popup.transform);
		cards.btn_BuyCard = Add<tk2dUIItem>("btn_BuyCard", popup.transform);
		cards.txtCardCost = Text("txtCardCost", cards.btn_BuyCard.transform);
		cards.btn_ClosePopUp = Add<tk2dUIItem>("btn_CloseCardPopUp", popup.transform);
	}

	// The calendar of daily rewards, the button that opens it and the side icons (news, gifts, daily reward).
	static void DailyRewards()
	{
		// Ten day texts, txt_Day1 to txt_Day10, with index i holding day i + 1; collect and close
		// are bare tk2d items.
		UI_ModalDailyRewards daily = ui.ModalDailyRewards;
		Text("txtDailyTitle", daily.transform, "Daily Rewards");
		daily.txt_Days = new TMPro.TextMeshPro[10];
		for (int i = 0; i < 10; i++) daily.txt_Days[i] = Text("txt_Day" + (i + 1), daily.transform);
		daily.txtTimeToNext = Text("txtTimeToNext", daily.transform);
		daily.txtCollected = Text("txtCollected", daily.transform);
		daily.btn_Collect = Add<tk2dUIItem>("btn_CollectDailyReward", daily.transform);
		daily.btn_Close = Add<tk2dUIItem>("btn_CloseDailyRewards", daily.transform);
		// The root-level button that opens the calendar takes its own click through its script's
		// OnClick.
		OnClickButton<btnDailyRewardsPopUp>("btn_DailyRewards", null);

		// Three side items under LeftNotifs, for news, gifts and daily rewards, none with a
		// message wired here.
		UIPanel_LeftNotifs notifs = Add<UIPanel_LeftNotifs>("LeftNotifs");
		notifs.btn_NotifNews = Add<tk2dUIItem>("btn_NotifNews", notifs.transform);
		notifs.btn_NotifGifts = Add<tk2dUIItem>("btn_NotifGifts", notifs.transform);
		notifs.btn_NotifDailyRewards = Add<tk2dUIItem>("btn_NotifDailyRewards", notifs.transform);
	}

	// The gift box popup that opens the inventory's first consumable item.
	static void Gifts()
	{
		// Two gift objects: Modal_Gifts gets only a hidden Container, while Inventory_Gifts holds
		// the box and its contents.
		UI_Modal_Gifts modalGifts = Add<UI_Modal_Gifts>("Modal_Gifts");
		modalGifts.Container = Obj("Container", modalGifts.transform, false);

		UI_Inventory_Gifts gifts = Add<UI_Inventory_Gifts>("Inventory_Gifts");
		gifts.Container = Obj("Container", gifts.transform, false);
		Transform c = gifts.Container.transform;
		Text("txtGiftTitle", c, "A gift for you!");
		gifts.BoxPartTop = Obj("BoxPartTop", c);
		gifts.BoxPartBot = Obj("BoxPartBot", c);
		// Opening the box sends OnClick_OpenBox to Inventory_Gifts; the collider added to the same
		// button object is stored as CollBox.
		tk2dUIItem box = Button("btn_OpenGiftBox", c, gifts, "OnClick_OpenBox");
		gifts.CollBox = box.gameObject.AddComponent<BoxCollider>();
		// cont_GiftAll starts hidden inside the hidden Container; the take button under
		// cont_GiftAfterTween sends OnClick_TaketIt.
		gifts.cont_GiftAll = Obj("cont_GiftAll", c, false);
		gifts.spGiftIco_Object = Obj("spGiftIco", gifts.cont_GiftAll.transform);
		// The icon object and its sprite are stored apart: the object as spGiftIco_Object and the
		// sprite added to it as spGiftIco.
		gifts.spGiftIco = Add<tk2dSprite>(gifts.spGiftIco_Object);
		gifts.txtGiftDescription = Text("txtGiftDescription", gifts.cont_GiftAll.transform);
		gifts.txtCustomMessage = Text("txtCustomMessage", gifts.cont_GiftAll.transform);
		gifts.cont_GiftAfterTween = Obj("cont_GiftAfterTween", gifts.cont_GiftAll.transform);
		Button("btn_TakeGift", gifts.cont_GiftAfterTween.transform, gifts, "OnClick_TaketIt");
	}

	// ---------------------------------------------------------------- progression
	// Prestige, achievements, Google Play, teams and tournaments, support, news and the admin popup.
	static void Progression()
	{
		// Prestige runs first because it makes the player panel's Container that Tournaments uses;
		// Tournaments runs as the argument of Teams, so its team areas exist before Teams puts its
		// open buttons into them.
		Prestige();
		Achievements();
		GooglePlay();
		Teams(Tournaments());
		Support();
		News();
		// The admin popup is a child of the debug modal, which is hidden, so it shows only with
		// that modal; its button sends CHECK_TournamentFinished.
		PoPUp_Admin admin = Add<PoPUp_Admin>("PoPUp_Admin", ui.DebugWindow.transform);
		Button("btn_CheckTournamentFinished", admin.transform, admin, "CHECK_TournamentFinished");
	}

	// A modal that shows and hides only its Container stays active itself; its Container starts hidden.
	static GameObject ModalContainer(UI_ModalWithContainer modal)
	{
		// Modals such as ModalPrestige are made hidden in GameMainScene; without turning the modal
		// on here, its hidden object would keep the Container hidden no matter what is done to the
		// Container.
		modal.gameObject.SetActive(true);
		modal.Container = Obj("Container", modal.transform, false);
		return modal.Container;
	}

	// A child that holds the prefabs the code clones: hidden itself, so the prefabs show nothing, while the clones
	// (made at the root) are active.
	static Transform Prefabs(Transform parent)
	{
		// Returns the holder's transform so callers can hang a template on it directly.
		return Obj("Prefabs", parent, false).transform;
	}

	static void Prestige()
	{
		UI_ModalPrestige prestige = ui.ModalPrestige;
		// c is the modal's hidden Container; the prestige texts, the ad-boost marker, the team
		// block, the card counts and the two decorative objects all go straight into it.
		Transform c = ModalContainer(prestige).transform;
		prestige.txtNextMultiplier = Text("txtNextMultiplier", c);
		// BTN_DupMultiplier stores the button's GameObject rather than its tk2d item.
		prestige.BTN_DupMultiplier = Button("btn_DuplicateMultiplier", c, prestige, "OnClick_DuplicateMultiplier").gameObject;
		prestige.goAdBoosted_Multiplier = Obj("goAdBoosted_Multiplier", c);
		Text("txtAdBoosted", prestige.goAdBoosted_Multiplier.transform, "Boosted by the video!");
		prestige.containerTeamStuff = Obj("containerTeamStuff", c);
		prestige.spTeamAvatar = Add<tk2dSprite>("spTeamAvatar", prestige.containerTeamStuff.transform);
		prestige.txtTeamPoints = Text("txtTeamPoints", prestige.containerTeamStuff.transform);
		prestige.txtQtyPowerCard_Common = Text("txtQtyPowerCard_Common", c);
		prestige.txtQtyPowerCard_Gold = Text("txtQtyPowerCard_Gold", c);
		prestige.spRotatingDetail = Obj("spRotatingDetail", c);
		prestige.spCharacterDetail = Obj("spCharacterDetail", c);
		// Confirm sends TryPrestige and close sends Hide to the modal's object.
		Button("btn_ConfirmPrestige", c, prestige, "TryPrestige");
		Button("btn_ClosePrestige", c, prestige, "Hide");

		// The player panel's prestige area opens the modal; the button sits in the area shown once prestige is
		// unlocked, and the panel turns it on only while the player is ready to go.
		UIPanel_Player panel = ui.Panel_Player;
		// Prestige runs before the bottom tabs and PlayerPanel, so here it makes the player
		// panel's Container and its hidden unlocked-prestige area; each null check keeps one that
		// already exists.
		if (panel.Container == null) panel.Container = Obj("Container", panel.transform);
		if (panel.ContainerPrestige_Unlocked == null) panel.ContainerPrestige_Unlocked = Obj("ContainerPrestige_Unlocked", panel.Container.transform, false);
		// The open button is stored on the player panel, but its click goes to the prestige
		// modal's object as ShowTween.
		panel.btn_OpenPrestige = GameButton("btn_OpenPrestige", panel.ContainerPrestige_Unlocked.transform, prestige, "ShowTween");
		// A second opener, which takes its click through btnOpenPrestige's own OnClick, placed
		// under the hidden debug modal.
		OnClickButton<btnOpenPrestige>("btn_DebugOpenPrestige", ui.DebugWindow.transform);

		// The prestige cutscene's container and tap blocker both start hidden under its object.
		CutManager_Prestige prestigeCut = Add<CutManager_Prestige>("CutManager_Prestige");
		prestigeCut.container = Obj("container", prestigeCut.transform, false);
		prestigeCut.container_TapBlocker = Obj("container_TapBlocker", prestigeCut.transform, false);
	}

	static void Achievements()
	{
		UI_ModalIngameAchievements modal = ui.Panel_IngameAchievements;
		// The modal was made active in GameMainScene and is turned off here, so it starts hidden.
		modal.gameObject.SetActive(false);
		modal.ContentContainer = Obj("ContentContainer", modal.transform);
		modal.txtTotalDiamonds = Text("txtTotalDiamonds", modal.transform);
		Button("btn_CloseAchievements", modal.transform, modal, "Hide");
		// The root-level achievements button sends Show_IngameAchievements to UI_Manager, not to
		// the modal.
		Button("btn_Achievements", null, ui, "Show_IngameAchievements");

		// The row template is active under the modal's hidden Prefabs holder; it has five stars,
		// Star1 to Star5, and a collect button whose collider and sliced sprite share its object.
		OneAchievementRow row = Add<OneAchievementRow>("AchievementRow", Prefabs(modal.transform));
		row.txtTitle = Text("txtTitle", row.transform);
		row.txtQty = Text("txtQty", row.transform);
		row.txtCollectAmount = Text("txtCollectAmount", row.transform);
		row.spLevelStars = new tk2dSprite[5];
		for (int i = 0; i < 5; i++) row.spLevelStars[i] = Add<tk2dSprite>("Star" + (i + 1), row.transform);
		// Collect goes to the row's own object.
		row.btnCollect = Button("btnCollect", row.transform, row, "Collect");
		row.btnCollect.gameObject.AddComponent<BoxCollider>();
		row.spriteBtnCollect = Add<tk2dSlicedSprite>(row.btnCollect.gameObject);
		row.container_Incomplete = Obj("container_Incomplete", row.transform);
		row.container_Complete = Obj("container_Complete", row.transform);
		Text("txtCompleted", row.container_Complete.transform, "Completed!");
		modal.prefNewRow = row;
	}

	// The Google Play buttons of the options (the options modal itself is built with the rest of the options).
	static void GooglePlay()
	{
		Transform options = ui.ModalOptions.transform;
		// All three are script buttons under the options modal that take their own click as
		// OnClick; only the connect button gets a check object and a label.
		btnGPlayConnect connect = OnClickButton<btnGPlayConnect>("btnGPlayConnect", options);
		connect.goCheckSP = Obj("goCheckSP", connect.transform);
		connect.txtLabel = Text("txtLabel", connect.transform);
		OnClickButton<btnGplayAchievements>("btnGplayAchievements", options);
		OnClickButton<btnGplayShowLeaderboard>("btnGplayShowLeaderboard", options);
	}

	static ModalTournaments Tournaments()
	{
		// ModalContainer turns the modal on and hides its Container, and Cont_All is that same
		// Container.
		ModalTournaments tournaments = Add<ModalTournaments>("ModalTournaments");
		Transform c = ModalContainer(tournaments).transform;
		tournaments.Cont_All = c.gameObject;
		tournaments.AvatarsTeams = new tk2dSprite[5];
		tournaments.texts_TeamsPoints = new TMPro.TextMeshPro[5];
		// Five places, Place1 to Place5, each with an avatar and a points text, filled by the same
		// index into the two arrays.
		for (int i = 0; i < 5; i++)
		{
			Transform place = Obj("Place" + (i + 1), c).transform;
			tournaments.AvatarsTeams[i] = Add<tk2dSprite>("AvatarTeam", place);
			tournaments.texts_TeamsPoints[i] = Text("txt_TeamPoints", place);
		}
		tournaments.img_YourAvatarThumb = Add<tk2dSprite>("img_YourAvatarThumb", c);
		tournaments.img_YourTeamBadget = Add<tk2dSprite>("img_YourTeamBadget", c);
		tournaments.txt_YourPoints = Text("txt_YourPoints", c);
		tournaments.txt_YourPositionInWorld = Text("txt_YourPositionInWorld", c);
		tournaments.txt_medals_gold = Text("txt_medals_gold", c);
		tournaments.txt_medals_silver = Text("txt_medals_silver", c);
		tournaments.txt_medals_bronze = Text("txt_medals_bronze", c);
		tournaments.txt_tournament_finishes_in = Text("txt_tournament_finishes_in", c);
		tournaments.txt_tournament_number = Text("txt_tournament_number", c);
		// each tab button with its own highlight, shown while its tab is open
		tournaments.t_TabSelectorImg0 = Add<tk2dSprite>("img_TabSelected", Button("btn_TabCurrentTournament", c, tournaments, "ShowTab_CurrentTournament").transform).transform;
		// The first tab's highlight starts shown and the second's starts hidden; both are sprites
		// on children named img_TabSelected under their buttons, stored as transforms.
		tournaments.t_TabSelectorImg1 = Add<tk2dSprite>("img_TabSelected", Button("btn_TabPreviousTournament", c, tournaments, "ShowTab_PreviousTournament").transform, false).transform;
		Button("btn_ViewTeams", c, tournaments, "OnClick_ViewTeams");
		Button("btn_CloseTournaments", c, tournaments, "Hide");

		// The leaderboard lives inside Container: the loading text shows first, while the scroll
		// list with its five rows, PlayerRow1 to PlayerRow5, starts hidden, each row's position
		// text preset to 1 to 5.
		TournamentLeaderboards board = Add<TournamentLeaderboards>("Leaderboards", c);
		board.cont_Leaderboard_Loading = Obj("cont_Leaderboard_Loading", board.transform);
		Text("txtLoading", board.cont_Leaderboard_Loading.transform, "Loading...");
		board.cont_Leaderboard_ScrollList = Obj("cont_Leaderboard_ScrollList", board.transform, false);
		board.tContainer_AllRows = Obj("AllRows", board.cont_Leaderboard_ScrollList.transform).transform;
		for (int i = 0; i < 5; i++)
		{
			PlayerPosGlobal_Row row = Add<PlayerPosGlobal_Row>("PlayerRow" + (i + 1), board.tContainer_AllRows);
			row.txt_PosNumber = Text("txt_PosNumber", row.transform, (i + 1).ToString());
			row.txt_PlayerName = Text("txt_PlayerName", row.transform);
			row.txt_PlayerPoints = Text("txt_PlayerPoints", row.transform);
		}
		tournaments.leaderboardsLogic = board;
		// Share sends OnClick_ShareMyStats to the leaderboard's object, not to the modal.
		Button("btn_ShareMyStats", c, board, "OnClick_ShareMyStats");

		// The player panel's team areas, shown after the first prestige: one to choose a team, one with the team's
		// standing and the tournament's countdown, which opens the tournaments.
		UIPanel_Player panel = ui.Panel_Player;
		// Both areas go under panel.Container, which Prestige made, so Tournaments has to run
		// after Prestige; the info area is stored in the field named ContainerTeam_UnlockLocked.
		panel.ContainerTeam_MustSelect = Obj("ContainerTeam_MustSelect", panel.Container.transform, false);
		panel.ContainerTeam_UnlockLocked = Obj("ContainerTeam_Info", panel.Container.transform, false);
		// The countdown button in the info area takes its own click through
		// CanvasBTN_CollectBounty's OnClick, and its time text is its child.
		CanvasBTN_CollectBounty countdown = OnClickButton<CanvasBTN_CollectBounty>("btn_TournamentCountdown", panel.ContainerTeam_UnlockLocked.transform);
		countdown.txt_TimeToFinish = Text("txt_TimeToFinish", countdown.transform);

		// The bounty modal has three stages under container_CollectBounty, init shown and the
		// standings and reward stages hidden; their buttons send OnClick_ViewResults,
		// OnClick_BountyStandings_Continue and OnClick_OkFinal to the modal.
		ModalTournamentBountyGot bounty = Add<ModalTournamentBountyGot>("ModalTournamentBountyGot");
		bounty.Container = Obj("Container", bounty.transform, false);
		bounty.container_CollectBounty = Obj("container_CollectBounty", bounty.Container.transform);
		bounty.container_Bounty_Init = Obj("container_Bounty_Init", bounty.container_CollectBounty.transform);
		Text("txtBountyWaits", bounty.container_Bounty_Init.transform, "The tournament finished: your bounty waits!");
		Button("btn_ViewResults", bounty.container_Bounty_Init.transform, bounty, "OnClick_ViewResults");
		bounty.container_Bounty_Standings = Obj("container_Bounty_Standings", bounty.container_CollectBounty.transform, false);
		bounty.Avatars_Bounty = new tk2dSprite[5];
		bounty.txts_Bounty_Points = new TMPro.TextMeshPro[5];
		// Five standings, BountyStand1 to BountyStand5, and three medals, Medal1 to Medal3, each
		// stored at the zero-based index of its loop.
		for (int i = 0; i < 5; i++)
		{
			Transform stand = Obj("BountyStand" + (i + 1), bounty.container_Bounty_Standings.transform).transform;
			bounty.Avatars_Bounty[i] = Add<tk2dSprite>("Avatar", stand);
			bounty.txts_Bounty_Points[i] = Text("txt_Points", stand);
		}
		bounty.gos_medals = new GameObject[3];
		for (int i = 0; i < 3; i++) bounty.gos_medals[i] = Obj("Medal" + (i + 1), bounty.container_Bounty_Standings.transform);
		bounty.btn_ViewBounty = Button("btn_BountyContinue", bounty.container_Bounty_Standings.transform, bounty, "OnClick_BountyStandings_Continue").gameObject;
		bounty.container_Bounty_Reward = Obj("container_Bounty_Reward", bounty.container_CollectBounty.transform, false);
		bounty.txt_QtyDiamonds_Reward = Text("txt_QtyDiamonds_Reward", bounty.container_Bounty_Reward.transform);
		Button("btn_BountyOk", bounty.container_Bounty_Reward.transform, bounty, "OnClick_OkFinal");
		// Returned so Teams can link to the same modal.
		return tournaments;
	}

	static void Teams(ModalTournaments tournaments)
	{
		// Teams is handed the tournaments modal as ModTournaments; the five tabs, Tab_0 to Tab_4,
		// all send OnClick_SelectTab, and their objects, not their items, fill TabTeamIcos.
		ModalTeams teams = Add<ModalTeams>("ModalTeams");
		Transform c = ModalContainer(teams).transform;
		teams.ModTournaments = tournaments;
		teams.TabSelectedSignal = Obj("TabSelectedSignal", c);
		teams.TabTeamIcos = new GameObject[5];
		for (int i = 0; i < 5; i++) teams.TabTeamIcos[i] = Button("Tab_" + i, c, teams, "OnClick_SelectTab").gameObject;
		teams.txtTeamTitle = Text("txtTeamTitle", c);
		teams.txtTeamDescription = Text("txtTeamDescription", c);
		teams.txtTeamPosition = Text("txtTeamPosition", c);
		teams.txtTeamPoints = Text("txtTeamPoints", c);
		teams.txtMedalsQty_Gold = Text("txtMedalsQty_Gold", c);
		teams.txtMedalsQty_Silver = Text("txtMedalsQty_Silver", c);
		teams.txtMedalsQty_Bronze = Text("txtMedalsQty_Bronze", c);
		teams.txtQtyYouPlayedWithThisTeam = Text("txtQtyYouPlayedWithThisTeam", c);
		teams.go_btnViewTournaments = Button("btn_ShowTournaments", c, teams, "OnClick_ShowTournaments").gameObject;
		Button("btn_CloseTeams", c, teams, "Hide");

		// Four state areas under Container start hidden, first selection, this is your team,
		// change for diamonds and too late; the two confirm containers are hidden children of the
		// first and third.
		teams.Container_FirstTimeSelection = Obj("Container_FirstTimeSelection", c, false);
		Button("btn_SelectTeamFirstTime", teams.Container_FirstTimeSelection.transform, teams, "OnClick_SelectTeamFirstTime");
		teams.Confirm_ContainerFirstTime = Obj("Confirm_ContainerFirstTime", teams.Container_FirstTimeSelection.transform, false);
		Text("txtConfirmFirstTime", teams.Confirm_ContainerFirstTime.transform, "Join this team? The first team is free.");
		Button("btn_ConfirmFirstTimeTeam", teams.Confirm_ContainerFirstTime.transform, teams, "OnClick_ConfirmFirstTimeTeam");
		teams.Container_ThisIsSelected = Obj("Container_ThisIsSelected", c, false);
		Text("txtThisIsSelected", teams.Container_ThisIsSelected.transform, "This is your team");
		teams.Container_ChangeSelectToThis = Obj("Container_ChangeSelectToThis", c, false);
		// The diamond switch is a GameButton, and its cost text starts with fixed wording that
		// states the price.
		teams.btn_BuyWithDiamonds = GameButton("btn_BuyWithDiamonds", teams.Container_ChangeSelectToThis.transform, teams, "OnClick_SelectTeamForDiamonds");
		teams.Confirm_txtDiamondCost = Text("Confirm_txtDiamondCost", teams.Container_ChangeSelectToThis.transform, "Switch to this team for 250 diamonds");
		teams.Confirm_ContainerChangeTeam = Obj("Confirm_ContainerChangeTeam", teams.Container_ChangeSelectToThis.transform, false);
		Button("btn_ConfirmChangeTeam", teams.Confirm_ContainerChangeTeam.transform, teams, "OnClick_ConfirmChangeTeam");
		teams.Container_ChangeSelectToThisTooLate = Obj("Container_ChangeSelectToThisTooLate", c, false);
		Text("txtTooLate", teams.Container_ChangeSelectToThisTooLate.transform, "Too late to switch in this tournament");

		// The player panel's team areas open the teams.
		Button("btn_OpenTeams", ui.Panel_Player.ContainerTeam_MustSelect.transform, teams, "ShowTween");
		// Both openers are named btn_OpenTeams and differ only in their parent area, one for
		// choosing a team and one for the team info.
		Button("btn_OpenTeams", ui.Panel_Player.ContainerTeam_UnlockLocked.transform, teams, "ShowTween");
	}

	static void Support()
	{
		// Four state containers under Container, all active as built: code entry with its input
		// and send button, code sent, code invalid with its text, and code accepted with its
		// description.
		ModalSupport support = Add<ModalSupport>("ModalSupport");
		Transform c = ModalContainer(support).transform;
		support.containerCodeActive = Obj("containerCodeActive", c);
		support.txtInputCode = Add<tk2dUITextInput>("InputSupportCode", support.containerCodeActive.transform);
		Button("btn_SendCode", support.containerCodeActive.transform, support, "OnClick_SendCode");
		support.containerCodeSent = Obj("containerCodeSent", c);
		Text("txtCodeSent", support.containerCodeSent.transform, "Checking your code...");
		support.containerCodeInvalid = Obj("containerCodeInvalid", c);
		support.txt_InvalidCode = Text("txt_InvalidCode", support.containerCodeInvalid.transform);
		support.containerCodeOk = Obj("containerCodeOk", c);
		support.txt_AnswerDescription = Text("txt_AnswerDescription", support.containerCodeOk.transform);
		support.ico_GiftBox = Obj("ico_GiftBox", c);
		Button("btn_CloseSupport", c, support, "Hide");
		// The opener is a script button under the options modal that holds the support modal's
		// GameObject, not the ModalSupport component.
		OnClickButton<btnOpenSupportModal>("btnOpenSupportModal", ui.ModalOptions.transform).ModalSupportContainer = support.gameObject;
	}

	static void News()
	{
		UI_ModalNews news = ui.ModalNews;
		// The news row template is active under the modal's hidden Prefabs holder, with title,
		// timestamp and body texts.
		news.ContentContainer = Obj("ContentContainer", news.transform);
		OneNewRow row = Add<OneNewRow>("NewsRow", Prefabs(news.transform));
		row.TitleText = Text("TitleText", row.transform);
		row.TimeStampText = Text("TimeStampText", row.transform);
		row.BodyText = Text("BodyText", row.transform);
		news.prefNewRow = row;
		Button("btn_CloseNews", news.transform, news, "Hide");
		// The options menu's news button sets IsFromOptions and takes its click as ShowPopup on
		// its own object.
		btnShowNewsPopUp showNews = Add<btnShowNewsPopUp>("btn_ShowNews", ui.ModalOptions.transform);
		showNews.IsFromOptions = true;
		tk2dUIItem showNewsItem = showNews.gameObject.AddComponent<tk2dUIItem>();
		showNewsItem.sendMessageTarget = showNews.gameObject;
		showNewsItem.SendMessageOnClickMethodName = "ShowPopup";
	}

	// ---------------------------------------------------------------- play
	// The mini-games (their scenes too), clicker skills, skins and worlds.
	static void Play()
	{
		// Skins, skills and worlds make their own root objects; MiniGamesPanel fills the panel
		// made in GameMainScene, and CircusButton adds the icon and its modal.
		Skins();
		Skills();
		Worlds();
		MiniGamesPanel();
		CircusButton();
	}

	// The three mini-game scenes, loaded additively over GameMainScene.
	static void RegisterMiniGames()
	{
		// Each name maps to a builder below that places its content under a root lifted to y 100,
		// 200 or 300.
		Engine.RegisterScene("Circus_Scene", CircusScene);
		Engine.RegisterScene("Flappy_Scene", FlappyScene);
		Engine.RegisterScene("LoopyRoads_Scene", LoopyRoadsScene);
	}

	static void Skins()
	{
		// The skin card template is hidden under SkinsManager with locked and unlocked containers,
		// and all three of its buttons send OnClick to the card's object.
		SkinsManager skins = Add<SkinsManager>("SkinsManager");
		skins.t_Cont_Skins = Obj("Cont_Skins", skins.transform).transform;
		// one card per skin is cloned from this one and named "Skin_<ID>": tap e.g. Skin_Apprentice/btn_Buy
		OneSkinSelectorContainer card = Add<OneSkinSelectorContainer>("prefabSkinSelector", skins.transform, false);
		card.ContainerLocked = Obj("ContainerLocked", card.transform);
		card.txtUnlockAt = Text("txtUnlockAt", card.ContainerLocked.transform);
		card.ContainerUnlocked = Obj("ContainerUnlocked", card.transform);
		// The name and ability texts hang on the card itself, outside both containers, so they
		// show in either state.
		card.txtSkinName = Text("txtSkinName", card.transform);
		card.txtAbility = Text("txtAbility", card.transform);
		card.btn_Buy = GameButton("btn_Buy", card.ContainerUnlocked.transform, card, "OnClick");
		card.txtCost = Text("txtCost", card.btn_Buy.transform);
		card.btn_Select = GameButton("btn_Select", card.ContainerUnlocked.transform, card, "OnClick");
		card.btn_NoBtn_Selected = GameButton("btn_NoBtn_Selected", card.ContainerUnlocked.transform, card, "OnClick");
		Text("txtSelected", card.btn_NoBtn_Selected.transform, "Selected");
		card.btn_NoBtn_Selected.gameObject.SetActive(false);	// the card turns it on for the bought skin in use
		skins.prefabSkinSelector = card;
		// The buy-or-not popup starts hidden under SkinsManager; buy and cancel go to
		// SkinsManager, not to the card.
		skins.PopUp_BuyOrNot = Obj("PopUp_BuyOrNot", skins.transform, false);
		skins.spPopUp_Avatar = Add<tk2dSprite>("spPopUp_Avatar", skins.PopUp_BuyOrNot.transform);
		skins.txtPopUp_SkinName = Text("txtPopUp_SkinName", skins.PopUp_BuyOrNot.transform);
		skins.txtPopUp_Ability = Text("txtPopUp_Ability", skins.PopUp_BuyOrNot.transform);
		skins.txtPopUp_Cost = Text("txtPopUp_Cost", skins.PopUp_BuyOrNot.transform);
		Button("btn_BuySkin", skins.PopUp_BuyOrNot.transform, skins, "OnClick_BuySkin");
		Button("btn_CancelBuySkin", skins.PopUp_BuyOrNot.transform, skins, "OnClick_CancelBuy");
	}

	static void Skills()
	{
		// The skill-info popup is hidden under ClickerSkillsManager and closes through
		// OnClick_CloseSkillInfo.
		ClickerSkillsManager skills = Add<ClickerSkillsManager>("ClickerSkillsManager");
		skills.PopUp_SkillInfo = Obj("PopUp_SkillInfo", skills.transform, false);
		skills.spSkillIcon = Add<tk2dSprite>("spSkillIcon", skills.PopUp_SkillInfo.transform);
		skills.txtSkillTitle = Text("txtSkillTitle", skills.PopUp_SkillInfo.transform);
		skills.txtSkillName = Text("txtSkillName", skills.PopUp_SkillInfo.transform);
		skills.txtSkillDescription = Text("txtSkillDescription", skills.PopUp_SkillInfo.transform);
		Button("btn_CloseSkillInfo", skills.PopUp_SkillInfo.transform, skills, "OnClick_CloseSkillInfo");

		// The caffeine notification is a button's object that is hidden right after it is made;
		// the popup with the three coffee cards starts hidden too.
		ClickerSkill_Caffeine caffeine = Add<ClickerSkill_Caffeine>("ClickerSkill_Caffeine");
		caffeine.goNotifCard = Button("btn_CoffeeNotif", caffeine.transform, caffeine, "OnClick_CardNotif").gameObject;
		caffeine.goNotifCard.SetActive(false);
		caffeine.goPopupCards = Obj("PopupCoffeeCards", caffeine.transform, false);
		caffeine.txtChooseYourCoffeeFlavor = Text("txtChooseYourCoffeeFlavor", caffeine.goPopupCards.transform, "Choose your coffee flavor");
		caffeine.CardsObjects = new GameObject[3];
		caffeine.CardsFrontSprites = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			// the card's slot is read from its name after the '_'
			caffeine.CardsObjects[i] = Obj("CoffeeCard_" + i, caffeine.goPopupCards.transform);
			// i - 1 places the cards at x -1, 0 and 1, so CoffeeCard_1 sits at the popup's centre.
			caffeine.CardsObjects[i].transform.localPosition = new Vector3(i - 1, 0, 0);
			caffeine.CardsFrontSprites[i] = Add<tk2dSprite>("CardFront", caffeine.CardsObjects[i].transform);
			// All three card buttons send OnCard_Selected to the caffeine skill's object.
			Button("btn_CoffeeCard" + i, caffeine.CardsObjects[i].transform, caffeine, "OnCard_Selected");
		}
		caffeine.goContainerDataAfterFlip = Obj("ContainerDataAfterFlip", caffeine.goPopupCards.transform, false);
		caffeine.txtCardTitle = Text("txtCardTitle", caffeine.goContainerDataAfterFlip.transform);
		caffeine.txtCardEffect = Text("txtCardEffect", caffeine.goContainerDataAfterFlip.transform);
		Button("btn_CoffeeThanks", caffeine.goContainerDataAfterFlip.transform, caffeine, "OnClick_Thanks");
		caffeine.ContainerInfoEffect = Obj("ContainerInfoEffect", caffeine.transform);
		caffeine.txtEffectValue = Text("txtEffectValue", caffeine.ContainerInfoEffect.transform);

		// Skills with nothing wired here each get a root object named after the class.
		Add<ClickerSkill_Evolution>("ClickerSkill_Evolution");
		Add<ClickerSkill_Fantasy>("ClickerSkill_Fantasy");
		Add<ClickerSkill_Galaxy>("ClickerSkill_Galaxy");
		Add<ClickerSkill_GameDev>("ClickerSkill_GameDev");
		Add<ClickerSkill_Heroes>("ClickerSkill_Heroes");
		Add<ClickerSkill_IdleOfIdles>("ClickerSkill_IdleOfIdles");

		ClickerSkill_Kitty kitty = Add<ClickerSkill_Kitty>("ClickerSkill_Kitty");
		// The cat notification is a button that sends OnClick_NotifCat; both cat objects start
		// active.
		kitty.goKittyNotificationIcon = Button("btn_FortuneCat", kitty.transform, kitty, "OnClick_NotifCat").gameObject;
		kitty.goKitt = Obj("FortuneCat", kitty.transform);
		kitty.goKitt_Fantasy = Obj("FantasyCat", kitty.transform);

		ClickerSkill_Magnate magnate = Add<ClickerSkill_Magnate>("ClickerSkill_Magnate");
		magnate.goSignalContainer = Obj("FlashSaleSignal", magnate.transform);
		// The magnate's sale label is a tk2dTextMesh, not a TextMeshPro.
		magnate.txtSaleLabel = Add<tk2dTextMesh>("txtSaleLabel", magnate.goSignalContainer.transform);

		Add<ClickerSkill_Martial>("ClickerSkill_Martial");
		Add<ClickerSkill_Maths>("ClickerSkill_Maths");
		Add<ClickerSkill_Music>("ClickerSkill_Music");

		ClickerSkill_Pie pie = Add<ClickerSkill_Pie>("ClickerSkill_Pie");
		// The moving pie starts hidden, 20 units left of the pie skill's object, with MovingSpeed
		// 0.1; its click goes to the pie skill's object as OnClickMovingPie, not to MovingPie.
		pie.goMovingPie = Add<MovingPie>("PowerCupCake", pie.transform, false);
		tk2dUIItem pieTap = pie.goMovingPie.gameObject.AddComponent<tk2dUIItem>();
		pieTap.sendMessageTarget = pie.gameObject;
		pieTap.SendMessageOnClickMethodName = "OnClickMovingPie";
		pie.goMovingPie.transform.localPosition = new Vector3(-20, 0, 0);
		pie.MovingSpeed = 0.1f;
		pie.goSignalMultiplier = Obj("CupCakeSignal", pie.transform);
		pie.txtIcoEffectBuffPower = Text("txtIcoEffectBuffPower", pie.goSignalMultiplier.transform);

		Add<ClickerSkill_Racing>("ClickerSkill_Racing");
		Add<ClickerSkill_Social>("ClickerSkill_Social");
		Add<ClickerSkill_Sports>("ClickerSkill_Sports");

		ClickerSkill_Tubers tubers = Add<ClickerSkill_Tubers>("ClickerSkill_Tubers");
		tubers.ContainerTuber = Obj("ContainerTuber", tubers.transform);
		// The tuber button sends OnClick to the tuber skill; the collect container and its text
		// are children of ContainerTuber.
		Button("btn_Tuber", tubers.ContainerTuber.transform, tubers, "OnClick");
		tubers.containerCollect = Obj("containerCollect", tubers.ContainerTuber.transform);
		tubers.txtQtyCollect = Text("txtQtyCollect", tubers.containerCollect.transform);

		ClickerSkill_Zombie zombie = Add<ClickerSkill_Zombie>("ClickerSkill_Zombie");
		// each zombie is a clone: tap it by its clone's name, WalkingZombie(Clone)
		zombie.prefabWalkingZombie = Add<Zombie_WalkingZombie>("WalkingZombie", zombie.transform, false);
		// The prefab's collider is stored in its collider field, and the spawn point lies 6 units
		// left of the zombie skill's object.
		zombie.prefabWalkingZombie.collider = zombie.prefabWalkingZombie.gameObject.AddComponent<BoxCollider>();
		zombie.prefabWalkingZombie.txtMoneyEarned = Text("txtMoneyEarned", zombie.prefabWalkingZombie.transform);
		zombie.t_SpawnPoint = Obj("t_SpawnPoint", zombie.transform).transform;
		zombie.t_SpawnPoint.localPosition = new Vector3(-6, 0, 0);
	}

	static void Worlds()
	{
		// Three worlds come from the paired arrays: for i = 1 the object is World_2 with ID "2",
		// named Idle Island, unlocked at level 10 and placed at local y -2.
		WorldsManager worlds = Add<WorldsManager>("WorldsManager");
		Transform list = Obj("Cont_Worlds", worlds.transform).transform;
		string[] names = { "Clicker Town", "Idle Island", "Tap Mountain" };
		int[] levels = { 1, 10, 25 };
		worlds.AllWorlds = new OneWorldItem[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Each world is a script button that takes its own click as OnClick; AllWorlds keeps
			// them in array order.
			OneWorldItem world = OnClickButton<OneWorldItem>("World_" + (i + 1), list);
			world.transform.localPosition = new Vector3(0, -i * 2, 0);
			world.MyID = (i + 1).ToString();
			world.MyWorldName = names[i];
			world.Unlock_Level = levels[i];
			world.txtName = Text("txtName", world.transform);
			world.icoSelected = Obj("icoSelected", world.transform);
			worlds.AllWorlds[i] = world;
		}
	}

	static void MiniGamesPanel()
	{
		UIPanel_MiniGames panel = ui.Panel_MiniGames;
		panel.Container = Obj("Container", panel.transform);
		// The two game buttons are bare tk2d items with their labels as children; Loopy Roads sits
		// 2 units below Flappy.
		panel.btn_Flappy = Add<tk2dUIItem>("btn_Flappy", panel.Container.transform);
		panel.txt_Flappy = Text("txt_Flappy", panel.btn_Flappy.transform);
		panel.btn_LoopyRoads = Add<tk2dUIItem>("btn_LoopyRoads", panel.Container.transform);
		panel.btn_LoopyRoads.transform.localPosition = new Vector3(0, -2, 0);
		panel.txt_LoopyRoads = Text("txt_LoopyRoads", panel.btn_LoopyRoads.transform);
	}

	// The circus icon shows while the circus is ready (max level 5); its popup asks before opening it.
	static void CircusButton()
	{
		// The icon's container starts hidden; inside it, btn_OpenCircus sends OnClick to the icon
		// and btn_CircusInfo sends ShowTween to the modal, whose Container is hidden too.
		btn_OpenCircus circus = Add<btn_OpenCircus>("CircusIcon");
		circus.container = Obj("Container_OpenCircus", circus.transform, false);
		Button("btn_OpenCircus", circus.container.transform, circus, "OnClick");
		UI_Modal_OpenCircus modal = Add<UI_Modal_OpenCircus>("ModalOpenCircus");
		modal.Container = Obj("Container", modal.transform, false);
		Text("txtCircusInvite", modal.Container.transform, "The circus is in town! Feed the clown for 30 seconds to earn a profit multiplier.");
		Button("btn_CircusConfirm", modal.Container.transform, modal, "OnClick_Confirm");
		Button("btn_CircusLater", modal.Container.transform, modal, "Hide");
		Button("btn_CircusInfo", circus.container.transform, modal, "ShowTween");
	}

	// ---------------------------------------------------------------- Circus_Scene
	// The host throws food from the left; everything thrown falls on the fat clown's belly, which spans the floor.
	static void CircusScene()
	{
		Transform root = Obj("Circus", null).transform;
		// The root is lifted to y 100, so the circus objects sit apart from the main scene objects
		// that were left at the origin.
		root.position = new Vector3(0, 100, 0);

		// Circus_UI has three stage containers: before and while tapping start shown, finished
		// starts hidden.
		Circus_UI cui = Add<Circus_UI>("Circus_UI", root);
		cui.Container_Before = Obj("Container_Before", cui.transform);
		Text("txtCircusWelcome", cui.Container_Before.transform, "Tap to throw food to the clown!");
		Button("btn_CircusStart", cui.Container_Before.transform, cui, "OnClick_Start");
		cui.Container_OnTapping = Obj("Container_OnTapping", cui.transform);
		cui.txt_TimeToFinish = Text("txt_TimeToFinish", cui.Container_OnTapping.transform);
		cui.txt_3_2_1_Go = Text("txt_3_2_1_Go", cui.Container_OnTapping.transform);
		// The tap sensor is a 20 by 12 collider at local z 5, covering the play area.
		GameObject sensor = Obj("CircusTapSensor", root);
		sensor.AddComponent<OnCircus_TapSensor>();
		sensor.AddComponent<BoxCollider>().size = new Vector3(20, 12, 1);
		sensor.transform.localPosition = new Vector3(0, 0, 5);
		cui.Container_OnFinished = Obj("Container_OnFinished", cui.transform, false);
		Text("txtFoodDone", cui.Container_OnFinished.transform, "Food eaten:");
		cui.txt_TapsDone = Text("txt_TapsDone", cui.Container_OnFinished.transform);
		Text("txtMultiplier", cui.Container_OnFinished.transform, "Your multiplier:");
		cui.txt_YourMultiplier = Text("txt_YourMultiplier", cui.Container_OnFinished.transform);
		Button("btn_CircusFinish", cui.Container_OnFinished.transform, cui, "OnClick_Finish");
		// The audio fields get AudioClips made here with only a name set.
		cui.Circus_Music = new AudioClip { name = "Circus_Music" };
		cui.Circus_Ovation = new AudioClip { name = "Circus_Ovation" };

		CircusManager circus = Add<CircusManager>("CircusManager", root);
		circus.sfx_clown_laughts = new[] { new AudioClip { name = "ClownLaugh1" }, new AudioClip { name = "ClownLaugh2" } };
		// The host stands 4 units left of the root, and its launch point a further 0.5 right and
		// 0.5 up, at root (-3.5, 0.5).
		circus.animPresentador = Add<tk2dSpriteAnimator>("Presentador", root);
		circus.animPresentador.transform.localPosition = new Vector3(-4, 0, 0);
		circus.t_Host_foodLaunch_point = Obj("FoodLaunchPoint", circus.animPresentador.transform).transform;
		circus.t_Host_foodLaunch_point.localPosition = new Vector3(0.5f, 0.5f, 0);
		// The fat clown is tagged CircusFatClown and sits 4 units below the root with a 20 by 1
		// collider.
		circus.animFatClown = Add<tk2dSpriteAnimator>("FatClown", root);
		circus.animFatClown.gameObject.tag = "CircusFatClown";
		circus.animFatClown.transform.localPosition = new Vector3(0, -4, 0);
		circus.animFatClown.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 1, 1);

		// The food template is hidden under the root; prefab_OneFood holds its sprite, and a 0.5
		// mass rigidbody and a 0.2 radius sphere share its object.
		OneCircusFood food = Add<OneCircusFood>("CircusFood", root, false);
		food.MySprite = Add<tk2dSprite>(food.gameObject);
		food.gameObject.AddComponent<Rigidbody>().mass = 0.5f;
		food.gameObject.AddComponent<SphereCollider>().radius = 0.2f;
		circus.prefab_OneFood = food.MySprite;

		// the helpers (Timmies) join after 2, 5, 10, 25 and 50 plays, throwing from both sides
		int timmies = 5;
		circus.All_TimmyArtists = new OneCircus_Timmy[timmies];
		cui.Times_To_Unlock_Textes = new TMPro.TextMeshPro[timmies];
		cui.Unlocked_Textes = new GameObject[timmies];
		// Even i goes left, so Timmy1, Timmy3 and Timmy5 stand at x -5 and Timmy2 and Timmy4 at x
		// 5, each 0.3 higher than the one before; Timmy5 ends at (-5, 1.2).
		for (int i = 0; i < timmies; i++)
		{
			OneCircus_Timmy timmy = Add<OneCircus_Timmy>("Timmy" + (i + 1), root);
			timmy.IsOnLeft = i % 2 == 0;
			timmy.transform.localPosition = new Vector3(timmy.IsOnLeft ? -5 : 5, i * 0.3f, 0);
			// Each Timmy throws from its own position, and its animator is a child object.
			timmy.LaunchPoint = timmy.transform;
			timmy.Animation_Name = "Timmy" + (i + 1);
			timmy.animTimmy = Add<tk2dSpriteAnimator>("animTimmy", timmy.transform);
			circus.All_TimmyArtists[i] = timmy;
			// The two unlock texts for each Timmy go under Container_Before, in the same index
			// order as All_TimmyArtists.
			cui.Times_To_Unlock_Textes[i] = Text("txt_TimmyToUnlock" + (i + 1), cui.Container_Before.transform);
			cui.Unlocked_Textes[i] = Obj("TimmyUnlocked" + (i + 1), cui.Container_Before.transform);
			Text("txt", cui.Unlocked_Textes[i].transform, "Helper " + (i + 1) + " unlocked!");
		}
	}

	// ---------------------------------------------------------------- Flappy_Scene
	// The seagull flies between two walls; the walls sit 2.5 to each side of their own position (which the game
	// shifts by half a unit), each with ten spikes that the game switches on, and spikes line the floor and ceiling.
	static void FlappyScene()
	{
		Transform root = Obj("Flappy", null).transform;
		// The root is lifted to y 200, apart from the circus at 100 and Loopy Roads at 300.
		root.position = new Vector3(0, 200, 0);

		Flappy_Manager flappy = Add<Flappy_Manager>("Flappy_Manager", root);
		flappy.All_Container = Obj("All_Container", flappy.transform);
		Transform all = flappy.All_Container.transform;
		// The tap and close buttons send OnTap and OnClick_CloseMinigame to the manager's object;
		// the game-over container is active as built.
		Button("btn_FlappyTap", all, flappy, "OnTap");
		Button("btn_FlappyClose", all, flappy, "OnClick_CloseMinigame");
		flappy.txt_CurrentScore = Text("txt_CurrentScore", all);
		flappy.Container_UI_GameOver = Obj("Container_UI_GameOver", all);
		Transform over = flappy.Container_UI_GameOver.transform;
		Text("txtGameOver", over, "Game Over - tap to play again");
		flappy.txt_FinalScore = Text("txt_FinalScore", over);
		flappy.txt_HighScore = Text("txt_HighScore", over);
		flappy.txt_CurrentMultiplier = Text("txt_CurrentMultiplier", over);
		flappy.txt_ExpiresIn = Text("txt_ExpiresIn", over);
		flappy.sfx_ScorePoint = new AudioClip { name = "sfx_ScorePoint" };
		flappy.sfx_SeagullDead = new AudioClip { name = "sfx_SeagullDead" };

		// The avatar moves with Speed_X 3, its rigidbody has gravity off, and its 0.3 radius
		// sphere is a trigger, with a Flappy_Sensor on the same object linked back to the avatar.
		Flappy_Avatar avatar = Add<Flappy_Avatar>("FlappySeagull", all);
		avatar.Speed_X = 3f;
		avatar.anim_Flappy = Add<tk2dSpriteAnimator>("anim_Flappy", avatar.transform);
		avatar.gameObject.AddComponent<Rigidbody>().useGravity = false;
		avatar.coll = avatar.gameObject.AddComponent<SphereCollider>();
		avatar.coll.radius = 0.3f;
		avatar.coll.isTrigger = true;
		avatar.gameObject.AddComponent<Flappy_Sensor>().MyFlappy = avatar;
		flappy.MyFlappyAvatar = avatar;

		// Walls, floor and ceiling share one Walls object inside All_Container.
		Transform walls = Obj("Walls", all).transform;
		flappy.Wall_Left = FlappyWall("Wall_Left", walls, -1);
		flappy.Wall_Right = FlappyWall("Wall_Right", walls, 1);
		// Floor and ceiling are 12 wide and 1 tall at y -5.5 and 5.5, spanning 5 to 6 from the
		// centre, inside the walls' 12-unit height that runs from -6 to 6.
		FlappySpikes("Floor", walls, -5.5f);
		FlappySpikes("Ceiling", walls, 5.5f);
	}

	static Transform FlappyWall(string name, Transform parent, int side)
	{
		Transform wall = Obj(name, parent).transform;
		// For side 1 the wall object sits at x 0.5 and its collider centre at 0.5 + 2.5 = 3.0; at
		// width 0.2 its inner face lies at 2.9, and side -1 mirrors this to -3.0.
		wall.localPosition = new Vector3(0.5f * side, 0, 0);
		wall.gameObject.tag = "FlappyWall";
		BoxCollider box = wall.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(2.5f * side, 0, 0);
		box.size = new Vector3(0.2f, 12, 1);
		// Ten spikes, Spike1 to Spike10, at local y -4.5 to 4.5 in steps of 1; at local x 2.2 on
		// side 1 they span 2.5 to 2.9 from the walls' centre, ending at the wall's inner face, and
		// all start active.
		for (int i = 0; i < 10; i++)
		{
			GameObject spike = Obj("Spike" + (i + 1), wall);
			spike.tag = "FlappySpike";
			spike.transform.localPosition = new Vector3(2.2f * side, -4.5f + i, 0);
			spike.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.5f, 1);
		}
		return wall;
	}

	static void FlappySpikes(string name, Transform parent, float y)
	{
		// One tagged collider stands for a whole row of spikes, unlike the wall's separate spike
		// objects.
		GameObject spikes = Obj(name, parent);
		spikes.tag = "FlappySpike";
		spikes.transform.localPosition = new Vector3(0, y, 0);
		spikes.AddComponent<BoxCollider>().size = new Vector3(12, 1, 1);
	}

	// ---------------------------------------------------------------- LoopyRoads_Scene
	// Two round roads of radius 2 cross at two points: the player's loop (centre x -1) and the AI cars' loop (centre
	// x +1). A car sits 2 above its container, which turns; the lap line is just behind the player's start.
	static void LoopyRoadsScene()
	{
		Transform root = Obj("LoopyRoads", null).transform;
		root.position = new Vector3(0, 300, 0);

		// the cars must be in place before the game's Awake reads the player's start
		Transform playerLoop = Obj("PlayerLoop", root).transform;
		playerLoop.localPosition = new Vector3(-1, 0, 0);
		// The player container sits at the centre of its loop and the car 2 above it, so the car
		// starts at root (-1, 2), the top of the player's loop.
		LoopyOne_CarContainer player = Add<LoopyOne_CarContainer>("PlayerCarContainer", playerLoop);
		player.IsPlayer = true;
		GameObject playerCar = Obj("PlayerCar", player.transform);
		playerCar.transform.localPosition = new Vector3(0, 2, 0);
		playerCar.AddComponent<SphereCollider>().radius = 0.3f;
		// Physics does not move a kinematic rigidbody, and Unity reports trigger and collision
		// contacts only when one side has a rigidbody, which here only the player car has.
		playerCar.AddComponent<Rigidbody>().isKinematic = true;
		playerCar.AddComponent<Loopy_PlayerCar_Sensor>();
		GameObject lap = Obj("LoopyLapScoreCollider", playerLoop);
		// Turning (0, 2) by 20 degrees about z gives about (-0.68, 1.88), so the lap collider lies
		// 20 degrees round the loop from the car, at about root (-1.68, 1.88).
		lap.transform.localPosition = Quaternion.Euler(0, 0, 20) * new Vector3(0, 2, 0);
		lap.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);

		Transform aiLoop = Obj("AILoop", root).transform;
		// The loop centres are 2 apart with radius 2 each, so the roads cross at x 0 and y of
		// about 1.73 and -1.73 from the root.
		aiLoop.localPosition = new Vector3(1, 0, 0);
		Transform reference = Obj("AICarReference", aiLoop).transform;
		// Turned 180 degrees, the reference's local up points down, so a point 2 along it from the
		// AI loop centre lies at root (1, -2), the bottom of that loop.
		reference.localRotation = Quaternion.Euler(0, 0, 180);
		// The AI container is a hidden template at the root, not under AILoop; its car has a 0.3
		// sphere and three body children, Car_Red, Car_Blue and Car_Truck, listed in PossibleCars.
		LoopyOne_CarContainer ai = Add<LoopyOne_CarContainer>("AICarContainer", root, false);
		GameObject aiCar = Obj("AICar", ai.transform);
		aiCar.transform.localPosition = new Vector3(0, 2, 0);
		aiCar.layer = 11;
		aiCar.AddComponent<SphereCollider>().radius = 0.3f;
		ai.PossibleCars = new[] { Obj("Car_Red", aiCar.transform), Obj("Car_Blue", aiCar.transform), Obj("Car_Truck", aiCar.transform) };

		// Loopy_GameLogic is added after the player car, the reference and the AI template it is
		// given.
		Loopy_GameLogic loopy = Add<Loopy_GameLogic>("Loopy_GameLogic", root);
		loopy.Car_Player = player;
		loopy.prefab_AI_Car = ai;
		loopy.t_AI_CarReference = reference;
		loopy.All_Container = Obj("All_Container", loopy.transform);
		Transform all = loopy.All_Container.transform;
		loopy.txt_CurrentScore_Counter = Text("txt_CurrentScore_Counter", all);
		loopy.txt_YourBestScore = Text("txt_YourBestScore", all);
		loopy.txt_CurrentMultiplier = Text("txt_CurrentMultiplier", all);
		loopy.txt_YourBestExpiresIn = Text("txt_YourBestExpiresIn", all);
		loopy.txt_DiamondsThisRun = Text("txt_DiamondsThisRun", all);
		// The start and new-high-score containers both start active.
		loopy.container_TapToStart = Obj("container_TapToStart", all);
		Text("txtTapToStart", loopy.container_TapToStart.transform, "Tap to start");
		Button("btn_LoopyStart", loopy.container_TapToStart.transform, loopy, "OnTap_Start");
		loopy.container_NewHighScore = Obj("container_NewHighScore", all);
		Text("txtNewHighScore", loopy.container_NewHighScore.transform, "New High Score!");
		// The pedals send only on press and release, with an empty click method: accelerate sends
		// OnTap_Accel and OnRelease_Accel, brake sends OnTap_DeAccel and OnRelease_DeAccel.
		tk2dUIItem accel = Button("btn_LoopyAccel", all, loopy, "");
		accel.SendMessageOnDownMethodName = "OnTap_Accel";
		accel.SendMessageOnReleaseMethodName = "OnRelease_Accel";
		tk2dUIItem brake = Button("btn_LoopyBrake", all, loopy, "");
		brake.SendMessageOnDownMethodName = "OnTap_DeAccel";
		brake.SendMessageOnReleaseMethodName = "OnRelease_DeAccel";
		Button("btn_LoopyClose", all, loopy, "OnClose_LoopyRoads");
		loopy.sfx_ScorePoints = new AudioClip { name = "sfx_ScorePoints" };
		loopy.sfx_Accel = new AudioClip { name = "sfx_Accel" };
		loopy.sfx_Brake = new AudioClip { name = "sfx_Brake" };
		loopy.sfx_CarCrash = new AudioClip { name = "sfx_CarCrash" };
	}

	// ---------------------------------------------------------------- meta
	// Panel tabs, player panel, options, statistics, rate us, debug, reset, dialogues, the intro, the story
	// popups and the tutorials.
	static void Meta()
	{
		// One GenericSignal for each listed panel type, named from the enum member, such as
		// Signal_PANEL_PERKS, each with a renderer.
		foreach (GenericSignal.TYPE type in new[] { GenericSignal.TYPE.PANEL_MINIONS, GenericSignal.TYPE.PANEL_PLAYER, GenericSignal.TYPE.PANEL_PERKS })
		{
			GenericSignal signal = Add<GenericSignal>("Signal_" + type);
			signal.MyType = type;
			signal.gameObject.AddComponent<MeshRenderer>();
		}
		// The story popup has a single level entry, Story_Level1, at index 0, and a close item
		// with no message wired here.
		UI_StoryPopups story = Add<UI_StoryPopups>("StoryPopups");
		story.Container = Obj("Container", story.transform);
		story.StoryByLevel = new GameObject[] { Obj("Story_Level1", story.Container.transform) };
		Text("txtStory", story.StoryByLevel[0].transform, "Once upon a time, a young master of clickers started tapping...");
		story.btn_CloseStory = Add<tk2dUIItem>("btn_CloseStory", story.Container.transform);
		Add<UI_MastersDone_Popup>("MastersDone_Popup");
		Dialogues();
		RateUs();
		// The intro's cutscene is a child of CutManager_Initial; the next button carries its
		// collider, stored as collNextStep, and the tap text is a child of that button.
		CutManager_Initial intro = Add<CutManager_Initial>("CutManager_Initial");
		intro.All_Cinematic_Container = Obj("All_Cinematic_Container", intro.transform);
		intro.cont_tap = Obj("cont_tap", intro.All_Cinematic_Container.transform);
		intro.collNextStep = Button("btn_IntroNext", intro.All_Cinematic_Container.transform, intro, "OnClick").gameObject.AddComponent<BoxCollider>();
		Text("txtIntroTap", intro.collNextStep.transform, "Tap to continue");
		intro.cut_Initial = Add<Cutscene>("cut_Initial", intro.transform);
		// the timeline pauses at the end of each of its four parts
		for (int i = 1; i <= 4; i++)
		{
			SendMessageGameObject end = Add<SendMessageGameObject>("OnFinish_Step" + i, intro.cut_Initial.transform);
			// The events fire at 2, 4, 6 and 8 seconds of the timeline and call OnFinish_Step1 to
			// OnFinish_Step4 on the intro's object, while txtIntro1 to txtIntro4 start empty.
			end.Firetime = 2f * i;
			end.Actor = intro.gameObject;
			end.MethodName = "OnFinish_Step" + i;
			Text("txtIntro" + i, intro.All_Cinematic_Container.transform, "");
		}
		// Tutorials and the bottom tabs come before PlayerPanel, which fills containers that
		// Prestige and Tournaments made; Kattier runs last and looks up the manager made in
		// GameMainScene.
		Tutorials();
		Panels();
		PlayerPanel();
		Options();
		Statistics();
		DebugWindow();
		Kattier();
	}

	static void Tutorials()
	{
		// The continue button sends OnTapContinue, and its collider is stored as CollOnTap; there
		// is one voice clip.
		TutorialManager tutorial = Add<TutorialManager>("TutorialManager");
		tutorial.Container = Obj("Container", tutorial.transform);
		tutorial.txtDialog = Text("txtDialog", tutorial.Container.transform);
		tutorial.CollOnTap = Button("btn_TutorialContinue", tutorial.Container.transform, tutorial, "OnTapContinue").gameObject.AddComponent<BoxCollider>();
		tutorial.ArrowsSignal = Obj("ArrowsSignal", tutorial.Container.transform);
		tutorial.sfxMasterVoices = new[] { new AudioClip { name = "MasterVoice" } };
		// Four hands, HelpHand1, HelpHand2, HelpHand3 and HelpHandVIDEOTUBER, each with its ID and
		// AutoHide on.
		foreach (string id in new[] { "1", "2", "3", "VIDEOTUBER" })
		{
			// a hand shows only when a tutorial calls it
			FXHelpHand hand = Add<FXHelpHand>("HelpHand" + id);
			hand.ID_TUTORIAL = id;
			hand.AutoHide = true;
		}
	}

	// A button whose own script takes the click in the named method.
	static T ScriptButton<T>(string name, Transform parent, string method, bool active = true) where T : Component
	{
		// OnClickButton sets the click to OnClick, and this overwrites it on the same tk2d item,
		// so btnResetGame, for one, receives ResetGame.
		T script = OnClickButton<T>(name, parent, active);
		script.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = method;
		return script;
	}

	// ---------------------------------------------------------------- bottom tabs and panels
	// Each panel shows what lies under its Container; the tabs open and close the panels.
	static void Panels()
	{
		// The tab root has no parent, and the five tabs become its children in this order.
		Transform tabs = Obj("BottomTabs").transform;
		Tab(tabs, "Cards", EPanelType.CARDS, ui.Panel_Cards);
		Tab(tabs, "Minions", EPanelType.MINIONS, ui.Panel_Minions);
		Tab(tabs, "Player", EPanelType.PLAYER, ui.Panel_Player);
		Tab(tabs, "MiniGames", EPanelType.MINIGAMES, ui.Panel_MiniGames);
		Tab(tabs, "Perks", EPanelType.PERKS, ui.Panel_Perks);
	}

	static void Tab(Transform tabs, string label, EPanelType type, UIPanel panel)
	{
		// Keeps a Container that the panel's own builder made; in GameMainScene's call order all
		// five panels already have one, so a new Container appears only if Tab runs first.
		if (panel.Container == null) panel.Container = Obj("Container", panel.transform);
		// Tab objects are named btnShowPanel_<label>, such as btnShowPanel_Perks, each with its
		// PanelType, a collider, a background sprite and a hidden NewSignal.
		btnShowPanel tab = OnClickButton<btnShowPanel>("btnShowPanel_" + label, tabs);
		tab.PanelType = type;
		tab.gameObject.AddComponent<BoxCollider>();
		tab.TabBackground = Add<tk2dSlicedSprite>("TabBackground", tab.transform);
		tab.NewSignal = Obj("NewSignal", tab.transform, false);
		Text("txtTab", tab.transform, label);
	}

	static void PlayerPanel()
	{
		UIPanel_Player p = ui.Panel_Player;
		// The root-level avatar button sends ShowPanelPlayer to UI_Manager.
		Button("btnPlayerAvatar", null, ui, "ShowPanelPlayer");
		// p.Container comes from Prestige; if it were still null, reading its transform would
		// throw here.
		Transform c = p.Container.transform;
		p.spAvatarPlayer = Add<tk2dSprite>("spAvatarPlayer", c);
		p.txtPlayerLevel = Text("txtPlayerLevel", c);
		p.txt_MaxPlayerLevel_Reached = Text("txt_MaxPlayerLevel_Reached", c);
		p.txtTapLevel = Text("txtTapLevel", c);
		p.txtTapPower = Text("txtTapPower", c);
		p.txtTapMultiplier = Text("txtTapMultiplier", c);
		p.txtProfitsPerSec = Text("txtProfitsPerSec", c);
		p.txtProfitsPerSec_Multiplider = Text("txtProfitsPerSec_Multiplier", c);
		p.SignalNewSkin = Obj("SignalNewSkin", c, false);
		Text("txtNewSkin", p.SignalNewSkin.transform, "New skin!");
		p.Signal_NewWorld = Obj("Signal_NewWorld", c, false);

		// The locked and no-internet team areas start hidden, like the two areas made by
		// Tournaments.
		p.ContainerTeam_Locked = Obj("ContainerTeam_Locked", c, false);
		Text("txtTeamLocked", p.ContainerTeam_Locked.transform, "Teams unlock with your first Prestige");
		p.ContainerTeam_NoInternet = Obj("ContainerTeam_NoInternet", c, false);
		Text("txtTeamNoInternet", p.ContainerTeam_NoInternet.transform, "No connection: team data unavailable");
		// the tournaments part of the scene made the two team areas shown after a prestige
		Text("txtTeamMustSelect", p.ContainerTeam_MustSelect.transform, "Choose your Team!");
		// The team position text and avatar go into the info area that Tournaments made.
		p.txtTeamInfo_Position = Text("txtTeamInfo_Position", p.ContainerTeam_UnlockLocked.transform);
		p.spTeamInfo_Avatar = Add<tk2dSprite>("spTeamInfo_Avatar", p.ContainerTeam_UnlockLocked.transform);

		p.ContainerPrestige_Locked = Obj("ContainerPrestige_Locked", c, false);
		p.txtUnlockPrestige = Text("txtUnlockPrestige", p.ContainerPrestige_Locked.transform);
		p.txtUnlockPrestige_Short = Text("txtUnlockPrestige_Short", p.ContainerPrestige_Locked.transform);
		// the prestige part of the scene puts its open button in this area first
		if (p.ContainerPrestige_Unlocked == null) p.ContainerPrestige_Unlocked = Obj("ContainerPrestige_Unlocked", c, false);
		// The prestige counts, the ready and not-ready texts and the new-prestige signal all share
		// the unlocked area with the open button that Prestige placed there.
		Transform u = p.ContainerPrestige_Unlocked.transform;
		p.txtPrestigesQty = Text("txtPrestigesQty", u);
		p.txtPrestigesMultiplier = Text("txtPrestigesMultiplier", u);
		p.txtMaster_CanPrestige = Text("txtMaster_CanPrestige", u, "You are ready to Prestige, Master!");
		p.txtMaster_CannotPrestige = Text("txtMaster_CannotPrestige", u);
		p.SignalNewPrestige = Obj("SignalNewPrestige", u, false);
	}

	// ---------------------------------------------------------------- options, social, reset
	static void Options()
	{
		UI_ModalOptions o = ui.ModalOptions;
		Transform t = o.transform;
		// The options opener is a root button that sends ShowOptionsMenu to UI_Manager; every
		// other options part hangs under the options modal, which stays hidden as made.
		Button("btnOptions", null, ui, "ShowOptionsMenu");
		Text("txtOptionsTitle", t, "Options");
		o.txtGameVersion = Text("txtGameVersion", t);
		o.txtPlayfabId = Text("txtPlayfabId", t);

		// Five toggles, music, sound, notifications, Nats and seagull, each a script button with a
		// Check object and a label; the Nats toggle also gets a sliced sprite.
		btnMusicOnOff music = OnClickButton<btnMusicOnOff>("btnMusicOnOff", t);
		music.goCheckSP = Obj("Check", music.transform);
		music.txtLabel = Text("txtLabel", music.transform);
		btnSoundOnOff sound = OnClickButton<btnSoundOnOff>("btnSoundOnOff", t);
		sound.goCheckSP = Obj("Check", sound.transform);
		sound.txtLabel = Text("txtLabel", sound.transform);
		btnNotificationsOnOff notifications = OnClickButton<btnNotificationsOnOff>("btnNotificationsOnOff", t);
		notifications.goCheckSP = Obj("Check", notifications.transform);
		notifications.txtLabel = Text("txtLabel", notifications.transform);
		btnNatsOnOff nats = OnClickButton<btnNatsOnOff>("btnNatsOnOff", t);
		nats.goCheckSP = Obj("Check", nats.transform);
		nats.txtLabel = Text("txtLabel", nats.transform);
		nats.NatsSprite = Add<tk2dSlicedSprite>("NatsSprite", nats.transform);
		btnSeagullOnOff seagull = OnClickButton<btnSeagullOnOff>("btnSeagullOnOff", t);
		seagull.goCheckSP = Obj("Check", seagull.transform);
		seagull.txtLabel = Text("txtLabel", seagull.transform);

		// The statistics button sends Show_Stats to UI_Manager, and its label is its child.
		Text("txtLabel", Button("btnShowStats", t, ui, "Show_Stats").transform, "Statistics");

		// The social modal is a hidden root object; its opener in the options holds the modal's
		// GameObject as ContainerModalSocial.
		ModalSocial social = Add<ModalSocial>("ModalSocial", null, false);
		Text("txtSocial", social.transform, "Follow us and get news and gifts!");
		Text("txtFacebook", social.transform, "Like us on Facebook");
		Text("txtTwitter", social.transform, "Follow us on Twitter");
		Button("btn_CloseSocial", social.transform, social, "Hide");
		btnSocialInOptions socialButton = OnClickButton<btnSocialInOptions>("btnSocialInOptions", t);
		socialButton.ContainerModalSocial = social.gameObject;
		Text("txtLabel", socialButton.transform, "Social");

		Text("txtLabel", ScriptButton<btnResetGame>("btnResetGame", t, "ResetGame").transform, "Reset Game");

		// a hidden spot that shows the debug button
		Button("btn_EnableDebug", t, o, "OnClick_EnableDebug");
		// The debug button starts hidden; btn_EnableDebug sends OnClick_EnableDebug to the options
		// modal.
		o.go_Debug_Btn = OnClickButton<UI_BTNDEBUGWINDOW>("btnDebugWindow", t, false).gameObject;
		Text("txtDebug", o.go_Debug_Btn.transform, "Debug");
		Button("btn_CloseOptions", t, o, "Hide");
	}

	static void Statistics()
	{
		UI_ModalStatistics s = ui.ModalStats;
		Transform t = s.transform;
		Text("txtStatsTitle", t, "Statistics");
		// Some field and object names differ: txtMaxMoneySession is on txtMoneyThisSeason,
		// txtPlayerLevel on txtMaxPlayerLevel and txtUpradesLifeTime on txtUpgradesLifeTime.
		s.txtCurrentMoney = Text("txtCurrentMoney", t);
		s.txtMaxMoneySession = Text("txtMoneyThisSeason", t);
		s.txtProfitPerSec = Text("txtProfitPerSec", t);
		s.txtTotalClickerUpgrades = Text("txtTotalClickerUpgrades", t);
		s.txtPlayerLevel = Text("txtMaxPlayerLevel", t);
		s.txtPrestigesDone = Text("txtPrestigesDone", t);
		s.txtTapsDone = Text("txtTapsDone", t);
		s.txtMoneyLifeTime = Text("txtMoneyLifeTime", t);
		s.txtUpradesLifeTime = Text("txtUpgradesLifeTime", t);
		s.txtFragments = Text("txtFragments", t);
		s.txtFragmentsLifeTime = Text("txtFragmentsLifeTime", t);
		Button("btn_CloseStats", t, s, "Hide");
	}

	// ---------------------------------------------------------------- debug window
	static void DebugWindow()
	{
		UI_ModalDebug d = ui.DebugWindow;
		Transform t = d.transform;
		// The time-speed text is a tk2dTextMesh, and the next five buttons send their messages to
		// the debug modal itself.
		d.txtTimeSpeed = Add<tk2dTextMesh>("txtTimeSpeed", t);
		Button("btnDebugLevelUp", t, d, "PlayerLevelUp");
		Button("btnDebugPrestigePlusOne", t, d, "PrestigePlusOne");
		Button("btnDebugDoPrestige", t, d, "DoPrestige");
		Button("btnDebugMoneyX10", t, d, "Do_MoneyX10");
		Button("btnDebugCancelNotifications", t, d, "CancelAllNotifications");
		OnClickButton<btnDebugAddDiamonds>("btnDebugAddDiamonds", t);
		// The fragments button has Qty 100, and two time buttons share one script with Multiplier
		// 1 and 10.
		OnClickButton<btnDebugAddFragments>("btnDebugAddFragments", t).Qty = 100;
		OnClickButton<btnDebugChangeTimeMutiplier>("btnDebugTimeX1", t).Multiplier = 1;
		OnClickButton<btnDebugChangeTimeMutiplier>("btnDebugTimeX10", t).Multiplier = 10;
		OnClickButton<btnBuyOneMinionEach>("btnBuyOneMinionEach", t);
		// This button's click method is Onclick as written; its container starts hidden and holds
		// a further prestige opener.
		btnShowHiddenDebug hidden = ScriptButton<btnShowHiddenDebug>("btnShowHiddenDebug", t, "Onclick");
		hidden.hiddenContainer = Obj("HiddenDebug", t, false);
		OnClickButton<btnOpenPrestige>("btnDebugOpenPrestige", hidden.hiddenContainer.transform);
		Button("btn_CloseDebug", t, d, "Hide");
	}

	// ---------------------------------------------------------------- companion, rate us, ticker
	static void Dialogues()
	{
		Dialogues_Player dialogues = Add<Dialogues_Player>("Dialogues_Player");
		// The speech globe starts hidden, with its text and a button that sends OnTap_Text as
		// children.
		dialogues.cont_Globe = Obj("cont_Globe", dialogues.transform, false);
		dialogues.txtDialogue = Text("txtDialogue", dialogues.cont_Globe.transform);
		Button("btn_DialogueGlobe", dialogues.cont_Globe.transform, dialogues, "OnTap_Text");
	}

	static void RateUs()
	{
		UI_ModalRateUs rate = Add<UI_ModalRateUs>("ModalRateUs");
		// The Container starts hidden, and its three buttons send OnClick_RateNow, OnClick_Later
		// and OnClick_Never to the modal.
		rate.Container = Obj("Container", rate.transform, false);
		Text("txtRateUs", rate.Container.transform, "Enjoying the game, Master? Rate us!");
		Button("btnRateNow", rate.Container.transform, rate, "OnClick_RateNow");
		Button("btnRateLater", rate.Container.transform, rate, "OnClick_Later");
		Button("btnRateNever", rate.Container.transform, rate, "OnClick_Never");
	}

	static void Kattier()
	{
		// GameObject.Find returns only active objects and returns null when none has this name,
		// and GetComponent would then throw; GameMainScene made this object active at the root
		// earlier.
		KattierManager kattier = GameObject.Find("KattierManager").GetComponent<KattierManager>();
		kattier.BarContainer = Obj("BarContainer", kattier.transform);
		kattier.txtMessage = Add<tk2dTextMesh>("txtKattierMessage", kattier.BarContainer.transform);
	}
}
