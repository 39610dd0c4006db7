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
		string path = Path.Combine(Engine.DataFolder, PlayFabLocalServer.StateFileName);
		using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
		return doc.RootElement.GetProperty("Players").EnumerateObject().Single().Value.Clone();
	}

	static int ServerDiamonds() { return ServerPlayer().GetProperty("VirtualCurrency").GetProperty("GD").GetInt32(); }

	// A cloud script call of the test's own, answered before it returns.
	static void CloudScript(string function, object parameters)
	{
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
		prestige.PrestigesQty = 1;
		prestige.MoneyOn_LastPrestige = 1e14;
		prestige.LastTimePrestiged = new TimeSpan(DateTime.Now.Ticks).TotalSeconds - 40 * 3600;
		CloudScript("SelectTeam", new { IDSelected = "2" });
		TeamsManager.Instance.AskTeamsAndTournamentsData();
		Engine.Run(0.5f);
		Assert.Equal(2, TeamsManager.Instance.LastSelectedTeam);

		UI_Manager.Instance.ShowPanelPlayer();
		Engine.Run(0.2f);
		// below the required 1.5e15 the button is off
		Assert.False(Engine.Tap("btn_OpenPrestige"));

		GameLogic.Instance.AddMoney(2e23);
		GameLogic.Instance.QtyUnlockedMinions = 3;
		Engine.Run(0.2f);
		GameRun.Tap("btn_OpenPrestige");
		Engine.Run(0.2f);
		double plain = prestige.CalculateNewPrestigeMultiplier(false);
		Assert.True(plain > 1);
		Assert.Equal("1.00 -> " + Print(plain), GameRun.Shown("txtNextMultiplier"));
		Assert.Equal("x1", GameRun.Shown("txtQtyPowerCard_Common"));
		Assert.Equal("x1", GameRun.Shown("txtQtyPowerCard_Gold"));
		double points = prestige.CalculatePrestige_PointsForTeam();
		Assert.True(points > 0);

		GameRun.Tap("btn_DuplicateMultiplier");
		Engine.Run(0.5f);
		double boosted = prestige.CalculateNewPrestigeMultiplier(true);
		Assert.True(boosted > plain);
		Assert.Equal("1.00 -> " + Print(boosted), GameRun.Shown("txtNextMultiplier"));
		Assert.Null(GameRun.Shown("btn_DuplicateMultiplier"));

		int cards = PowerCardsManager.Instance.PowerCardsAdquired;
		GameLogic oldLogic = GameLogic.Instance;
		GameRun.Tap("btn_ConfirmPrestige");
		Engine.Run(0.5f);
		Assert.Equal(cards + 2, PowerCardsManager.Instance.PowerCardsAdquired);
		Assert.Equal(0, GameLogic.Instance.CurrentMoney);
		Assert.Equal(1, GameLogic.Instance.PlayerLvl);
		Assert.Equal(points, ServerPlayer().GetProperty("Team").GetProperty("PointsNow").GetDouble());

		// the prestige effect, then IntermediateSwitch and the loader again, with no login
		Assert.True(Engine.RunUntil(() => GameLogic.Instance != oldLogic && GameLogic.Instance != null && GameLogic.Instance.INITED, 30f));
		Engine.Run(1f);
		Assert.Equal(boosted, PrestigeManager.Instance.Multiplier_Profit);
		Assert.Equal(2, PrestigeManager.Instance.PrestigesQty);
		Assert.Equal(cards + 2, PowerCardsManager.Instance.PowerCardsAdquired);
		Assert.False(TotSaver.HasKey("COMES_FROM_PRESTIGE"));
		// no offline earnings were calculated (they end with the ReLoggedEvent)
		Assert.Equal(0, ServerPlayer().GetProperty("ReLoggedTimes").GetInt32());
		Assert.Equal(0, GameLogic.Instance.CurrentMoney);
	}

	[Fact]
	public void Achievements_CollectGivesItsDiamondsOnTheServerAndHere_ThenTheNextTier()
	{
		GameRun.StartNamedPlayer();
		GameLogic.Instance.AddMoney(4e7);
		Engine.Run(0.5f);
		GameRun.Tap("btn_Achievements");
		Engine.Run(0.2f);
		Assert.Equal("Reach Money of 33.00M", GameRun.Shown("txtTitle"));
		Assert.Equal("33.00M / 33.00M", GameRun.Shown("txtQty"));
		Assert.Equal("10", GameRun.Shown("txtCollectAmount"));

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
		Engine.Run(1.5f);
		Assert.Equal(10, GameLogic.Instance.QtyDiamonds);
		Assert.Equal(10, ServerDiamonds());
	}

	static string Print(double value)
	{
		Currency c = new Currency();
		c.Value = value;
		c.Rebase();
		return c.GetString();
	}
}
