/*
 * Drives the running game through its menus and meta features: each test starts a player with
 * GameRun, taps named objects or sends the engine pause, key and quit messages, then reads shown
 * texts, singletons, saved preferences and the save file. Tests that check what is remembered
 * start a named player, keep its data folder and go through Relaunch, so anything asserted
 * afterwards must have been written before the quit. The helpers at the end cover repeated steps:
 * speeding up long timers, tapping through a tutorial, reaching the debug window, relaunching and
 * reading the server's diamond balance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Panels, player panel, options, statistics, rate us, social, debug, reset, the intro and tutorials, dialogues,
// the ticker, notifications and pause, each from the taps (or the engine's messages) that start it.
public class MetaTests
{
	[Fact]
	public void J33_EachTabOpensItsPanel_TheOpenTabClosesIt()
	{
		GameRun.StartNewPlayer();
		UI_Manager ui = UI_Manager.Instance;
		// Each tuple pairs a tab button's name with the panel type and panel it should show; the
		// one-open check inside the loop only sees the panels listed here.
		var tabs = new (string tab, EPanelType type, UIPanel panel)[]
		{
			("btnShowPanel_Cards", EPanelType.CARDS, ui.Panel_Cards),
			("btnShowPanel_Minions", EPanelType.MINIONS, ui.Panel_Minions),
			("btnShowPanel_Player", EPanelType.PLAYER, ui.Panel_Player),
			("btnShowPanel_MiniGames", EPanelType.MINIGAMES, ui.Panel_MiniGames),
			("btnShowPanel_Perks", EPanelType.PERKS, ui.Panel_Perks),
		};
		// A new player starts with all of these closed, so the first tap on each tab below opens
		// its panel rather than closing it.
		Assert.All(tabs, t => Assert.False(t.panel.Container.activeSelf));

		// The tabs are tapped one after another without closing, so each tap also checks the
		// switch away from the previously open panel.
		foreach (var t in tabs)
		{
			GameRun.Tap(t.tab);
			Assert.Equal(t.type, ui.CurrentPanelType);
			// only the chosen panel is open, and its tab stands taller
			Assert.All(tabs, o => Assert.Equal(o.panel == t.panel, o.panel.Container.activeSelf));
			Assert.Equal(150f, GameObject.Find(t.tab).GetComponent<btnShowPanel>().TabBackground.dimensions.y);
		}

		// Perks is last in the list, so it is still open here: tapping its tab again closes it and
		// leaves no panel type, and a third tap reopens it.
		GameRun.Tap("btnShowPanel_Perks");
		Assert.Equal(EPanelType.NONE, ui.CurrentPanelType);
		Assert.False(ui.Panel_Perks.Container.activeSelf);
		GameRun.Tap("btnShowPanel_Perks");
		Assert.True(ui.Panel_Perks.Container.activeSelf);
		// Only logged exceptions that mention the tab or panel classes fail the test; others are
		// ignored here.
		Assert.DoesNotContain(Engine.Exceptions, e => e.Contains("btnShowPanel") || e.Contains("UIPanel"));
	}

	[Fact]
	public void J34_PlayerPanel_ShowsLevelTapEarningsSkinTeamAndPrestige()
	{
		GameRun.StartNewPlayer();
		// Shown gives null for text that is not on screen, and the tests use this null throughout
		// to mean hidden.
		Assert.Null(GameRun.Shown("txtTapPower"));

		GameRun.Tap("btnShowPanel_Player");
		// A short run lets the opened panel fill its texts before they are read.
		Engine.Run(0.2f);
		Assert.Equal("Level 1", GameRun.Shown("Panel_Player/Container/txtPlayerLevel"));
		Assert.Equal("Max Lvl: 1", GameRun.Shown("txt_MaxPlayerLevel_Reached"));
		Assert.Equal("1.00", GameRun.Shown("txtTapPower"));
		Assert.Equal("(x1.00)", GameRun.Shown("txtTapMultiplier"));
		Assert.Equal("0.00", GameRun.Shown("txtProfitsPerSec"));
		Assert.Equal("Char_Master_Thumb", UIPanel_Player.Instance.spAvatarPlayer.CurrentSprite.name);
		// no prestige yet: teams and prestige are locked
		Assert.Equal("Teams unlock with your first Prestige", GameRun.Shown("txtTeamLocked"));
		Assert.StartsWith("(Reach Money of", GameRun.Shown("txtUnlockPrestige_Short"));

		// after a prestige the team section asks the server (no team chosen yet) and the prestige count shows
		GameRun.Tap("btnShowPanel_Player");
		PrestigeManager.Instance.PrestigesQty = 1;
		GameRun.Tap("btnPlayerAvatar");
		// The team text depends on a server reply, so it is waited for with a 5 s limit instead of
		// read after one frame.
		Assert.True(Engine.RunUntil(() => GameRun.Shown("txtTeamMustSelect") != null, 5f));
		Assert.Null(GameRun.Shown("txtTeamLocked"));
		Assert.Equal("1", GameRun.Shown("txtPrestigesQty"));
		Assert.StartsWith("Reach Money", GameRun.Shown("txtMaster_CannotPrestige"));
		// Money is still below the prestige requirement, so the open-prestige button stays
		// disabled even though one prestige is counted.
		Assert.False(UIPanel_Player.Instance.btn_OpenPrestige.Interactable);
	}

	[Fact]
	public void J35_OptionsToggles_SwitchAndAreRememberedAcrossARestart()
	{
		// The returned folder is launched again further down, so the restart reads this player's
		// save.
		string folder = GameRun.StartNamedPlayer();
		GameRun.Tap("btnOptions");
		Assert.Equal("v1.0.0 alpha", GameRun.Shown("txtGameVersion"));
		Assert.Equal(PlayFabManager.Instance.PlayFabId, GameRun.Shown("txtPlayfabId"));
		Assert.False(string.IsNullOrEmpty(PlayFabManager.Instance.PlayFabId));
		Assert.Equal("Music On", GameRun.Shown("btnMusicOnOff/txtLabel"));

		// Each toggle is tapped once, switching it from on to off.
		foreach (string toggle in new[] { "btnMusicOnOff", "btnSoundOnOff", "btnNotificationsOnOff", "btnNatsOnOff", "btnSeagullOnOff" })
			GameRun.Tap(toggle);
		Assert.Equal("Music Off", GameRun.Shown("btnMusicOnOff/txtLabel"));
		Assert.Equal("Sound Off", GameRun.Shown("btnSoundOnOff/txtLabel"));
		Assert.Equal("Notifications Off", GameRun.Shown("btnNotificationsOnOff/txtLabel"));
		Assert.Equal("Nats Off", GameRun.Shown("btnNatsOnOff/txtLabel"));
		Assert.Equal("Spacegull Off", GameRun.Shown("btnSeagullOnOff/txtLabel"));
		Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
		Assert.False(SoundManager.Instance.SoundEnabled);
		Assert.False(NotificationManager.Instance.NotificationsAreEnabled);
		Assert.False(NatsIconController.Instance.NatsEnabled);
		Assert.False(AnimatedSeagull.Instance.IsPlayerEnabled);

		// the debug button is hidden until asked for
		Assert.Null(GameObject.Find("btnDebugWindow"));
		GameRun.Tap("btn_EnableDebug");
		Assert.NotNull(GameObject.Find("btnDebugWindow"));
		GameRun.Tap("btn_CloseOptions");
		Assert.Null(GameRun.Shown("txtGameVersion"));

		// Quit and relaunch on the same folder: the checks that follow pass only if every toggle
		// was saved before the quit.
		Engine.Quit();
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		Assert.False(SoundManager.Instance.MusicEnabled);
		Assert.False(SoundManager.Instance.SoundEnabled);
		Assert.False(NotificationManager.Instance.NotificationsAreEnabled);
		Assert.False(NatsIconController.Instance.NatsEnabled);
		Assert.False(AnimatedSeagull.Instance.IsPlayerEnabled);
		GameRun.Tap("btnOptions");
		Assert.Equal("Music Off", GameRun.Shown("btnMusicOnOff/txtLabel"));
		Assert.Equal("Spacegull Off", GameRun.Shown("btnSeagullOnOff/txtLabel"));
		// One more tap turns sound back on, so the loaded state and the toggle still agree after
		// the restart.
		GameRun.Tap("btnSoundOnOff");
		Assert.True(SoundManager.Instance.SoundEnabled);
	}

	[Fact]
	public void J38_Statistics_ShowTheCurrentFigures()
	{
		GameRun.StartNewPlayer();
		// At tap power 1, three taps make 3.00, the money the stats modal must show.
		for (int i = 0; i < 3; i++) GameRun.Tap("TapArea");
		GameRun.Tap("btnOptions");
		GameRun.Tap("btnShowStats");
		Engine.Frame();
		// The parent name picks the stats modal's money text.
		Assert.Equal("3.00", GameRun.Shown("ModalStats/txtCurrentMoney"));
		Assert.Equal("3", GameRun.Shown("txtTapsDone"));
		Assert.Equal("1", GameRun.Shown("txtMaxPlayerLevel"));
		Assert.Equal("0", GameRun.Shown("txtPrestigesDone"));

		// every frame: a new tap shows at once
		GameRun.Tap("TapArea");
		Engine.Frame();
		Assert.Equal("4", GameRun.Shown("txtTapsDone"));
		Assert.Equal("4.00", GameRun.Shown("ModalStats/txtCurrentMoney"));
		Assert.Equal("4.00", GameRun.Shown("txtMoneyThisSeason"));
		GameRun.Tap("btn_CloseStats");
		Assert.Null(GameRun.Shown("txtTapsDone"));
	}

	[Fact]
	public void J40_RateUs_AskedAfterLevel8OnTheCountdown_LaterAndNever()
	{
		string folder = GameRun.StartNamedPlayer();
		// level 8 or less: the countdown does not move
		Assert.False(TotPlayerPref.HasKey("RatedTimesAsked"));
		// Level 9 is past the limit, so each launch from here counts down.
		GameLogic.Instance.Player_MaxLevelReached = 9;
		TotPlayerPref.SetInt("RatedTimesAsked", 2);
		// Worked case: the countdown saved as 2 reads 1 after one launch, and no prompt is shown
		// yet.
		Relaunch(folder);
		Assert.Equal(1, TotPlayerPref.GetInt("RatedTimesAsked"));
		Assert.Null(GameRun.Shown("txtRateUs"));

		// Starting from 1, the next launch shows the prompt.
		Relaunch(folder);
		Assert.NotNull(GameRun.Shown("txtRateUs"));
		GameRun.Tap("btnRateLater");
		Assert.Null(GameRun.Shown("txtRateUs"));
		// Later restarts the countdown at 6 instead of stopping the prompts.
		Assert.Equal(6, TotPlayerPref.GetInt("RatedTimesAsked"));

		// The countdown is set to 1 again so that the next launch prompts, this time answered with
		// Never.
		TotPlayerPref.SetInt("RatedTimesAsked", 1);
		Relaunch(folder);
		GameRun.Tap("btnRateNever");
		Assert.True(TotPlayerPref.GetBoolean("Rated"));
		Relaunch(folder);
		Assert.Null(GameRun.Shown("txtRateUs"));
		// With Rated saved, a launch shows nothing and the counter reads 0.
		Assert.Equal(0, TotPlayerPref.GetInt("RatedTimesAsked"));
	}

	[Fact]
	public void J40_RateNow_OpensTheStoreAndStopsAsking()
	{
		string folder = GameRun.StartNamedPlayer();
		// The same setup as the previous test, so the relaunch shows the prompt.
		GameLogic.Instance.Player_MaxLevelReached = 9;
		TotPlayerPref.SetInt("RatedTimesAsked", 1);
		Relaunch(folder);
		// The engine reports opened links as an [OpenURL] line on the console, so console output
		// is captured only around the tap and restored in finally, even if the tap throws.
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		try { GameRun.Tap("btnRateNow"); }
		finally { System.Console.SetOut(console); }
		// Only the opening of the logged line is matched; what follows it is not checked.
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.True(TotPlayerPref.GetBoolean("Rated"));
		Assert.Null(GameRun.Shown("txtRateUs"));
	}

	[Fact]
	public void J41_FacebookAndFriendsLoadAtStart_SocialLinksOpenFromOptions()
	{
		GameRun.StartNewPlayer();
		// Both are expected to be ready right after the start, with no friends-related exception
		// logged.
		Assert.True(FBManager.Instance.Inited);
		Assert.NotNull(FriendsManager.Instance.Friends);
		Assert.DoesNotContain(Engine.Exceptions, e => e.Contains("Friends"));

		GameRun.Tap("btnOptions");
		GameRun.Tap("btnSocialInOptions");
		Assert.Equal("Like us on Facebook", GameRun.Shown("ModalSocial/txtFacebook"));
		GameRun.Tap("btn_CloseSocial");
		Assert.Null(GameRun.Shown("ModalSocial/txtFacebook"));
	}

	[Fact]
	public void J42_DebugMenu_EachButtonDoesItsJob()
	{
		GameRun.StartNamedPlayer();
		GameRun.Tap("btnOptions");
		Assert.Null(GameObject.Find("btnDebugWindow"));
		GameRun.Tap("btn_EnableDebug");
		GameRun.Tap("btnDebugWindow");
		Engine.Frame();
		Assert.Equal("TimeSpeed x1", GameRun.Shown("txtTimeSpeed"));

		GameRun.Tap("btnDebugLevelUp");
		Assert.Equal(2, GameLogic.Instance.PlayerLvl);
		GameRun.Tap("btnDebugPrestigePlusOne");
		Assert.Equal(1, PrestigeManager.Instance.PrestigesQty);
		// Money is made nonzero first so that the x10 button is measurable: it adds ten times the
		// current money, e.g. 10 becomes 110, which is 11 times the old value.
		GameLogic.Instance.AddMoney(10);
		double money = GameLogic.Instance.CurrentMoney;
		GameRun.Tap("btnDebugMoneyX10");
		Assert.Equal(money * 11, GameLogic.Instance.CurrentMoney);
		GameRun.Tap("btnDebugAddDiamonds");
		Assert.Equal(500, GameLogic.Instance.QtyDiamonds);
		// The diamonds must reach the server too; ServerDiamonds returns -1 if no reply comes.
		Assert.Equal(500, ServerDiamonds());

		GameRun.Tap("btnDebugTimeX10");
		Engine.Frame();
		Assert.Equal(10, GameLogic.Instance.TimeMultiplier);
		// The time multiplier is saved as well as applied.
		Assert.Equal(10, TotSaver.LoadDouble("TimeMultiplier"));
		Assert.Equal("TimeSpeed x10", GameRun.Shown("txtTimeSpeed"));

		GameRun.Tap("btnBuyOneMinionEach");
		Assert.All(GameLogic.Instance.AllClickers, c => Assert.True(c.AllMinions[0].Unlocked));

		// The open-prestige debug button stays hidden until btnShowHiddenDebug is tapped.
		Assert.Null(GameObject.Find("btnDebugOpenPrestige"));
		GameRun.Tap("btnShowHiddenDebug");
		GameRun.Tap("btnDebugOpenPrestige");
		Assert.True(UI_Manager.Instance.ModalPrestige.Container.activeSelf);
	}

	[Fact]
	public void J43_ResetGame_WipesTheSaveAndStartsANewPlayer()
	{
		string folder = GameRun.StartNamedPlayer("Resetter");
		for (int i = 0; i < 5; i++) GameRun.Tap("TapArea");
		// Forcing a save puts the 5 coins from the taps into the save file before the reset.
		GameLogic.Instance.QuickSaveGame(true);
		Assert.Equal(5, TotSaver.LoadDouble("MyMoney"));

		GameRun.Tap("btnOptions");
		GameRun.Tap("btnResetGame");
		// The reset first takes the game down (GameLogic gone or no longer initialized) and
		// removes the GameInitialized key; then a fresh game comes up, allowed 60 s.
		Assert.True(Engine.RunUntil(() => GameLogic.Instance == null || !GameLogic.Instance.INITED, 5f));
		Assert.False(TotPlayerPref.HasKey("GameInitialized"));
		Assert.True(Engine.RunUntil(() => GameLogic.Instance != null && GameLogic.Instance.INITED, 60f));
		Engine.Run(1f);
		Assert.Equal(0, GameLogic.Instance.CurrentMoney);
		Assert.Equal("0.00", GameRun.Shown("txt_CurrentMoney"));
		// a new player: the story and then the name again
		Assert.NotNull(GameRun.Shown("Story_Level1/txtStory"));
		GameRun.ReadStoryAndTutorial();
		// The story and tutorial are read without entering a name, so no UserName key exists after
		// the reset.
		Assert.False(TotPlayerPref.HasKey("UserName"));
	}

	[Fact]
	public void J48_IntroStoryAndTutorials_AdvanceOnTaps_AndAreRememberedAsSeen()
	{
		string folder = GameRun.StartNewPlayer();
		CutManager_Initial intro = CutManager_Initial.Instance;
		Assert.NotNull(intro);
		// the timeline stops after each part until the player taps
		for (int step = 1; step <= 3; step++)
		{
			// The next-step collider is enabled only while the intro waits, and a tap disables it
			// again; three parts are expected.
			Assert.True(Engine.RunUntil(() => intro.collNextStep.enabled, 5f), "intro part " + step + " waits for a tap");
			GameRun.Tap("btn_IntroNext");
			Assert.False(intro.collNextStep.enabled);
		}
		Assert.True(Engine.RunUntil(() => CutManager_Initial.Instance == null, 5f), "the intro ends");
		Assert.True(Engine.RunUntil(() => GameRun.Shown("txtDialog") != null, 2f));
		Assert.StartsWith("Welcome Grasshopper.", GameRun.Shown("txtDialog"));

		GameRun.ReadStoryAndTutorial();
		Engine.Type("InputName", "Hopper");
		GameRun.Tap("btn_NameOk");
		// Reading with a default of true shows that a false value was actually saved.
		Assert.False(TotPlayerPref.GetBoolean("cinema_init", true));
		// the hello tutorial, then its hand points at the tap area until the first tap
		TapThroughTutorial();
		Assert.True(GameObject.Find("HelpHand1").GetComponent<FXHelpHand>().Container.activeSelf);
		Assert.False(GameObject.Find("HelpHand2").GetComponent<FXHelpHand>().Container.activeSelf);
		GameRun.Tap("TapArea");
		Assert.False(GameObject.Find("HelpHand1").GetComponent<FXHelpHand>().Container.activeSelf);

		// the prestige tutorial shows the first time the prestige window opens
		OpenDebugWindow();
		GameRun.Tap("btnShowHiddenDebug");
		GameRun.Tap("btnDebugOpenPrestige");
		Assert.True(Engine.RunUntil(() => GameRun.Shown("txtDialog") != null, 2f));
		Assert.StartsWith("You are ready for the next step", GameRun.Shown("txtDialog"));
		TapThroughTutorial();
		// The seen flag is saved, so the relaunch below opens the prestige window without the
		// tutorial.
		Assert.True(TotSaver.LoadBoolean("PopUpOnePrestigeShown"));

		Relaunch(folder);
		Assert.Null(CutManager_Initial.Instance);
		Assert.Null(GameRun.Shown("txtStory"));
		Assert.Null(GameRun.Shown("txtDialog"));
		OpenDebugWindow();
		GameRun.Tap("btnShowHiddenDebug");
		GameRun.Tap("btnDebugOpenPrestige");
		Engine.Run(1f);
		Assert.Null(GameRun.Shown("txtDialog"));
	}

	[Fact]
	public void J49_CompanionLinesAndTicker_ShowOnTimersAndEvents_ATapDismissesALine()
	{
		GameRun.StartNewPlayer();
		Dialogues_Player companion = Dialogues_Player.Instance;
		// no chatter below level 3: the first random line is due 10 to 19 s after the start
		Assert.True(RunFast(() => !companion.IsInvoking("Show_Random_Text"), 20f));
		Assert.False(companion.IsShowingText());

		// an event: the level up discovers a clicker, and the companion tells of it
		OpenDebugWindow();
		// Going up to level 2 is the event that makes the companion speak.
		GameRun.Tap("btnDebugLevelUp");
		Assert.True(Engine.RunUntil(() => companion.IsShowingText(), 2f));
		string line = GameRun.Shown("txtDialogue");
		Engine.Run(3f);
		GameRun.Tap("btn_DialogueGlobe");
		Assert.True(companion.IsShowingText());
		string next = GameRun.Shown("txtDialogue");
		// The clicker's name may be in either step, so both texts are searched.
		Assert.Contains("Kitty Clicker", line + next);
		// the tapped step's reading time (4 s and 0.1 s a letter) goes with it: the next step keeps its own
		Engine.Run(4 + 0.1f * line.Length - 3 + 0.2f);
		Assert.Equal(next, GameRun.Shown("txtDialogue"));
		GameRun.Tap("btn_DialogueGlobe");
		// Tapping the last step closes the globe.
		Assert.False(companion.IsShowingText());

		// from level 3 random lines come 30 to 79 s after the last one is gone, and leave by themselves
		GameRun.Tap("btnDebugLevelUp");
		Assert.False(companion.IsShowingText());
		Assert.True(RunFast(() => companion.IsShowingText(), 100f), "a random line shows");
		Assert.True(RunFast(() => !companion.IsShowingText(), 30f), "it goes after its reading time");

		// the ticker slides a message in every 30 to 79 s and out 6 s later; K shows the test one
		KattierManager ticker = KattierManager.Instance;
		// The bar's hidden local height is 0.5 above its resting InitPos.y.
		float hidden = ticker.InitPos.y + 0.5f;
		// A pending HideBar call means a message is showing; the 80 s limit covers the longest 79
		// s gap.
		Assert.True(RunFast(() => ticker.IsInvoking("HideBar"), 80f), "a message slides in");
		Assert.NotEmpty(ticker.txtMessage.text);
		Assert.True(RunFast(() => !ticker.IsInvoking("HideBar"), 7f));
		Assert.True(RunFast(() => System.Math.Abs(ticker.BarContainer.transform.localPosition.y - hidden) < 1e-5f, 5f), "and out");
		// K is held for one frame, long enough for the key to be read.
		Engine.PressKey(KeyCode.K);
		Engine.Frame();
		Engine.ReleaseKey(KeyCode.K);
		Assert.Equal("Test Kitter desde teclado", ticker.txtMessage.text);
		Engine.Run(2f);
		// After 2 s the bar rests at InitPos.y (to three decimals), and 6 s later it is back at
		// the hidden height.
		Assert.Equal(ticker.InitPos.y, ticker.BarContainer.transform.localPosition.y, 3);
		Engine.Run(6f);
		Assert.Equal(hidden, ticker.BarContainer.transform.localPosition.y, 3);
	}

	[Fact]
	public void J50_Notifications_PauseWithAnExpiredBoost_Circus_AndTheToggle()
	{
		GameRun.StartNamedPlayer();
		RewardsManager rewards = GameLogic.Instance.ManagerRewards;
		GameLogic.Instance.Player_MaxLevelReached = 4;
		Engine.Pause(true);
		LocalNotifications.Notification forgot = LocalNotifications.Scheduled.Single(n => n.Id == ConfigFile.Notif_Nats_FORGOT_ID);
		// With no boost running, pausing schedules the reminder every 86400 s, which is 24 × 3600.
		Assert.Equal(86400, forgot.RepeatSeconds);
		Assert.Equal(ConfigFile.NotifBoostEnded_BodyProfits, forgot.Body);
		Engine.Pause(false);

		// a boost still running: the reminder is called off
		rewards.NatsBuff_Profit_RemainingTime = 600;
		Engine.Pause(true);
		Assert.DoesNotContain(LocalNotifications.Scheduled, n => n.Id == ConfigFile.Notif_Nats_FORGOT_ID);
		Engine.Pause(false);

		rewards.Apply_Circus_Multiplier(2);
		// The circus notice fires 21600 s, that is 6 × 3600, after the multiplier is applied.
		Assert.Equal(21600, LocalNotifications.Scheduled.Single(n => n.Id == ConfigFile.Notif_CircusReady).DelaySeconds);

		// notifications off: nothing new is scheduled
		GameRun.Tap("btnOptions");
		GameRun.Tap("btnNotificationsOnOff");
		// The list is cleared after the toggle and the boost set to 0, so the pause would schedule
		// the reminder if notifications were still on.
		LocalNotifications.Scheduled.Clear();
		rewards.NatsBuff_Profit_RemainingTime = 0;
		Engine.Pause(true);
		Engine.Pause(false);
		rewards.Apply_Circus_Multiplier(2);
		Assert.Empty(LocalNotifications.Scheduled);
	}

	[Fact]
	public void J51_PauseSavesAndStopsTheEconomy_ALongAbsenceReloadsAndCreditsTheTime()
	{
		string folder = GameRun.StartNamedPlayer();
		for (int i = 0; i < 5; i++) GameRun.Tap("TapArea");
		GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime = 1000;
		Engine.Pause(true);
		Engine.Frame();
		// Pausing stops the economy and writes the save; the money is stored as the string "5".
		Assert.True(GameLogic.Instance.STOP_UPDATING);
		Assert.Contains("\"MyMoney\":\"5\"", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "totsaver.json")));
		GameRun.Tap("TapArea");
		// A tap while paused earns nothing.
		Assert.Equal(5, GameLogic.Instance.CurrentMoney);

		// back soon: the same game goes on
		GameLogic before = GameLogic.Instance;
		Engine.Pause(false);
		Engine.Frame();
		// A short pause resumes the same GameLogic instance, and the next tap makes 6.
		Assert.Same(before, GameLogic.Instance);
		GameRun.Tap("TapArea");
		Assert.Equal(6, GameLogic.Instance.CurrentMoney);

		// back after 300 s (the device clock is real, so the pause is moved back): the game starts again from its save
		Engine.Pause(true);
		double boostLeft = GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime;
		// Both the in-game pause time and the saved LastSavedTime are moved back 300 s to fake an
		// absence.
		GameLogic.Instance.TimeSincePaused -= 300;
		TotSaver.SaveDouble("LastSavedTime", TotSaver.LoadDouble("LastSavedTime") - 300);
		Engine.Pause(false);
		Assert.True(Engine.RunUntil(() => GameLogic.Instance != null && GameLogic.Instance != before && GameLogic.Instance.INITED, 60f), "the game reloads");
		Engine.Run(1f);
		Assert.Equal(6, GameLogic.Instance.CurrentMoney);
		// The boost loses the absence: e.g. 998 s left before the pause must read between 693 and
		// 703.
		Assert.InRange(GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime, boostLeft - 305, boostLeft - 295);
		// Tester is the name StartNamedPlayer gives when none is passed, and it survives the
		// reload.
		Assert.Equal("Tester", GameLogic.Instance.PlayerUserName);
	}

	[Fact]
	public void J12_InfoBars_EveryKindOfBuffAtOnce_EachHasItsBar()
	{
		GameRun.StartNamedPlayer();
		RewardsManager rewards = GameLogic.Instance.ManagerRewards;
		rewards.AddBoost_Profits();
		rewards.ApplyPerk(EPerkType.PROFITS24HS_X2, 3600);
		rewards.ActivateDoubleBoost_DailyRewards();
		rewards.AdSeagull_BoostProfitTime = 300;
		rewards.AdSeagull_BoostProfitMultiplier = 2;
		rewards.AdSeagull_TapPowerTime = 300;
		rewards.AdSeagull_TapPowerMultiplier = 3;
		rewards.ApplyPerk(EPerkType.HOLD_TAP_POWER, 3600);
		rewards.Apply_Circus_Multiplier(1.5);
		Engine.Run(0.5f);

		string[] bars = Engine.Look("CanvasManager").Where(l => l.Contains("/txtInfo: ")).ToArray();
		// The seven buffs above must give seven info bars in CanvasManager.
		Assert.Equal(7, bars.Length);
		// After 0.5 s a 3600 s perk shows 00:59:59, and the 21600 s circus multiplier shows
		// 05:59:59.
		Assert.Contains(bars, b => b.Contains("txtInfo: Perk HoldAutoTaps 00:59:59"));
		Assert.Contains(bars, b => b.Contains("txtInfo: Festival Multiplier  1.50 Finish in: 05:59:59"));
		Assert.DoesNotContain(Engine.Exceptions, e => e.Contains("CanvasManager"));
	}

	// Long waits run in frames of a sixth of a second of game time.
	static bool RunFast(System.Func<bool> condition, float seconds)
	{
		// Time runs five times faster, so 100 s of game time need a limit of only 20 s; finally
		// restores normal speed even if the condition throws.
		Time.timeScale = 5f;
		try { return Engine.RunUntil(condition, seconds / 5f); }
		finally { Time.timeScale = 1f; }
	}

	static void TapThroughTutorial()
	{
		// At most 60 taps at 0.5 s each, about 30 s, and the loop stops as soon as the tutorial
		// closes.
		for (int i = 0; i < 60 && TutorialManager.Instance.Container.activeSelf; i++)
		{
			Engine.Tap("btn_TutorialContinue");
			Engine.Run(0.5f);
		}
		Assert.False(TutorialManager.Instance.Container.activeSelf);
	}

	static void OpenDebugWindow()
	{
		GameRun.Tap("btnOptions");
		// The debug button has to be enabled in options before the debug window can be opened.
		GameRun.Tap("btn_EnableDebug");
		GameRun.Tap("btnDebugWindow");
	}

	static void Relaunch(string folder)
	{
		Engine.Quit();
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
	}

	static int ServerDiamonds()
	{
		// gd starts at -1 so the wait can tell whether the success callback ran; the error
		// callback does nothing, so a failed or late reply returns -1.
		int gd = -1;
		PlayFab.PlayFabClientAPI.GetUserInventory(new PlayFab.ClientModels.GetUserInventoryRequest(), r => gd = r.VirtualCurrency["GD"], e => { });
		Engine.RunUntil(() => gd >= 0, 2f);
		return gd;
	}
}
