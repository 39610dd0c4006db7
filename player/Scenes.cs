// What Unity builds from the game's scene files, written as the shortest code that creates the game's real
// classes: for each scene name the code loads, its objects, their components and the references between them
// that the code needs. Engine-typed fields left null get blank placeholders from the engine stand-in.
using System.IO;
using CinemaDirector;
using UnityEngine;

public static class Scenes
{
	public const string First = "00LoaderScene";

	public static void Register()
	{
		Engine.Version = "1.0.0";
		Engine.RegisterScene("00LoaderScene", LoaderScene);
		Engine.RegisterScene("IntermediateSwitch", () => Add<Intermediate>("Intermediate"));
		Engine.RegisterScene("GameMainScene", GameMainScene);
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
	static void GameMainScene()
	{
		MainCamera("Main Camera");
		GameLogic logic = Add<GameLogic>("GameLogic");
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
		WorldsManager worlds = Add<WorldsManager>("WorldsManager");
		worlds.AllWorlds = new OneWorldItem[0];

		ClickerList();
		Canvas(logic);
		Skins();
		Skills();
		Panels();
		Modals();
		Seagull();
		Tutorials();
	}

	// The list of clickers: a template row that UI_ListOfClickers copies 17 times.
	static void ClickerList()
	{
		UI_ListOfClickers list = Add<UI_ListOfClickers>("ListOfClickers");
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
		row.txt_CostsUpgrade = Text("txt_CostsUpgrade", row.btn_Upgrade.transform);
		row.txt_QtyUpgrade = Text("txt_QtyUpgrade", row.btn_Upgrade.transform);
		row.btn_BoostUp = GameButton("btn_BoostUp", active, row, "Upgrade");
		row.txt_CostsBoost = Text("txt_CostsBoost", row.btn_BoostUp.transform);
		row.txt_BoostDetail = Text("txt_BoostDetail", row.btn_BoostUp.transform);
		row.btn_Ascension = GameButton("btn_Ascension", active, row, "Upgrade");
		row.btn_Avatar = GameButton("btn_Avatar", row.transform, row, "ViewDetails");
		row.MinionSpots = new tk2dSprite[3];
		for (int i = 0; i < row.MinionSpots.Length; i++) row.MinionSpots[i] = Add<tk2dSprite>("MinionSpot" + i, active);
		row.All_BoostInfo_Lines = new One_ClickerBoost_Line[0];
	}

	// The world behind the list: floating phones, info bars, the player's character.
	static void Canvas(GameLogic logic)
	{
		CanvasManager canvas = Add<CanvasManager>("CanvasManager");
		canvas.prefabCanvasInfoBar = Add<OneInfoBar>("prefabCanvasInfoBar", canvas.transform, false);
		canvas.FloatingPhones = new System.Collections.Generic.List<OneFloatingPhone>();
		canvas.AllInfoBars = new System.Collections.Generic.List<OneInfoBar>();
		canvas.LevelUpPlayerArrows = new ArrowLeveling[0];
	}

	static void Skins()
	{
		SkinsManager skins = Add<SkinsManager>("SkinsManager");
		skins.t_Cont_Skins = Obj("Cont_Skins", skins.transform).transform;
		OneSkinSelectorContainer card = Add<OneSkinSelectorContainer>("prefabSkinSelector", skins.transform, false);
		card.btn_Buy = GameButton("btn_Buy", card.transform, card, "OnClick");
		card.btn_Select = GameButton("btn_Select", card.transform, card, "OnClick");
		card.btn_NoBtn_Selected = GameButton("btn_NoBtn_Selected", card.transform, card, "OnClick");
		skins.prefabSkinSelector = card;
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
		ClickerSkillsManager skills = Add<ClickerSkillsManager>("ClickerSkillsManager");
		skills.PopUp_SkillInfo = Obj("PopUp_SkillInfo", skills.transform, false);
		skills.spSkillIcon = Add<tk2dSprite>("spSkillIcon", skills.PopUp_SkillInfo.transform);
		skills.txtSkillTitle = Text("txtSkillTitle", skills.PopUp_SkillInfo.transform);
		skills.txtSkillName = Text("txtSkillName", skills.PopUp_SkillInfo.transform);
		skills.txtSkillDescription = Text("txtSkillDescription", skills.PopUp_SkillInfo.transform);
		Button("btn_CloseSkillInfo", skills.PopUp_SkillInfo.transform, skills, "OnClick_CloseSkillInfo");
		ClickerSkill_Caffeine caffeine = Add<ClickerSkill_Caffeine>("ClickerSkill_Caffeine");
		caffeine.CardsObjects = new GameObject[3];
		caffeine.CardsFrontSprites = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			caffeine.CardsObjects[i] = Obj("CoffeeCard" + i, caffeine.transform, false);
			caffeine.CardsFrontSprites[i] = Add<tk2dSprite>("CardFront", caffeine.CardsObjects[i].transform);
		}
		Add<ClickerSkill_Evolution>("ClickerSkill_Evolution");
		Add<ClickerSkill_Fantasy>("ClickerSkill_Fantasy");
		Add<ClickerSkill_Galaxy>("ClickerSkill_Galaxy");
		Add<ClickerSkill_GameDev>("ClickerSkill_GameDev");
		Add<ClickerSkill_Heroes>("ClickerSkill_Heroes");
		Add<ClickerSkill_IdleOfIdles>("ClickerSkill_IdleOfIdles");
		Add<ClickerSkill_Kitty>("ClickerSkill_Kitty");
		Add<ClickerSkill_Magnate>("ClickerSkill_Magnate");
		Add<ClickerSkill_Martial>("ClickerSkill_Martial");
		Add<ClickerSkill_Maths>("ClickerSkill_Maths");
		Add<ClickerSkill_Music>("ClickerSkill_Music");
		ClickerSkill_Pie pie = Add<ClickerSkill_Pie>("ClickerSkill_Pie");
		pie.goMovingPie = Add<MovingPie>("MovingPie", pie.transform);
		Add<ClickerSkill_Racing>("ClickerSkill_Racing");
		Add<ClickerSkill_Social>("ClickerSkill_Social");
		Add<ClickerSkill_Sports>("ClickerSkill_Sports");
		Add<ClickerSkill_Tubers>("ClickerSkill_Tubers");
		ClickerSkill_Zombie zombie = Add<ClickerSkill_Zombie>("ClickerSkill_Zombie");
		zombie.prefabWalkingZombie = Add<Zombie_WalkingZombie>("prefabWalkingZombie", zombie.transform, false);
		zombie.t_SpawnPoint = Obj("t_SpawnPoint", zombie.transform).transform;
		zombie.t_SpawnPoint.localPosition = new Vector3(-6, 0, 0);
	}

	static void Panels()
	{
		UIPanel_Minions minions = Add<UIPanel_Minions>("Panel_Minions");
		minions.Container_Minions = Obj("Container_Minions", minions.transform);
		OneMinionRowExtended minionRow = Add<OneMinionRowExtended>("MinionRow", minions.Container_Minions.transform);
		minionRow.btnHire = GameButton("btnHire", minionRow.transform, minionRow, "Buy");
		minions.preMinionRow = minionRow;
		minions.TabIndicators = new GameObject[3];
		minions.TabSignals = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			minions.TabIndicators[i] = Obj("TabIndicator" + i, minions.transform);
			minions.TabSignals[i] = Obj("TabSignal" + i, minions.transform);
		}
		foreach (GenericSignal.TYPE type in new[] { GenericSignal.TYPE.PANEL_MINIONS, GenericSignal.TYPE.PANEL_PLAYER, GenericSignal.TYPE.PANEL_PERKS })
		{
			GenericSignal signal = Add<GenericSignal>("Signal_" + type);
			signal.MyType = type;
			signal.gameObject.AddComponent<MeshRenderer>();
		}
		UpdateTapPlayer_BarOnList tapBar = Add<UpdateTapPlayer_BarOnList>("UpdateTapPlayer_BarOnList");
		tapBar.btn_Upgrade = GameButton("btn_UpgradeTap", tapBar.transform, tapBar, "UpgradeTap_OnClick");
		Add<UIPanel_LeftNotifs>("LeftNotifs");
		Add<TopPanel>("TopPanel");
		Add<TopMasterIcons>("TopMasterIcons");
		Add<UIPanel_MiniGames>("Panel_MiniGames");
		Add<UIPanel_Cards>("Panel_Cards").preCardThumb = Add<OneCardThumb>("preCardThumb", null, false);
		Add<UIPanel_Player>("Panel_Player");
		Add<UIPanel_Perks>("Panel_Perks");
		Add<UI_PopUp_ClickerDiscovered>("PopUp_ClickerDiscovered");
		Add<PopUp_ClickerAscension>("PopUp_ClickerAscension");
		Add<NotificationPopUp>("NotificationPopUp");
		UI_StoryPopups story = Add<UI_StoryPopups>("StoryPopups");
		story.Container = Obj("Container", story.transform);
		story.StoryByLevel = new GameObject[] { Obj("Story_Level1", story.Container.transform) };
		Text("txtStory", story.StoryByLevel[0].transform, "Once upon a time, a young master of clickers started tapping...");
		story.btn_CloseStory = Add<tk2dUIItem>("btn_CloseStory", story.Container.transform);
		Add<UI_Modal_Gifts>("Modal_Gifts");
		Add<UI_MastersDone_Popup>("MastersDone_Popup");
		Add<Dialogues_Player>("Dialogues_Player");
		EffectsManager effects = Add<EffectsManager>("EffectsManager");
		effects.Prefab_TapSparks = Add<TapZap>("Prefab_TapSparks", effects.transform, false).gameObject;
		effects.Prefab_TapCriticalFX = Add<FXCriticalTap>("Prefab_TapCriticalFX", effects.transform, false);
		effects.Prefab_TapCriticalFXSmall = Add<FXCriticalTap>("Prefab_TapCriticalFXSmall", effects.transform, false);
		effects.prefab_FXCurvedFlyingDiamond = Add<fxCurvedFlyingDiamond>("prefab_FXCurvedFlyingDiamond", effects.transform, false);
		effects.prefab_FXCurvedFlyingDiamond.MyCurveLogic = Add<CurvedGoToPoint>(effects.prefab_FXCurvedFlyingDiamond.gameObject);
		Add<SoundManager>("SoundManager").gameObject.AddComponent<AudioSource>();
		CutManager_Initial intro = Add<CutManager_Initial>("CutManager_Initial");
		intro.All_Cinematic_Container = Obj("All_Cinematic_Container", intro.transform);
		intro.cont_tap = Obj("cont_tap", intro.All_Cinematic_Container.transform);
		intro.collNextStep = Button("btn_IntroNext", intro.All_Cinematic_Container.transform, intro, "OnClick").gameObject.AddComponent<BoxCollider>();
		intro.cut_Initial = Add<Cutscene>("cut_Initial", intro.transform);
		// the timeline pauses at the end of each of its four parts
		for (int i = 1; i <= 4; i++)
		{
			SendMessageGameObject end = Add<SendMessageGameObject>("OnFinish_Step" + i, intro.cut_Initial.transform);
			end.Firetime = 2f * i;
			end.Actor = intro.gameObject;
			end.MethodName = "OnFinish_Step" + i;
			Text("txtIntro" + i, intro.All_Cinematic_Container.transform, "");
		}
		CutManager_Prestige prestigeCut = Add<CutManager_Prestige>("CutManager_Prestige");
		prestigeCut.container = Obj("container", prestigeCut.transform, false);
		prestigeCut.container_TapBlocker = Obj("container_TapBlocker", prestigeCut.transform, false);
		Add<NatsIconController>("NatsIconController");
		Add<UI_Inventory_Gifts>("Inventory_Gifts");
	}

	static void Modals()
	{
		UI_Manager ui = Add<UI_Manager>("UI_Manager");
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
		ui.ModalDailyRewards.txt_Days = new TMPro.TextMeshPro[10];
		for (int i = 0; i < 10; i++) ui.ModalDailyRewards.txt_Days[i] = Text("txt_Day" + (i + 1), ui.ModalDailyRewards.transform);
		ui.Panel_Cards = Object.FindObjectOfType<UIPanel_Cards>();
		ui.Panel_Minions = UIPanel_Minions_Find();
		ui.Panel_Perks = Object.FindObjectOfType<UIPanel_Perks>();
		ui.Panel_MiniGames = Object.FindObjectOfType<UIPanel_MiniGames>();
		ui.Panel_Player = Object.FindObjectOfType<UIPanel_Player>();
		Add<UI_ModalRateUs>("ModalRateUs");
		ModalTournaments tournaments = Add<ModalTournaments>("ModalTournaments");
		tournaments.AvatarsTeams = new tk2dSprite[5];
		tournaments.texts_TeamsPoints = new TMPro.TextMeshPro[5];
		for (int i = 0; i < 5; i++)
		{
			tournaments.AvatarsTeams[i] = Add<tk2dSprite>("AvatarTeam" + (i + 1), tournaments.transform);
			tournaments.texts_TeamsPoints[i] = Text("txt_TeamPoints" + (i + 1), tournaments.transform);
		}
		tournaments.leaderboardsLogic = Add<TournamentLeaderboards>("Leaderboards", tournaments.transform);
		ModalTeams teams = Add<ModalTeams>("ModalTeams");
		teams.ModTournaments = tournaments;
		teams.TabTeamIcos = new GameObject[5];
		for (int i = 0; i < 5; i++) teams.TabTeamIcos[i] = Obj("TabTeamIco" + (i + 1), teams.transform);
		teams.btn_BuyWithDiamonds = GameButton("btn_BuyWithDiamonds", teams.transform, teams, "OnClick_SelectTeamForDiamonds");
		ModalTournamentBountyGot bounty = Add<ModalTournamentBountyGot>("ModalTournamentBountyGot");
		bounty.Avatars_Bounty = new tk2dSprite[5];
		bounty.txts_Bounty_Points = new TMPro.TextMeshPro[5];
		bounty.gos_medals = new GameObject[3];
		for (int i = 0; i < 5; i++)
		{
			Transform stand = Obj("BountyStand" + (i + 1), bounty.transform).transform;
			bounty.Avatars_Bounty[i] = Add<tk2dSprite>("Avatar", stand);
			bounty.txts_Bounty_Points[i] = Text("txt_Points", stand);
		}
		for (int i = 0; i < 3; i++) bounty.gos_medals[i] = Obj("Medal" + (i + 1), bounty.transform);
	}

	static UIPanel_Minions UIPanel_Minions_Find() { return Object.FindObjectOfType<UIPanel_Minions>(); }

	static void Seagull()
	{
		AnimatedSeagull seagull = Add<AnimatedSeagull>("Seagull");
		seagull.gameObject.AddComponent<BoxCollider>();
		seagull.gameObject.AddComponent<tk2dSpriteAnimator>();
		seagull.gameObject.AddComponent<MeshRenderer>();
		tk2dUIItem seagullItem = seagull.gameObject.AddComponent<tk2dUIItem>();
		seagullItem.sendMessageTarget = seagull.gameObject;
		seagullItem.SendMessageOnClickMethodName = "OnClick";
		seagull.OfferPopup = Add<Seagull_OfferPopUp>("Seagull_OfferPopUp");
		seagull.OfferPopupCollect = Add<Seagull_OfferPopUpCollect>("Seagull_OfferPopUpCollect");
		seagull.prefabOnClickBounty = Add<TapEffect_DiamondsGot>("prefabOnClickBounty", null, false);
		SeagullBountyItem bountyItem = Add<SeagullBountyItem>("SeagullBountyItem");
		bountyItem.gameObject.AddComponent<Rigidbody>();
		bountyItem.gameObject.AddComponent<tk2dSprite>();
		tk2dUIItem bountyTap = bountyItem.gameObject.AddComponent<tk2dUIItem>();
		bountyTap.sendMessageTarget = bountyItem.gameObject;
		bountyTap.SendMessageOnClickMethodName = "OnClick";
	}

	static void Tutorials()
	{
		TutorialManager tutorial = Add<TutorialManager>("TutorialManager");
		tutorial.Container = Obj("Container", tutorial.transform);
		tutorial.txtDialog = Text("txtDialog", tutorial.Container.transform);
		tutorial.CollOnTap = Button("btn_TutorialContinue", tutorial.Container.transform, tutorial, "OnTapContinue").gameObject.AddComponent<BoxCollider>();
		tutorial.ArrowsSignal = Obj("ArrowsSignal", tutorial.Container.transform);
		tutorial.sfxMasterVoices = new[] { new AudioClip { name = "MasterVoice" } };
		foreach (string id in new[] { "1", "2", "3", "VIDEOTUBER" }) Add<FXHelpHand>("HelpHand" + id).ID_TUTORIAL = id;
	}
}
