// Part of player/Scenes.cs: panel tabs, player panel, options, statistics, rate us, debug, reset, dialogues,
// the intro, the story popups and the tutorials.
using CinemaDirector;
using UnityEngine;

public static partial class Scenes
{
	static void Meta()
	{
		foreach (GenericSignal.TYPE type in new[] { GenericSignal.TYPE.PANEL_MINIONS, GenericSignal.TYPE.PANEL_PLAYER, GenericSignal.TYPE.PANEL_PERKS })
		{
			GenericSignal signal = Add<GenericSignal>("Signal_" + type);
			signal.MyType = type;
			signal.gameObject.AddComponent<MeshRenderer>();
		}
		UI_StoryPopups story = Add<UI_StoryPopups>("StoryPopups");
		story.Container = Obj("Container", story.transform);
		story.StoryByLevel = new GameObject[] { Obj("Story_Level1", story.Container.transform) };
		Text("txtStory", story.StoryByLevel[0].transform, "Once upon a time, a young master of clickers started tapping...");
		story.btn_CloseStory = Add<tk2dUIItem>("btn_CloseStory", story.Container.transform);
		Add<UI_MastersDone_Popup>("MastersDone_Popup");
		Dialogues();
		RateUs();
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
			end.Firetime = 2f * i;
			end.Actor = intro.gameObject;
			end.MethodName = "OnFinish_Step" + i;
			Text("txtIntro" + i, intro.All_Cinematic_Container.transform, "");
		}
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
		TutorialManager tutorial = Add<TutorialManager>("TutorialManager");
		tutorial.Container = Obj("Container", tutorial.transform);
		tutorial.txtDialog = Text("txtDialog", tutorial.Container.transform);
		tutorial.CollOnTap = Button("btn_TutorialContinue", tutorial.Container.transform, tutorial, "OnTapContinue").gameObject.AddComponent<BoxCollider>();
		tutorial.ArrowsSignal = Obj("ArrowsSignal", tutorial.Container.transform);
		tutorial.sfxMasterVoices = new[] { new AudioClip { name = "MasterVoice" } };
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
		T script = OnClickButton<T>(name, parent, active);
		script.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = method;
		return script;
	}

	// ---------------------------------------------------------------- bottom tabs and panels
	// Each panel shows what lies under its Container; the tabs open and close the panels.
	static void Panels()
	{
		Transform tabs = Obj("BottomTabs").transform;
		Tab(tabs, "Cards", EPanelType.CARDS, ui.Panel_Cards);
		Tab(tabs, "Minions", EPanelType.MINIONS, ui.Panel_Minions);
		Tab(tabs, "Player", EPanelType.PLAYER, ui.Panel_Player);
		Tab(tabs, "MiniGames", EPanelType.MINIGAMES, ui.Panel_MiniGames);
		Tab(tabs, "Perks", EPanelType.PERKS, ui.Panel_Perks);
	}

	static void Tab(Transform tabs, string label, EPanelType type, UIPanel panel)
	{
		if (panel.Container == null) panel.Container = Obj("Container", panel.transform);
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
		Button("btnPlayerAvatar", null, ui, "ShowPanelPlayer");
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

		p.ContainerTeam_Locked = Obj("ContainerTeam_Locked", c, false);
		Text("txtTeamLocked", p.ContainerTeam_Locked.transform, "Teams unlock with your first Prestige");
		p.ContainerTeam_NoInternet = Obj("ContainerTeam_NoInternet", c, false);
		Text("txtTeamNoInternet", p.ContainerTeam_NoInternet.transform, "No connection: team data unavailable");
		p.ContainerTeam_MustSelect = Obj("ContainerTeam_MustSelect", c, false);
		Text("txtTeamMustSelect", p.ContainerTeam_MustSelect.transform, "Choose your Team!");
		p.ContainerTeam_UnlockLocked = Obj("ContainerTeam_Info", c, false);
		p.txtTeamInfo_Position = Text("txtTeamInfo_Position", p.ContainerTeam_UnlockLocked.transform);
		p.spTeamInfo_Avatar = Add<tk2dSprite>("spTeamInfo_Avatar", p.ContainerTeam_UnlockLocked.transform);

		p.ContainerPrestige_Locked = Obj("ContainerPrestige_Locked", c, false);
		p.txtUnlockPrestige = Text("txtUnlockPrestige", p.ContainerPrestige_Locked.transform);
		p.txtUnlockPrestige_Short = Text("txtUnlockPrestige_Short", p.ContainerPrestige_Locked.transform);
		// the prestige part of the scene puts its open button in this area first
		if (p.ContainerPrestige_Unlocked == null) p.ContainerPrestige_Unlocked = Obj("ContainerPrestige_Unlocked", c, false);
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
		Button("btnOptions", null, ui, "ShowOptionsMenu");
		Text("txtOptionsTitle", t, "Options");
		o.txtGameVersion = Text("txtGameVersion", t);
		o.txtPlayfabId = Text("txtPlayfabId", t);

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

		Text("txtLabel", Button("btnShowStats", t, ui, "Show_Stats").transform, "Statistics");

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
		o.go_Debug_Btn = OnClickButton<UI_BTNDEBUGWINDOW>("btnDebugWindow", t, false).gameObject;
		Text("txtDebug", o.go_Debug_Btn.transform, "Debug");
		Button("btn_CloseOptions", t, o, "Hide");
	}

	static void Statistics()
	{
		UI_ModalStatistics s = ui.ModalStats;
		Transform t = s.transform;
		Text("txtStatsTitle", t, "Statistics");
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
		d.txtTimeSpeed = Add<tk2dTextMesh>("txtTimeSpeed", t);
		Button("btnDebugLevelUp", t, d, "PlayerLevelUp");
		Button("btnDebugPrestigePlusOne", t, d, "PrestigePlusOne");
		Button("btnDebugDoPrestige", t, d, "DoPrestige");
		Button("btnDebugMoneyX10", t, d, "Do_MoneyX10");
		Button("btnDebugCancelNotifications", t, d, "CancelAllNotifications");
		OnClickButton<btnDebugAddDiamonds>("btnDebugAddDiamonds", t);
		OnClickButton<btnDebugAddFragments>("btnDebugAddFragments", t).Qty = 100;
		OnClickButton<btnDebugChangeTimeMutiplier>("btnDebugTimeX1", t).Multiplier = 1;
		OnClickButton<btnDebugChangeTimeMutiplier>("btnDebugTimeX10", t).Multiplier = 10;
		OnClickButton<btnBuyOneMinionEach>("btnBuyOneMinionEach", t);
		btnShowHiddenDebug hidden = ScriptButton<btnShowHiddenDebug>("btnShowHiddenDebug", t, "Onclick");
		hidden.hiddenContainer = Obj("HiddenDebug", t, false);
		OnClickButton<btnOpenPrestige>("btnDebugOpenPrestige", hidden.hiddenContainer.transform);
		Button("btn_CloseDebug", t, d, "Hide");
	}

	// ---------------------------------------------------------------- companion, rate us, ticker
	static void Dialogues()
	{
		Dialogues_Player dialogues = Add<Dialogues_Player>("Dialogues_Player");
		dialogues.cont_Globe = Obj("cont_Globe", dialogues.transform, false);
		dialogues.txtDialogue = Text("txtDialogue", dialogues.cont_Globe.transform);
		Button("btn_DialogueGlobe", dialogues.cont_Globe.transform, dialogues, "OnTap_Text");
	}

	static void RateUs()
	{
		UI_ModalRateUs rate = Add<UI_ModalRateUs>("ModalRateUs");
		rate.Container = Obj("Container", rate.transform, false);
		Text("txtRateUs", rate.Container.transform, "Enjoying the game, Master? Rate us!");
		Button("btnRateNow", rate.Container.transform, rate, "OnClick_RateNow");
		Button("btnRateLater", rate.Container.transform, rate, "OnClick_Later");
		Button("btnRateNever", rate.Container.transform, rate, "OnClick_Never");
	}

	static void Kattier()
	{
		KattierManager kattier = GameObject.Find("KattierManager").GetComponent<KattierManager>();
		kattier.BarContainer = Obj("BarContainer", kattier.transform);
		kattier.txtMessage = Add<tk2dTextMesh>("txtKattierMessage", kattier.BarContainer.transform);
	}
}
