/*
 * Drives the running game through taps and direct manager calls, then checks three things: the UI
 * text, the saved prefs, and the local PlayFab server's state file, which is read back as JSON to
 * confirm that a client action reached the server. Some tests point
 * PlayFabSettings.LocalSettingsFile at their own settings file, built by WriteSettings from the
 * default one. They put the default back in a finally block, so later tests read the default
 * settings again. Helpers capture console output to read what platform screens print, read the
 * Google Play unlock file, and format currency with the game's own Currency type.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

// Prestige, achievements, Google Play, teams and tournaments, support codes, news, versions, the admin popup,
// saving, the server sync and the analytics events, each driven from the taps of the running game.
public class ProgressionTests
{
	// The logged-in player's record in the PlayFab stand-in's state file (the only player of the data folder).
	static JsonElement ServerPlayer()
	{
		// The state file is read from whichever data folder the latest launch used, so callers run
		// the engine first to let pending requests be answered and written.
		string path = Path.Combine(Engine.DataFolder, PlayFabLocalServer.StateFileName);
		using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
		// Single throws unless the file holds exactly one player, so a second account would fail
		// the test rather than be read by mistake. Clone is needed because the element would
		// otherwise point into the JsonDocument disposed when this method returns.
		return doc.RootElement.GetProperty("Players").EnumerateObject().Single().Value.Clone();
	}

	/// <summary>
	/// Reads the GD entry of the player's virtual currency, which the tests compare with the game's
	/// QtyDiamonds; a missing key throws.
	/// </summary>
	static int ServerDiamonds() { return ServerPlayer().GetProperty("VirtualCurrency").GetProperty("GD").GetInt32(); }

	// A cloud script call of the test's own, answered before it returns.
	static void CloudScript(string function, object parameters)
	{
		// done is set by either callback, so a failed call also ends the wait; the assert fails
		// only if neither callback runs within the limit of 2 given to RunUntil.
		bool done = false;
		PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest() { FunctionName = function, FunctionParameter = parameters }, r => done = true, e => done = true);
		Assert.True(Engine.RunUntil(() => done, 2f));
	}

	[Fact]
	public void Prestige_ShowsTheNewMultiplierAndCards_AdRaisesIt_ConfirmResetsAndRestarts()
	{
		GameRun.StartNamedPlayer();
		// A second prestige, 40 hours after the first, with a team chosen: it earns cards and team points.
		PrestigeManager prestige = PrestigeManager.Instance;
		// PrestigesQty of 1 makes the confirm below the second prestige.
		prestige.PrestigesQty = 1;
		prestige.MoneyOn_LastPrestige = 1e14;
		// new TimeSpan(DateTime.Now.Ticks).TotalSeconds is the current time in seconds counted
		// from DateTime's zero tick; subtracting 40 * 3600 = 144000 seconds sets the last prestige
		// that far back.
		prestige.LastTimePrestiged = new TimeSpan(DateTime.Now.Ticks).TotalSeconds - 40 * 3600;
		// The team is chosen directly on the server, so the client only learns it when
		// AskTeamsAndTournamentsData fetches it; the half second of engine time lets that answer
		// arrive before LastSelectedTeam is checked.
		CloudScript("SelectTeam", new { IDSelected = "2" });
		TeamsManager.Instance.AskTeamsAndTournamentsData();
		Engine.Run(0.5f);
		Assert.Equal(2, TeamsManager.Instance.LastSelectedTeam);

		UI_Manager.Instance.ShowPanelPlayer();
		Engine.Run(0.2f);
		// below the required 1.5e15 the button is off
		Assert.False(Engine.Tap("btn_OpenPrestige"));

		// 2e23 is far above the 1.5e15 the button needs, so the panel refresh after the run turns
		// the button on.
		GameLogic.Instance.AddMoney(2e23);
		GameLogic.Instance.QtyUnlockedMinions = 3;
		Engine.Run(0.2f);
		GameRun.Tap("btn_OpenPrestige");
		Engine.Run(0.2f);
		// The expected label is built from the game's own calculation and its Currency formatting,
		// not a literal, so it follows any change in the formula; false means without the ad
		// bonus.
		double plain = prestige.CalculateNewPrestigeMultiplier(false);
		Assert.True(plain > 1);
		Assert.Equal("1.00 -> " + Print(plain), GameRun.Shown("txtNextMultiplier"));
		// With 40 hours since the last prestige, one common and one gold card are offered; the end
		// of the test shows both counts fall to zero right after a reset.
		Assert.Equal("x1", GameRun.Shown("txtQtyPowerCard_Common"));
		Assert.Equal("x1", GameRun.Shown("txtQtyPowerCard_Gold"));
		// Read before the confirm and compared afterwards with PointsNow on the server, so the
		// points sent are the ones computed here.
		double points = prestige.CalculatePrestige_PointsForTeam();
		Assert.True(points > 0);

		// The ad tap switches the offer to the boosted multiplier (argument true) and hides its
		// own button, so the bonus can only be taken once per panel.
		GameRun.Tap("btn_DuplicateMultiplier");
		Engine.Run(0.5f);
		double boosted = prestige.CalculateNewPrestigeMultiplier(true);
		Assert.True(boosted > plain);
		Assert.Equal("1.00 -> " + Print(boosted), GameRun.Shown("txtNextMultiplier"));
		Assert.Null(GameRun.Shown("btn_DuplicateMultiplier"));

		int cards = PowerCardsManager.Instance.PowerCardsAdquired;
		// Kept so that the wait below can tell when the reloaded scene has created a new
		// GameLogic.
		GameLogic oldLogic = GameLogic.Instance;
		GameRun.Tap("btn_ConfirmPrestige");
		Engine.Run(0.5f);
		// The two offered cards are added at the confirm, before the restart, and the same count
		// still holds after the reload.
		Assert.Equal(cards + 2, PowerCardsManager.Instance.PowerCardsAdquired);
		Assert.Equal(0, GameLogic.Instance.CurrentMoney);
		Assert.Equal(1, GameLogic.Instance.PlayerLvl);
		Assert.Equal(points, ServerPlayer().GetProperty("Team").GetProperty("PointsNow").GetDouble());

		// the prestige effect, then IntermediateSwitch and the loader again, with no login
		Assert.True(Engine.RunUntil(() => GameLogic.Instance != oldLogic && GameLogic.Instance != null && GameLogic.Instance.INITED, 30f));
		Engine.Run(1f);
		// The new run keeps the boosted multiplier, not the plain one, so taking the ad carries
		// through the reset.
		Assert.Equal(boosted, PrestigeManager.Instance.Multiplier_Profit);
		Assert.Equal(2, PrestigeManager.Instance.PrestigesQty);
		Assert.Equal(cards + 2, PowerCardsManager.Instance.PowerCardsAdquired);
		// The COMES_FROM_PRESTIGE key is not left behind once the new run has started.
		Assert.False(TotSaver.HasKey("COMES_FROM_PRESTIGE"));
		// no offline earnings were calculated (they end with the ReLoggedEvent)
		Assert.Equal(0, ServerPlayer().GetProperty("ReLoggedTimes").GetInt32());
		Assert.Equal(0, GameLogic.Instance.CurrentMoney);

		// the cards count the hours since this reset: one right after it earns none
		GameLogic.Instance.AddMoney(1e60);
		// Reopening the panel recomputes the card labels with the new last-prestige time; the huge
		// money only ensures the button is on.
		UI_Manager.Instance.ShowPanelPlayer();
		Engine.Run(0.2f);
		GameRun.Tap("btn_OpenPrestige");
		Engine.Run(0.2f);
		Assert.Equal("x0", GameRun.Shown("txtQtyPowerCard_Common"));
		Assert.Equal("x0", GameRun.Shown("txtQtyPowerCard_Gold"));
	}

	[Fact]
	public void Achievements_CollectGivesItsDiamondsOnTheServerAndHere_ThenTheNextTier()
	{
		GameRun.StartNamedPlayer();
		// 4e7 passes the first money tier of 33M, so the tier is complete. The label shows
		// progress capped at the target, 33.00M / 33.00M, not 40.00M.
		GameLogic.Instance.AddMoney(4e7);
		Engine.Run(0.5f);
		GameRun.Tap("btn_Achievements");
		Engine.Run(0.2f);
		Assert.Equal("Reach Money of 33.00M", GameRun.Shown("txtTitle"));
		Assert.Equal("33.00M / 33.00M", GameRun.Shown("txtQty"));
		Assert.Equal("10", GameRun.Shown("txtCollectAmount"));

		// Collecting sends the 10 diamonds to the server and adds them here. The run of 1.5 covers
		// the round trip, after which the card moves to the next tier (4.50aa, 20 diamonds) and
		// AchLevel_1 is saved as 1.
		GameRun.Tap("btnCollect");
		Engine.Run(1.5f);
		Assert.Equal(10, ServerDiamonds());
		Assert.Equal(10, GameLogic.Instance.QtyDiamonds);
		Assert.Equal("10", GameRun.Shown("txtTotalDiamonds"));
		Assert.Equal("Reach Money of 4.50aa", GameRun.Shown("txtTitle"));
		Assert.Equal("20", GameRun.Shown("txtCollectAmount"));
		Assert.Equal(1, TotSaver.LoadInt("AchLevel_1"));

		// nothing more to collect: the button takes no tap and nothing is given
		Assert.False(Engine.Tap("btnCollect"));
		// Time passing after the refused tap changes neither count, so nothing is given on either
		// side.
		Engine.Run(1.5f);
		Assert.Equal(10, GameLogic.Instance.QtyDiamonds);
		Assert.Equal(10, ServerDiamonds());
	}

	[Fact]
	public void GooglePlay_ConnectsFromOptions_ShowsItsScreens_UnlocksAtTheThresholds()
	{
		GameRun.StartNamedPlayer();
		// A named player starts signed in to Google Play.
		Assert.True(GPlayManager.Instance.IsConnected);
		UI_Manager.Instance.ShowOptionsMenu();
		Engine.Run(0.1f);
		Assert.Equal("GooglePlay | Connected", GameRun.Shown("btnGPlayConnect/txtLabel"));
		// The button toggles. A tap while connected disconnects and stores 0 under GPlayConnected
		// in PlayerPrefs, and the later tap reconnects and stores 1.
		GameRun.Tap("btnGPlayConnect");
		Assert.Equal("GooglePlay | Disconnected", GameRun.Shown("btnGPlayConnect/txtLabel"));
		Assert.False(GPlayManager.Instance.IsConnected);
		Assert.Equal(0, PlayerPrefs.GetInt("GPlayConnected"));

		// signed out, nothing unlocks (the check runs every 5 s; here it is called at once)
		GameLogic.Instance.AddMoney(2e6);
		// Unity's SendMessage calls the method by name on the GameObject's components, so the
		// check runs at once instead of on its timer.
		AchievementsManager.Instance.SendMessage("Check_GooglePlayAchievements");
		// 2e6 money would qualify for the first-million achievement, yet the unlock file stays
		// empty while disconnected.
		Assert.Empty(GooglePlayUnlocked());
		// the achievements button signs in first
		string shown = Printed(() => GameRun.Tap("btnGplayAchievements"));
		Assert.True(GPlayManager.Instance.IsConnected);
		Assert.Contains("achievement_first_million (locked)", shown);
		// the start sent the max level to its leaderboard
		Assert.Contains("MaxLevel: 1", Printed(() => GameRun.Tap("btnGplayShowLeaderboard")));
		GameRun.Tap("btnGPlayConnect");
		Assert.Equal("GooglePlay | Connected", GameRun.Shown("btnGPlayConnect/txtLabel"));
		Assert.True(GPlayManager.Instance.IsConnected);
		Assert.Equal(1, PlayerPrefs.GetInt("GPlayConnected"));

		GameLogic logic = GameLogic.Instance;
		// Each value is raised twice: this first set unlocks exactly four ids, compared by their
		// last two characters. The second set, applied after more money, prestiges, levels, team
		// points, clicker levels and minions, brings the total to ten.
		PrestigeManager.Instance.PrestigesQty = 3;
		logic.Player_MaxLevelReached = 24;
		TeamsManager.Instance.SendPointsToTeam(15);
		logic.TotalLvlOfClickers_LifeTime = 1000;
		logic.QtyUnlockedMinionsLifeTime = 49;
		AchievementsManager.Instance.SendMessage("Check_GooglePlayAchievements");
		Assert.Equal(new[] { "01", "03", "06", "08" }, GooglePlayUnlocked());

		logic.AddMoney(2e9);
		PrestigeManager.Instance.PrestigesQty = 15;
		logic.Player_MaxLevelReached = 25;
		TeamsManager.Instance.SendPointsToTeam(85);
		logic.TotalLvlOfClickers_LifeTime = 5000;
		logic.QtyUnlockedMinionsLifeTime = 50;
		// Five seconds of engine time cover one period of the check, so this time the timer, not a
		// direct call, does the unlocking.
		Engine.Run(5f);
		Assert.Equal(10, GooglePlayUnlocked().Length);
	}

	[Fact]
	public void Teams_LoadAfterThePrestige_FirstPickIsFree_SwitchCosts250WhenTheServerConfirms()
	{
		GameRun.StartNamedPlayer();
		// before the first prestige the teams are locked: no teams button, no tournament countdown
		UI_Manager.Instance.ShowPanelPlayer();
		Engine.Run(0.1f);
		Assert.Equal("Teams unlock with your first Prestige", GameRun.Shown("txtTeamLocked"));
		Assert.False(Engine.Tap("btn_OpenTeams"));
		Assert.False(Engine.Tap("btn_TournamentCountdown"));
		// Raising PrestigesQty and redrawing the panel is what replaces the lock text with the
		// team choice.
		PrestigeManager.Instance.PrestigesQty = 1;
		UI_Manager.Instance.ShowPanelPlayer();
		Engine.Run(0.2f);
		Assert.Equal("Choose your Team!", GameRun.Shown("txtTeamMustSelect"));
		GameRun.Tap("btn_OpenTeams");
		Engine.Run(0.2f);
		Assert.Equal("Pigs ManBigMan", GameRun.Shown("txtTeamTitle"));
		// The tab changes only the shown team; the confirm then sends that team's id, which the
		// server stores as the string "2".
		GameRun.Tap("Tab_2");
		Assert.Equal("BigFishes", GameRun.Shown("txtTeamTitle"));
		GameRun.Tap("btn_SelectTeamFirstTime");
		GameRun.Tap("btn_ConfirmFirstTimeTeam");
		Engine.Run(0.5f);
		Assert.Equal("2", ServerPlayer().GetProperty("Team").GetProperty("SelectedTeam").GetString());
		Assert.Equal("This is your team", GameRun.Shown("txtThisIsSelected"));
		// The first pick costs nothing: the diamond count is still 0.
		Assert.Equal(0, GameLogic.Instance.QtyDiamonds);

		// switching: the button is off without 250 diamonds
		GameRun.Tap("Tab_3");
		Engine.Run(0.1f);
		Assert.False(Engine.Tap("btn_BuyWithDiamonds"));
		// AddDiamonds reaches the server too, as the 300 read there after the run shows.
		GameLogic.Instance.AddDiamonds(300);
		Engine.Run(0.2f);
		Assert.Equal(300, ServerDiamonds());
		Assert.True(Engine.Tap("btn_BuyWithDiamonds"));
		// The tap is accepted, but nothing is taken yet. Only after the server confirms the switch
		// do both sides read 300 - 250 = 50.
		Assert.Equal(300, GameLogic.Instance.QtyDiamonds);
		Engine.Run(0.5f);
		Assert.Equal("3", ServerPlayer().GetProperty("Team").GetProperty("SelectedTeam").GetString());
		Assert.Equal(50, GameLogic.Instance.QtyDiamonds);
		Assert.Equal(50, ServerDiamonds());
		Assert.Equal(3, TeamsManager.Instance.LastSelectedTeam);
		Assert.Equal("This is your team", GameRun.Shown("txtThisIsSelected"));
	}

	[Fact]
	public void Tournaments_BountyOfTheFinishedOne_StandingsCountdownLeaderboard_Share()
	{
		// Path.Combine with a single argument returns it unchanged, so the settings path is the
		// string from NewDataFolder with -settings.json appended.
		string settings = Path.Combine(GameRun.NewDataFolder() + "-settings.json");
		WriteSettings(settings, s => s["TournamentDurationSeconds"] = 2);
		PlayFabSettings.LocalSettingsFile = settings;
		try
		{
			GameRun.StartNamedPlayer();
			PrestigeManager.Instance.PrestigesQty = 1;
			// a team and points in a tournament of 2 s; the next one lasts 3 days
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			CloudScript("SelectTeam", new { IDSelected = "1" });
			TeamsManager.Instance.SendPointsToTeam(40);
			Engine.Run(0.2f);
			// Rewritten before the first tournament ends, so the one that follows lasts 259200 s,
			// three days. The countdown, read a moment after it began, shows 2days 23h 59m.
			WriteSettings(settings, s => s["TournamentDurationSeconds"] = 259200);
			System.Threading.Thread.Sleep(Math.Max(0, 2100 - (int)clock.ElapsedMilliseconds));

			// the countdown shows in the player panel's team area
			UI_Manager.Instance.ShowPanelPlayer();
			Engine.Run(0.3f);
			GameRun.Tap("btn_TournamentCountdown");
			Engine.Run(0.3f);
			Assert.StartsWith("Finishes in 2days 23h 59m", GameRun.Shown("txt_tournament_finishes_in"));
			Assert.Equal("ID 2", GameRun.Shown("txt_tournament_number"));
			// One gold medal: team 1 was the only team with points, 40, in the finished
			// tournament.
			Assert.Equal("1", GameRun.Shown("txt_medals_gold"));
			GameRun.Tap("btn_ViewResults");
			Engine.Run(0.2f);
			Assert.Equal("40 Points", GameRun.Shown("BountyStand1/txt_Points"));
			GameRun.Tap("btn_BountyContinue");
			Engine.Run(1.5f);
			// first place of an even tournament: 50 x 3
			Assert.Equal("150", GameRun.Shown("txt_QtyDiamonds_Reward"));
			Assert.Equal(150, GameLogic.Instance.QtyDiamonds);
			Assert.Equal(150, ServerDiamonds());
			GameRun.Tap("btn_BountyOk");
			Engine.Run(0.3f);
			// After OK the bounty notice is gone. The new tournament has no points yet, hence No
			// Ranking.
			Assert.Null(GameRun.Shown("txtBountyWaits"));
			Assert.Equal("No Ranking", GameRun.Shown("txt_YourPositionInWorld"));
			// the previous tournament's tab shows its standings, then the current tab comes back
			GameRun.Tap("btn_TabPreviousTournament");
			// The tab switch needs no engine time; it shows the finished tournament, ID 1, with
			// its 40 points.
			Assert.Equal("This Tournament already finished", GameRun.Shown("txt_tournament_finishes_in"));
			Assert.Equal("ID 1", GameRun.Shown("txt_tournament_number"));
			Assert.Equal("40", GameRun.Shown("Place1/txt_TeamPoints"));
			GameRun.Tap("btn_TabCurrentTournament");
			Assert.StartsWith("Finishes in 2days", GameRun.Shown("txt_tournament_finishes_in"));
			// all at zero: each team has its own row, in the teams' order
			Assert.Equal(new[] { "TeamBadget_Pig", "TeamBadget_Knight", "TeamBadget_FatFish", "TeamBadget_Unicorn", "TeamBadget_Monster" }, TeamRows());

			// The 25 points go to team 1, whose badge (Knight) then moves ahead of Pig, which led
			// only through the teams' order while every team was at zero.
			TeamsManager.Instance.SendPointsToTeam(25);
			GameRun.Tap("btn_CloseTournaments");
			// Reopening starts a fresh board load, and the share tap comes before any engine time
			// lets it finish.
			GameRun.Tap("btn_TournamentCountdown");
			// while the board loads, share has nothing to share
			Assert.Equal("Loading...", GameRun.Shown("txtLoading"));
			// Comparing the Exceptions count before and after shows the early share tap raised
			// nothing as well as printing no share line.
			int exceptions = Engine.Exceptions.Count;
			Assert.DoesNotContain("[Share", Printed(() => GameRun.Tap("btn_ShareMyStats")));
			Assert.Equal(exceptions, Engine.Exceptions.Count);
			Engine.Run(0.3f);
			Assert.Equal("25", GameRun.Shown("Place1/txt_TeamPoints"));
			Assert.Equal("0", GameRun.Shown("Place2/txt_TeamPoints"));
			Assert.Equal(new[] { "TeamBadget_Knight", "TeamBadget_Pig", "TeamBadget_FatFish", "TeamBadget_Unicorn", "TeamBadget_Monster" }, TeamRows());
			// A single player row, since the data folder holds one player.
			Assert.Equal("Tester", GameRun.Shown("PlayerRow1/txt_PlayerName"));
			Assert.Equal("25", GameRun.Shown("PlayerRow1/txt_PlayerPoints"));
			Assert.Null(GameRun.Shown("PlayerRow2/txt_PlayerName"));
			Assert.Equal("1st in Global Ranking", GameRun.Shown("txt_YourPositionInWorld"));
			Assert.Contains("[Share facebook.katana] Idle Master Tournament Position: 1st in Global Ranking", Printed(() => GameRun.Tap("btn_ShareMyStats")));

			// the server does not answer: the tournaments close and the screen is given back
			PlayFabSettings.LocalSettingsFile = settings + ".missing";
			GameRun.Tap("btn_CloseTournaments");
			GameRun.Tap("btn_TournamentCountdown");
			Engine.Run(0.3f);
			// The panel is gone and the global black overlay is hidden again, so a failed request
			// does not leave the overlay on.
			Assert.Null(GameRun.Shown("txt_tournament_finishes_in"));
			Assert.False(CanvasManager.Instance.GlobalBlackOverlay.activeSelf);
		}
		finally { PlayFabSettings.LocalSettingsFile = DefaultSettings; }
	}

	[Fact]
	public void SupportCodes_RedeemedOnce_RepeatedOrUnknownRefused_StatueToggles_EmptyIsAskedToo()
	{
		GameRun.StartNamedPlayer();
		UI_Manager.Instance.ShowOptionsMenu();
		Engine.Run(0.1f);
		GameRun.Tap("btnOpenSupportModal");
		// Typed with spaces and in lower case and still accepted, so the input is trimmed and
		// matched regardless of case, as the statue codes below also show.
		Assert.True(Engine.Type("InputSupportCode", " corgi "));
		GameRun.Tap("btn_SendCode");
		Engine.Run(0.1f);
		Assert.Equal("Code accepted! | The Corgi skin is yours.", GameRun.Shown("txt_AnswerDescription"));
		Assert.True(SkinsManager.Instance.SkinsSelectorBySkinID["Corgi"].MySkin.Unlocked);
		// after a server answer the panel waits 60 s
		GameRun.Tap("btn_CloseSupport");
		GameRun.Tap("btnOpenSupportModal");
		// The text reads 59 because a moment has passed inside the 60 s window; the input field is
		// not shown while waiting.
		Assert.Equal("Please wait 59 seconds before retrying", GameRun.Shown("txt_InvalidCode"));
		Assert.Null(GameObject.Find("InputSupportCode"));

		SendCode("Corgi");
		Assert.Equal("Code already Redeemed", GameRun.Shown("txt_InvalidCode"));
		SendCode("NOSUCHCODE");
		Assert.Equal("Invalid Code", GameRun.Shown("txt_InvalidCode"));
		SendCode("statueoff");
		Assert.Equal("Statue Deactivated", GameRun.Shown("txt_InvalidCode"));
		// The default given to GetBoolean is the opposite of the expected value, so the assert
		// passes only if the key was actually written.
		Assert.False(TotPlayerPref.GetBoolean("SupStatueActive", true));
		SendCode("STATUEON");
		Assert.Equal("Statue Activated", GameRun.Shown("txt_InvalidCode"));
		Assert.True(TotPlayerPref.GetBoolean("SupStatueActive", false));
		// Empty input is still sent to the server and answered as invalid, which logs the second
		// SUP_CODE_INVALID.
		SendCode("");
		Assert.Equal("Invalid Code", GameRun.Shown("txt_InvalidCode"));

		string[] events = ServerPlayer().GetProperty("Events").EnumerateArray().Select(e => e.GetProperty("EventName").GetString()).ToArray();
		// One redeemed (corgi), one redundant (Corgi again), two invalid (NOSUCHCODE and the empty
		// code); the statue codes add none of these three events.
		Assert.Equal(1, events.Count(e => e == "SUP_CODE_REDEEMED"));
		Assert.Equal(1, events.Count(e => e == "SUP_CODE_REDUNDANT"));
		Assert.Equal(2, events.Count(e => e == "SUP_CODE_INVALID"));
	}

	[Fact]
	public void News_ListsTheTitleNews_ANewerItemShowsTheSign()
	{
		string settings = Path.Combine(GameRun.NewDataFolder() + "-settings.json");
		try
		{
			string folder = GameRun.StartNamedPlayer();
			GameLogic.Instance.Player_MaxLevelReached = 5;
			// The relaunch on the same folder is a start with saved progress, and on it the news
			// sign is shown.
			Engine.Quit();
			GameRun.Launch(folder);
			GameRun.CloseDisclaimerAndWait();
			GameObject sign = UIPanel_LeftNotifs.Instance.btn_NotifNews.gameObject;
			Assert.True(sign.activeSelf);
			// Tapping the sign opens the news and hides the sign.
			Assert.True(Engine.Tap(sign));
			Engine.Run(0.2f);
			Assert.False(sign.activeSelf);
			Assert.Equal("Welcome", GameRun.Shown("TitleText"));
			Assert.StartsWith("This server is a local stand-in", GameRun.Shown("BodyText"));
			GameRun.Tap("btn_CloseNews");

			// the check of the start: nothing newer, no sign; a newer item, the sign
			PlayFabManager.Instance.CheckIfNewer_News();
			Engine.Run(0.1f);
			Assert.False(sign.activeSelf);
			// The item is appended to the default News array; the test then points the settings at
			// this file so the next check reads it.
			WriteSettings(settings, s => s["News"].AsArray().Add(System.Text.Json.Nodes.JsonNode.Parse("{\"Title\":\"Teams are here\",\"Body\":\"Pick yours.\",\"Timestamp\":\"2024-02-01T00:00:00Z\"}")));
			PlayFabSettings.LocalSettingsFile = settings;
			PlayFabManager.Instance.CheckIfNewer_News();
			Engine.Run(0.1f);
			Assert.True(sign.activeSelf);
			UI_Manager.Instance.ShowOptionsMenu();
			GameRun.Tap("btn_ShowNews");
			Engine.Run(0.2f);
			// Engine.Look returns text lines of the ModalNews hierarchy. Lines with /TitleText:
			// are kept and cut after ": " to give the titles in display order, the added item
			// above Welcome.
			Assert.Equal(new[] { "Teams are here", "Welcome" }, Engine.Look("ModalNews").Where(l => l.Contains("/TitleText: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)));
		}
		finally { PlayFabSettings.LocalSettingsFile = DefaultSettings; }
	}

	[Fact]
	public void Versions_TitleAboveTheGameStopsAtUpdate_OldServerVersionResetsKeepingTheGiftDiamonds()
	{
		string settings = Path.Combine(GameRun.NewDataFolder() + "-settings.json");
		try
		{
			string folder = GameRun.StartNamedPlayer();
			GameLogic.Instance.AddMoney(500);
			// The like flag is set before the wipe; the 50 diamonds checked after it come from
			// this flag.
			TotPlayerPref.SetBoolean("FacebookLiked", true);
			Engine.Quit();

			// MinAPKReset of 1.0.1 is above the game's 1.0.0. The launch therefore stops on the
			// update screen: no disclaimer, no GameLogic, and the store button opens the Play
			// store URL.
			WriteSettings(settings, s => s["TitleData"]["MinAPKReset"] = "1.0.1");
			PlayFabSettings.LocalSettingsFile = settings;
			GameRun.Launch(folder);
			Engine.Run(3f);
			Assert.NotNull(GameRun.Shown("txtUpdateRequired"));
			Assert.Null(GameObject.Find("btn_CloseDisclaimer"));
			Assert.Null(GameLogic.Instance);
			Assert.Contains("[OpenURL] https://play.google.com/", Printed(() => GameRun.Tap("btn_GoStore")));

			// this player's version on the server is below the minimum
			PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest() { Data = new System.Collections.Generic.Dictionary<string, string>() { { "APKVersion", "0.9.0" } } }, null, null);
			Engine.Run(0.1f);
			WriteSettings(settings, s => s["TitleData"]["MinAPKReset"] = "1.0.0");
			Engine.Quit();
			GameRun.Launch(folder);
			Assert.True(Engine.RunUntil(() => GameObject.Find("btn_CloseVersionRemoved") != null, 10f));
			Assert.Equal(1, ServerPlayer().GetProperty("VersionResets").GetInt32());
			Assert.Equal("1.0.0", ServerPlayer().GetProperty("UserData").GetProperty("APKVersion").GetString());
			GameRun.Tap("btn_CloseVersionRemoved");
			// wiped: the game starts again as a new one, with the diamonds of the like
			GameRun.CloseDisclaimerAndWait();
			Assert.Equal(0, GameLogic.Instance.CurrentMoney);
			// No UserName and the level 1 story shown: the player starts as a new game.
			Assert.False(TotPlayerPref.HasKey("UserName"));
			Assert.NotNull(GameRun.Shown("Story_Level1/txtStory"));
			Assert.Equal(50, GameLogic.Instance.QtyDiamonds);
			Assert.Equal(50, ServerDiamonds());

			// a build with a two-digit part, 1.10.0, which this account already played: above the minimum 1.9.0
			// and the soft update 1.9.5 (their parts are numbers), it starts with nothing reset
			PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest() { Data = new System.Collections.Generic.Dictionary<string, string>() { { "APKVersion", "1.10.0" } } }, null, null);
			Engine.Run(0.1f);
			WriteSettings(settings, s => { s["TitleData"]["MinAPKReset"] = "1.9.0"; s["TitleData"]["MinAPK_SoftUpdate"] = "1.9.5"; });
			Engine.Quit();
			GameRun.Launch(folder);
			// Set after Launch but before the start completes, so the version check reads 1.10.0.
			// Compared as text, 1.10.0 sorts below 1.9.0, while part by part 10 > 9 passes both
			// limits.
			Engine.Version = "1.10.0";
			GameRun.CloseDisclaimerAndWait();
			Assert.Null(GameRun.Shown("txtUpdateRequired"));
			Assert.Null(GameObject.Find("btn_CloseVersionRemoved"));
			// VersionResets is still 1, so this start caused no reset.
			Assert.Equal(1, ServerPlayer().GetProperty("VersionResets").GetInt32());
			Assert.Equal("1.10.0", ServerPlayer().GetProperty("UserData").GetProperty("APKVersion").GetString());
		}
		finally { PlayFabSettings.LocalSettingsFile = DefaultSettings; }
	}

	[Fact]
	public void AdminPopup_SendsTheTournamentCheck_TheServerRefusalIsLogged()
	{
		GameRun.StartNewPlayer();
		UI_Manager.Instance.DebugWindow.Show(false);
		Engine.Run(0.1f);
		// Console.Error is redirected and Unity's logger enabled so that the refusal's logged
		// error can be read. Both are restored in finally even if an assert fails.
		TextWriter console = Console.Error;
		StringWriter logged = new StringWriter();
		Console.SetError(logged);
		Debug.unityLogger.logEnabled = true;
		try
		{
			Assert.True(Engine.Tap("btn_CheckTournamentFinished"));
			// The overlay is up while the request is pending and down once the answer arrives.
			Assert.True(CanvasManager.Instance.GlobalBlackOverlay.activeSelf);
			Engine.Run(0.1f);
		}
		finally
		{
			Debug.unityLogger.logEnabled = false;
			Console.SetError(console);
		}
		Assert.False(CanvasManager.Instance.GlobalBlackOverlay.activeSelf);
		Assert.Contains("CheckIfTournamentFinished is an admin function: the admin password was not accepted", logged.ToString());
	}

	[Fact]
	public void Saving_OnPauseAndQuit_TheNextStartReloadsItAll_TheCloudSaveReachesTheServer()
	{
		string folder = GameRun.StartNamedPlayer();
		GameLogic logic = GameLogic.Instance;
		logic.AddMoney(1e6);
		OneClickerGame clicker = logic.AllClickers[0];
		for (int i = 0; i < 5; i++) clicker.Upgrade();
		Assert.Equal(5, clicker.LevelOwned);
		// The first minion that is not a clicker base; it is found again after the reload by both
		// its ID and its type.
		OneMinionGame minion = logic.AllMinions.First(m => m.MyType != OneMinionGame.MinionType.CLICKER_BASE);
		minion.Unlocked = true;
		// One common card is given, and its ID is used after the reload to check a QtyAdquired of
		// 1.
		OnePowerCard card = PowerCardsManager.Instance.GetNewRandomCard(EPowerCardRarity.COMMON);
		AchievementsManager.Instance.RegisterValue(EAchievementType.TAPS_DONE, 40, true);
		PrestigeManager.Instance.PrestigesQty = 2;
		PrestigeManager.Instance.Multiplier_Profit = 3.5;
		logic.ManagerRewards.Circus_Multiplier = 1.5;
		logic.ManagerRewards.Circus_RemainingTime = 3600;

		// Pausing saves locally (PrestMultProfit) and sends an automatic cloud save whose
		// TotSaverFile contains PrestQty.
		Engine.Pause(true);
		Engine.Run(0.1f);
		Assert.Equal(3.5, TotSaver.LoadDouble("PrestMultProfit"));
		JsonElement cloud = ServerPlayer().GetProperty("CloudSave");
		Assert.True(cloud.GetProperty("IsAuto").GetBoolean());
		Assert.Contains("\"PrestQty\":", cloud.GetProperty("TotSaverFile").GetString());
		Engine.Pause(false);
		Engine.Run(0.1f);
		double money = logic.CurrentMoney;
		Engine.Quit();
		// Quitting writes totsaver.json in the data folder, where the double is stored as the
		// string "3.5".
		Assert.Contains("\"PrestMultProfit\":\"3.5\"", File.ReadAllText(Path.Combine(folder, "totsaver.json")));

		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		logic = GameLogic.Instance;
		// Money is only required not to have dropped, since the start may add to it.
		Assert.True(logic.CurrentMoney >= money);
		Assert.Equal(5, logic.AllClickers[0].LevelOwned);
		Assert.True(logic.AllMinions.Single(m => m.ID == minion.ID && m.MyType == minion.MyType).Unlocked);
		Assert.Equal(1, PowerCardsManager.Instance.AllPowerCards.Single(c => c.ID == card.ID).QtyAdquired);
		Assert.Equal(40, AchievementsManager.Instance.Achievements.Single(a => a.Type == EAchievementType.TAPS_DONE).QtyCurrent);
		Assert.Equal(2, PrestigeManager.Instance.PrestigesQty);
		Assert.Equal(3.5, PrestigeManager.Instance.Multiplier_Profit);
		Assert.Equal(1.5, logic.ManagerRewards.Circus_Multiplier);
		// 3600 was saved, and after the restart it reads between 3000 and 3599. The time between
		// save and reload is therefore taken off, at least one second.
		Assert.InRange(logic.ManagerRewards.Circus_RemainingTime, 3000, 3599);
	}

	[Fact]
	public void ServerSync_GenericDataAndMaxLevelEveryFewSeconds_DiamondsReconciledAtStart()
	{
		string folder = GameRun.StartNamedPlayer("Syncer");
		// LevelUp moves the max level from 1 to 2. The run of 2.5 covers one sync, after which the
		// statistic MaxLevel Reached and GenericData carry it.
		GameLogic.Instance.LevelUp();
		Engine.Run(2.5f);
		Assert.Equal(2, GameLogic.Instance.Player_MaxLevelReached);
		JsonElement player = ServerPlayer();
		Assert.Equal("Syncer", player.GetProperty("GenericData").GetProperty("PlayerName").GetString());
		Assert.Equal(GameLogic.Instance.Player_MaxLevelReached, player.GetProperty("Statistics").GetProperty("MaxLevel Reached").GetInt32());
		// each field holds what its name says
		JsonElement generic = player.GetProperty("GenericData");
		Assert.Equal(GameLogic.Instance.Player_MaxLevelReached, generic.GetProperty("MaxLevelReached").GetDouble());
		Assert.Equal(GameLogic.Instance.PlayerSubLevel, generic.GetProperty("Sublevel").GetDouble());
		Assert.Equal(0, generic.GetProperty("Prestiges").GetDouble());
		Assert.Equal(GameLogic.Instance.dLoginTimes, generic.GetProperty("LoginTimes").GetDouble());
		Assert.StartsWith("AdsOk:0", generic.GetProperty("Ads").GetString());
		Assert.Equal(GameLogic.Instance.QtyClickersUnlocked, generic.GetProperty("ClickersDiscovered").GetDouble());
		Assert.Equal(0, generic.GetProperty("QtyDiamonds").GetDouble());
		Assert.Equal("1.0.0", generic.GetProperty("APKVersion").GetString());

		// more diamonds here than on the server: the server's count stands and the save is set back to it
		GameLogic.Instance.ForceDiamondsFromServer(40);
		Engine.Quit();
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		Assert.Equal(0, ServerDiamonds());
		Assert.Equal(0, GameLogic.Instance.QtyDiamonds);
		Assert.Equal(0, TotSaver.LoadDouble("QtyDiamonds"));
		// diamonds given go to the server, whose new count the sync keeps
		GameLogic.Instance.AddDiamonds(30);
		Engine.Run(0.2f);
		Assert.Equal(30, ServerDiamonds());
		Assert.Equal(30, PlayFabDataManager.Instance.Diamonds_On_Server);
		// fewer here than on the server: the server's count is taken
		PlayFabDataManager sync = PlayFabDataManager.Instance;
		// Setting Diamonds_On_Server directly and calling CheckDiamonds runs the reconciliation
		// without a server call: 100 is above the local 30, so the count and the save become 100.
		sync.Diamonds_On_Server = 100;
		sync.CheckDiamonds();
		Assert.Equal(100, GameLogic.Instance.QtyDiamonds);
		Assert.Equal(100, TotSaver.LoadDouble("QtyDiamonds"));
	}

	[Fact]
	public void Analytics_EventsReachTheServerAfterLogin()
	{
		GameRun.StartNewPlayer();
		GameRun.Tap("btn_Achievements");
		Engine.Run(0.2f);
		JsonElement[] events = ServerPlayer().GetProperty("Events").EnumerateArray().ToArray();
		// Single requires exactly one achievements_opened event. Its body carries the APKVersion
		// and LoginDelayed false, since the login had finished before the tap.
		JsonElement opened = events.Single(e => e.GetProperty("EventName").GetString() == "achievements_opened");
		Assert.Equal("1.0.0", opened.GetProperty("Body").GetProperty("APKVersion").GetString());
		Assert.False(opened.GetProperty("Body").GetProperty("LoginDelayed").GetBoolean());
		// The intro step event was sent during the new player's start.
		Assert.Contains(events, e => e.GetProperty("EventName").GetString() == "INTRO_STEP_01");
	}

	// Opens the support panel again once its wait is over, and sends a code.
	static void SendCode(string code)
	{
		// Setting LastTimeTried to 100 ends the 60 s wait, so reopening the panel shows the input
		// field again.
		ModalSupport.LastTimeTried = 100;
		GameRun.Tap("btn_CloseSupport");
		GameRun.Tap("btnOpenSupportModal");
		Assert.True(Engine.Type("InputSupportCode", code));
		GameRun.Tap("btn_SendCode");
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Captured once when the class loads, before any test changes the setting; the finally blocks
	/// and WriteSettings use it.
	/// </summary>
	static readonly string DefaultSettings = PlayFabSettings.LocalSettingsFile;

	// Writes the PlayFab stand-in's default settings, changed, to a test's own file.
	static void WriteSettings(string path, Action<System.Text.Json.Nodes.JsonNode> change)
	{
		// Every call starts from the default file, so changes never pile up: in Versions the
		// soft-update limit is added afresh alongside the new minimum.
		System.Text.Json.Nodes.JsonNode settings = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(DefaultSettings));
		change(settings);
		// Overwrites the file at path. In Tournaments it is rewritten while already in use, so the
		// server's next read sees the new duration.
		File.WriteAllText(path, settings.ToJsonString());
	}

	// The team badges of the tournament standings' rows, first place first.
	static string[] TeamRows()
	{
		// The standings order comes from the sprite name of each team avatar, in row order.
		return ModalTournaments.Instance.AvatarsTeams.Select(a => a.CurrentSprite.name).ToArray();
	}

	// The Google Play achievements unlocked so far (the end of their ids), as the stand-in keeps them.
	static string[] GooglePlayUnlocked()
	{
		string path = Path.Combine(Engine.DataFolder, "googleplay.json");
		// No file means nothing has been unlocked yet, so an empty array is returned.
		if (!File.Exists(path)) return new string[0];
		// Keeps the last two characters of each id, so an id ending in 08 becomes "08".
		return JsonSerializer.Deserialize<string[]>(File.ReadAllText(path)).Select(id => id.Substring(id.Length - 2)).ToArray();
	}

	// What the action prints (the stand-ins of the platform's screens print what they would show).
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		// Console.Out is restored in finally even if the action throws, so later output is not
		// lost.
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	static string Print(double value)
	{
		// The value is formatted the way the game formats money: Value is set, then Rebase runs
		// before GetString.
		Currency c = new Currency();
		c.Value = value;
		c.Rebase();
		return c.GetString();
	}
}
