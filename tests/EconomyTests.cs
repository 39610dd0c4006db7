/*
 * Drives the core economy through the running scene and checks money, levels, saved keys and shown
 * text. Each test starts a fresh player with GameRun.StartNewPlayer, which launches in a new empty
 * data folder and waits for GameLogic to be INITED. It then sets state directly on the GameLogic
 * singleton or on a clicker, runs frames so the scene refreshes, and taps buttons through Engine.
 * The order matters: state written directly is usually followed by Engine.Run or Engine.Frame
 * before a tap or a read, so labels and button states reflect it. J13 also quits and relaunches
 * the same folder to test the offline earnings popup.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The core economy (J1-J13): taps, collects, buying and boosting clickers, ascension, discovery, details, tap power,
// minions, the level bar, the economy tick and the offline earnings, each driven through the scene's buttons.
public class EconomyTests
{
	/// <summary>
	/// Reads the singleton on every use instead of caching it, so after the relaunches in J13 it
	/// gives the instance of the current launch, not one the engine has dropped.
	/// </summary>
	static GameLogic Game { get { return GameLogic.Instance; } }

	// Bakery Clicker: the second clicker of the data, base cost 120, cost ratio 1.08, 8 per collect a level, 1.5 s.
	static OneClickerGame Bakery { get { return Game.AllClickersByID["2"]; } }

	/// <summary>
	/// Taps a button reached through a clicker's fields by its own GameObject rather than by name.
	/// Engine.Tap returns false when nothing took the tap, which the tests use to assert refusals,
	/// so here a refused tap fails the test. The frame afterwards lets the tap's effects show
	/// before the next assertion.
	/// </summary>
	static void TapOn(Component button)
	{
		Assert.True(Engine.Tap(button.gameObject), "tap " + button.name);
		Engine.Frame();
	}

	/// <summary>
	/// Walks the minions container's children and returns the first row whose minion has this name,
	/// or null. A null result makes the caller's member access throw, so an unknown name fails the
	/// test.
	/// </summary>
	static OneMinionRowExtended MinionRow(string minionName)
	{
		Transform rows = UI_Manager.Instance.Panel_Minions.Container_Minions.transform;
		for (int i = 0; i < rows.childCount; i++)
		{
			OneMinionRowExtended row = rows.GetChild(i).GetComponent<OneMinionRowExtended>();
			// Rows with no minion assigned are skipped before the name is compared.
			if (row.MyMinion != null && row.MyMinion.MinionName == minionName) return row;
		}
		return null;
	}

	[Fact]
	public void J1_TapPaysTapPower_HoldAutoTaps_CriticalPaysOnce()
	{
		GameRun.StartNewPlayer();
		// The bar is read before the tap so the check below can show that a tap of power 1 pays 1
		// money and also takes 1 from the remaining XP.
		double bar = Game.CurrentSubLevel_RemainingXP;
		GameRun.Tap("TapArea");
		Assert.Equal(1, Game.CurrentMoney);
		Assert.Equal(bar - 1, Game.CurrentSubLevel_RemainingXP, 6);
		Assert.Equal(1, TapManager.Instance.TapsTotalQty);

		// a held finger pays its one tap on release; with the Hold Tap perk bought it taps by itself while held
		Assert.True(Engine.Hold("TapArea", 1f));
		// Without the Hold Tap perk, a one-second hold paid only the single tap on release, so
		// money went from 1 to 2.
		Assert.Equal(2, Game.CurrentMoney);
		// Gives diamonds so the buy and confirm taps on the perk can pay.
		Game.AddDiamonds(250);
		UI_Manager.Instance.ShowPanel(EPanelType.PERKS);
		Engine.Frame();
		GameRun.Tap("btn_BuyPerk_HoldTap");
		GameRun.Tap("btn_ConfirmPerk_HoldTap");
		Assert.True(Engine.Hold("TapArea", 3f));
		// Subtracts the 2 earned before the perk, leaving only what the 3-second hold paid.
		double held = Game.CurrentMoney - 2;
		// GameLogic.FixedUpdate counts the 0.05 s down in steps of 0.02 s: an auto-tap every 0.06 s
		Assert.InRange(held, 49, 51);
		Engine.Run(0.5f);
		// Half a second after release nothing more was paid, so auto-tapping stops when the hold
		// ends.
		Assert.Equal(2 + held, Game.CurrentMoney);

		// the Heroes skill (learned at level 6) gives 1 + level/20 percent: every tap crits at level 2000
		Game.Player_MaxLevelReached = 6;
		// Clicker 3 at level 2000 gives 1 + 2000 / 20 = 101 percent, which is at least 100, so the
		// next tap must crit.
		Game.AllClickersByID["3"].LevelOwned = 2000;
		// Lets the game pick up the new level and clicker values before tapping.
		Engine.Run(0.5f);
		OneInGameAchievement criticals = AchievementsManager.Instance.Achievements.First(a => a.Type == EAchievementType.CRITICAL_TAP);
		double money = Game.CurrentMoney;
		GameRun.Tap("TapArea");
		double paid = Game.CurrentMoney - money;
		// Tap power is 1 here, so the amount paid is the crit's multiple, checked only to fall
		// between 10 and 24.
		Assert.InRange(paid, 10, 24);
		Assert.Equal(1, criticals.QtyCurrent);
		// the critical effect shows what was paid, once
		Assert.Equal(new[] { paid.ToString("0.00") }, Engine.Look("FXTapCritialPool").Select(l => l.Substring(l.IndexOf(": ") + 2)));
	}

	[Fact]
	public void J2_TapThePhoneToCollect_AMinionCollectsByItself()
	{
		GameRun.StartNewPlayer();
		Bakery.LevelOwned = 1;
		// Half a second is short of the 1.5-second cycle, so the phone has nothing to collect yet.
		Engine.Run(0.5f);
		Assert.False(Engine.Tap("Phone_2"), "nothing to collect yet");
		// Waits up to 2 s for the cycle to finish, then 0.1 s more so the collect label updates.
		Assert.True(Engine.RunUntil(() => Bakery.MustTapCollect, 2f));
		Engine.Run(0.1f);
		Assert.Equal("Tap Clicker Phone to Collect", Bakery.txt_CollectTime.text);
		GameRun.Tap("Phone_2");
		// One level at 8 per collect per level pays 8.
		Assert.Equal(8, Game.CurrentMoney, 6);
		Assert.Equal("8", GameRun.Shown("Phone_2/FXPhoneCollect/txtQtyEarned"));
		Assert.Equal(1, Bakery.QtyCollectsDone);
		Assert.False(Bakery.MustTapCollect);

		// with a minion the phone is never waiting: each 1.5 s cycle is paid without a tap (the time past the cycle too)
		Bakery.AllMinions[0].Unlock();
		// Two more 1.5-second cycles pay 8 each on top of the earlier 8, giving 24. The upper end
		// of the range leaves room for the share of time past the last cycle.
		Engine.Run(3.1f);
		Assert.InRange(Game.CurrentMoney, 24, 24.5);
		Assert.False(Engine.Tap("Phone_2"));
	}

	[Fact]
	public void J3_BuyMultiplierCycles_IsSaved_AndSetsTheNextBuy()
	{
		GameRun.StartNewPlayer();
		Bakery.LevelOwned = 1;
		Game.AddMoney(750);
		Engine.Run(0.2f);
		Assert.Equal("x1", GameRun.Shown("btnBuyMultiplier/QtyText"));
		Assert.Equal("LvlUp x1", Bakery.txt_QtyUpgrade.text);

		string[] labels = { "x10", "x100", "xMAX", "x1" };
		// The saved BuyMultiplier values show the mapping: x1 is 1, x10 is 2, x100 is 3 and MAX is
		// 0. Each tap on the button moves to the next one.
		int[] saved = { 2, 3, 0, 1 };
		for (int i = 0; i < 4; i++)
		{
			GameRun.Tap("btnBuyMultiplier");
			Assert.Equal(labels[i], GameRun.Shown("btnBuyMultiplier/QtyText"));
			Assert.Equal(saved[i], TotPlayerPref.GetInt("BuyMultiplier"));
			Assert.Equal(saved[i], Game.BuyMultiplier);
			// Runs so that the clicker's upgrade label follows the new multiplier before it is
			// read.
			Engine.Run(0.1f);
			if (i == 0) Assert.Equal("LvlUp x10", Bakery.txt_QtyUpgrade.text);
			// Only the MAX step buys, and each step's label and saved value are checked first.
			if (i != 2) continue;
			// MAX: 750 pays 5 levels from level 1 (120 * (1.08^5 - 1) / 0.08 = 704)
			Assert.Equal("LvlUp x5", Bakery.txt_QtyUpgrade.text);
			TapOn(Bakery.btn_Upgrade);
			Assert.Equal(6, Bakery.LevelOwned);
			// The paid sum is 120 × 1.08^k for k = 0..4, which is about 704 and leaves about 46. A
			// sixth level would add about 176, which the remaining money cannot cover.
			Assert.Equal(750 - 120 * (Math.Pow(1.08, 5) - 1) / 0.08, Game.CurrentMoney, 6);
		}
	}

	[Fact]
	public void J4_BuyAClickerAndLevelIt_RefusedWithoutMoney()
	{
		GameRun.StartNewPlayer();
		OneClickerGame kitty = Game.AllClickersByID["1"];
		Game.Player_MaxLevelReached = 2;
		// 130 covers Bakery's 120, and the 10 left then pays for the first clicker's buy, which
		// brings the money to 0.
		Game.AddMoney(130);
		Engine.Run(0.2f);
		Assert.Equal("120.00", Bakery.txt_CostsBuy.text);
		TapOn(Bakery.btn_BuyFirstTime);
		Assert.Equal(1, Bakery.LevelOwned);
		Assert.Equal(10, Game.CurrentMoney);
		// The flag is still set after Bakery's buy: only the first clicker's buy clears it.
		Assert.True(kitty.FirstTimeBuyingAClickerEver);
		// the first clicker's first buy ends the buying tutorial, saved at once
		TapOn(kitty.btn_BuyFirstTime);
		Assert.Equal(1, kitty.LevelOwned);
		Assert.Equal(0, Game.CurrentMoney);
		Assert.False(TotSaver.LoadBoolean("FirstTimeBuyingAClickerEver", false, true));
		Assert.Equal(2, Game.TotalLvlOfClickers);
		Engine.Run(0.2f);
		Assert.Equal("Lvl 1", Bakery.txt_Level.text);

		// level 1 is priced at the base cost, level n at 120 * 1.08^n
		Assert.Equal("120.00", Bakery.txt_CostsUpgrade.text);
		// Money is 0 here, so the 120 upgrade is refused.
		Assert.False(Engine.Tap(Bakery.btn_Upgrade.gameObject), "refused without money");
		Game.AddMoney(200);
		Engine.Run(0.2f);
		TapOn(Bakery.btn_Upgrade);
		Assert.Equal(2, Bakery.LevelOwned);
		// From level 1 the upgrade cost 120, so 200 leaves 80.
		Assert.Equal(80, Game.CurrentMoney, 6);
		Engine.Run(0.2f);
		// 120 × 1.08² = 139.968, shown as 139.96, so the label cuts off the digits rather than
		// rounding.
		Assert.Equal("139.96", Bakery.txt_CostsUpgrade.text);
		// 80 is below 139.96, so the tap is refused and the level stays 2.
		Assert.False(Engine.Tap(Bakery.btn_Upgrade.gameObject));
		Assert.Equal(2, Bakery.LevelOwned);
		Assert.Equal(3, Game.TotalLvlOfClickers);
	}

	[Fact]
	public void J5_BoostLevelCostsTheBoostPrice_AndAppliesItsBoost()
	{
		GameRun.StartNewPlayer();
		Bakery.LevelOwned = 10;
		Game.AddMoney(2000);
		Engine.Run(0.2f);
		// The boost price is 10 × 120 × 1.08^10 ≈ 2590.7. That is above the first 2000 and within
		// the 3000 after the top-up.
		double cost = 10 * 120 * Math.Pow(1.08, 10);
		Assert.True(Bakery.This_lvl_Is_Boost);
		Assert.Equal("Profits x2", Bakery.txt_BoostDetail.text);
		Assert.False(Engine.Tap(Bakery.btn_BoostUp.gameObject), "refused below the boost price");

		Game.AddMoney(1000);
		Engine.Run(0.2f);
		// Profits are read before the boost so the check after it can show they doubled.
		double profits = Bakery.Calculated_Profits;
		TapOn(Bakery.btn_BoostUp);
		Assert.Equal(3000 - cost, Game.CurrentMoney, 6);
		// The boost is paid without buying a level.
		Assert.Equal(10, Bakery.LevelOwned);
		Assert.Equal(1, Bakery.Qty_Boosts_Done);
		Assert.Equal("Profits x2", GameRun.Shown("NotificationPopUp/Container/txtMessage"));
		Engine.Run(0.2f);
		Assert.Equal(2 * profits, Bakery.Calculated_Profits, 6);
		Assert.False(Bakery.This_lvl_Is_Boost);
		Assert.True(Bakery.btn_Upgrade.gameObject.activeInHierarchy);
		// After 3.5 s the notification is gone.
		Engine.Run(3.5f);
		Assert.Null(GameRun.Shown("NotificationPopUp/Container/txtMessage"));
	}

	[Fact]
	public void J6_AscensionThroughItsPopup_PaidAndMultiplied()
	{
		GameRun.StartNewPlayer();
		Bakery.LevelOwned = 400;
		Bakery.Qty_Boosts_Done = 9;
		// The ascension price here is the level-400 cost formula, 120 × 1.08^400 ≈ 2.8e15, times
		// 500.
		double price = 120 * Math.Pow(1.08, 400) * 500;
		// Only half the price is given at first, so the first confirm is refused.
		Game.AddMoney(price / 2);
		Engine.Run(0.2f);
		Assert.Equal("Ascension", Bakery.txt_Level.text);
		double profits = Bakery.Calculated_Profits;
		double global = Game.GlobalMultiplierCalculated_Profits;
		Assert.Equal(1, TapManager.Instance.TapPower_Calculated);

		TapOn(Bakery.btn_Ascension);
		Assert.Equal("Bakery Clicker", GameRun.Shown("PopUp_ClickerAscension/Container/txtClickerName"));
		// The expected label is built through Currency in the same way the popup formats the
		// price.
		Currency shown = new Currency();
		shown.Value = price;
		shown.Rebase();
		Assert.Equal("Ascend for " + shown.GetString(), GameRun.Shown("PopUp_ClickerAscension/Container/txtPrice"));
		GameRun.Tap("btn_AscendConfirm");
		Assert.False(Bakery.IsAscended, "refused below the price");

		// With half the price already held, money becomes 1.5 × price, and paying the price leaves
		// 0.5 × price.
		Game.AddMoney(price);
		GameRun.Tap("btn_AscendConfirm");
		Assert.True(Bakery.IsAscended);
		// The result is compared as a ratio because money near 1e18 cannot be matched to fixed
		// decimal places.
		Assert.Equal(0.5, Game.CurrentMoney / price, 9);
		Assert.True(TotSaver.LoadBoolean("2Ascend", false));
		Assert.Null(GameRun.Shown("PopUp_ClickerAscension/Container/txtPrice"));
		Engine.Run(0.2f);
		OneClickerGame b = Bakery;
		// all profits gain the all-profits boost (x1.5), the tap the tap-power boost (x2) and the all-profits one
		Assert.Equal(global * 1.5, Game.GlobalMultiplierCalculated_Profits, 6);
		Assert.Equal(profits * ClickersBoost_Data.ASCENSION_MULTIPLIER * 1.5, b.Calculated_Profits, 6);
		Assert.Equal(2 * 1.5, TapManager.Instance.TapPower_Calculated, 6);
		Assert.Equal("Lvl 400", b.txt_Level.text);
		// once ascended, a level costs the formula again, not the ascension price
		Assert.Equal(120 * Math.Pow(1.08, 400), b.Calculated_Cost, 1e-6 * b.Calculated_Cost);
	}

	[Fact]
	public void J7_DiscoveredAtItsBaseCost_PopupAndNextRow()
	{
		GameRun.StartNewPlayer();
		var rows = UI_ListOfClickers.Instance.List_of_Clickers;
		Assert.True(rows[0].gameObject.activeSelf);
		Assert.False(rows[1].gameObject.activeSelf);
		// 119 is one short of Bakery's base cost of 120, so Bakery stays locked.
		Game.AddMoney(119);
		Engine.Run(0.5f);
		Assert.True(Bakery.Locked);

		GameObject popup = UI_PopUp_ClickerDiscovered.Instance.Container;
		// The popup's resting height is recorded to check that it rises by 0.8 and then comes back
		// down.
		float down = popup.transform.localPosition.y;
		Game.AddMoney(1);
		Engine.Run(1.2f);
		Assert.False(Bakery.Locked);
		Assert.False(TotSaver.LoadBoolean("ClickerLocked2", true, true));
		Assert.Equal("Avatar_Bakery", UI_PopUp_ClickerDiscovered.Instance.spClickerAvatar.CurrentSprite.name);
		Assert.Equal(down + 0.8f, popup.transform.localPosition.y, 3);
		Assert.True(rows[1].gameObject.activeSelf);
		Assert.False(rows[2].gameObject.activeSelf);
		Assert.Equal("Bakery Clicker", rows[1].txt_ClickerName_BuyFirst.text);
		// Discovering Bakery only reveals the next row; the third clicker stays locked.
		Assert.True(Game.AllClickersByID["3"].Locked);
		// After 2.5 s more, the popup is back at its resting height.
		Engine.Run(2.5f);
		Assert.Equal(down, popup.transform.localPosition.y, 3);
	}

	[Fact]
	public void J8_ClickerDetailsShowClickerMinionsBoostsAndSkill()
	{
		GameRun.StartNewPlayer();
		Bakery.LevelOwned = 1;
		Engine.Run(0.2f);
		TapOn(Bakery.btn_Avatar);
		// An extra frame lets the details modal fill its texts before they are read.
		Engine.Frame();
		Assert.Equal("Bakery Clicker", GameRun.Shown("ModalClickerDetails/txtClickerName"));
		Assert.Equal("Fresh pies | every morning", GameRun.Shown("ModalClickerDetails/txtClickerDescription"));
		Assert.Equal("Level: 1", GameRun.Shown("ModalClickerDetails/txtCurrentLevel"));
		Assert.Equal("8.00/collect", GameRun.Shown("ModalClickerDetails/txtCurrentEarnings"));
		Assert.Equal("Baker", GameRun.Shown("MinionRow1/txtMinionName"));
		Assert.Equal("Cake Artist", GameRun.Shown("MinionRow3/txtMinionName"));
		Assert.Equal("Level 10 - Profits x2", GameRun.Shown("BoostLine1/txt_BoostDescription"));
		Assert.Equal("Level 400 - ASCENSION", GameRun.Shown("BoostLine10/txt_BoostDescription"));
		Assert.Equal("Power CupCake", GameRun.Shown("ModalClickerDetails/txtPowerUpName"));
		// The description is compared with the skill manager's own text for Bakery, not with a
		// literal.
		Assert.Equal(ClickerSkillsManager.Instance.SkillsByClicker[Bakery].txtRequirementDescription, GameRun.Shown("ModalClickerDetails/txtPowerUpDescription"));

		GameRun.Tap("btn_ClickerMoreInfo");
		Assert.StartsWith("Bakery Clicker | Levels bought ever: 0", GameRun.Shown("PopUp_MoreInfo/txtInfo"));
		GameRun.Tap("btn_CloseMoreInfo");
		// x10 from level 1 stops at the boost level 10: 9 levels bought; collects are counted whole
		GameRun.Tap("btn_CloseClickerDetails");
		// Following J3's cycle, one tap from x1 selects x10.
		GameRun.Tap("btnBuyMultiplier");
		Game.AddMoney(2000);
		Engine.Run(0.2f);
		TapOn(Bakery.btn_Upgrade);
		Assert.Equal(10, Bakery.LevelOwned);
		// The value is set with a fraction so the check below shows that the info text prints
		// collects as a whole number.
		Bakery.QtyCollectedProfitLifeTime = 10.36;	// a fast clicker collects in fractions
		TapOn(Bakery.btn_Avatar);
		GameRun.Tap("btn_ClickerMoreInfo");
		string info = GameRun.Shown("PopUp_MoreInfo/txtInfo");
		// Levels set directly at the start do not count, so only the 9 levels bought through the
		// button are reported.
		Assert.Contains("Levels bought ever: 9 |", info);
		Assert.Contains("Collects ever: 10 |", info);
		GameRun.Tap("btn_CloseMoreInfo");
		GameRun.Tap("btn_ClickerSkillInfo");
		Assert.Equal("Power CupCake", GameRun.Shown("PopUp_SkillInfo/txtSkillName"));

		GameRun.Tap("btn_CloseClickerDetails");
		Assert.Null(GameRun.Shown("ModalClickerDetails/txtClickerName"));
		// a row scrolled above the list's top marker opens nothing
		Bakery.transform.position = new Vector3(0, 150, 0);
		// A frame applies the new position before the tap is tried.
		Engine.Frame();
		Assert.False(Engine.Tap(Bakery.btn_Avatar.gameObject));
	}

	[Fact]
	public void J9_TapPowerUpgrade_WithMultiplierAndItsSteps()
	{
		GameRun.StartNewPlayer();
		Game.AddMoney(49);
		Engine.Frame();
		// The price is 50, and 49 is refused.
		Assert.False(Engine.Tap("btn_UpgradeTap"), "the price must not be above the money");
		// money equal to the price is enough
		Game.AddMoney(1);
		Engine.Frame();
		GameRun.Tap("btn_UpgradeTap");
		// The tap power level goes from 1 to 2, which uses up the whole 50.
		Assert.Equal(2, TapManager.Instance.TapPower_LevelUpgraded);
		Assert.Equal(0, Game.CurrentMoney, 6);
		Engine.Frame();
		Assert.Equal("2.00", GameRun.Shown("UpdateTapPlayer_BarOnList/txt_TapPower"));

		// x10 from level 45 crosses level 50: tap power x2
		TapManager.Instance.TapPower_LevelUpgraded = 45;
		Game.AddMoney(1e6);
		Game.BuyMultiplier = 2;
		Engine.Frame();
		Assert.Equal("LvlUp x10", GameRun.Shown("txt_btnBuyQty"));
		// The ten levels cost 50 × 1.09^e for exponents 44 through 53.
		double cost = Enumerable.Range(1, 10).Sum(q => 50 * Math.Pow(1.09, 45 + q - 2));
		double money = Game.CurrentMoney;
		GameRun.Tap("btn_UpgradeTap");
		Assert.Equal(55, TapManager.Instance.TapPower_LevelUpgraded);
		Assert.Equal(money - cost, Game.CurrentMoney, 6);
		// Crossing level 50 doubles the volatile multiplier.
		Assert.Equal(2, TapManager.Instance.TapPowerMultiplier_Volatile);
		Assert.Equal("Tap Power x2", GameRun.Shown("NotificationPopUp/Container/txtMessage"));

		// x100 from 55 crosses 100 (x3) and 150 (x2)
		Game.BuyMultiplier = 3;
		// Following J3's mapping, 3 is x100, so the level goes from 55 to 155.
		Game.AddMoney(1e9);
		Engine.Frame();
		GameRun.Tap("btn_UpgradeTap");
		Assert.Equal(155, TapManager.Instance.TapPower_LevelUpgraded);
		// The multipliers are 2 × 3 × 2 = 12, and the notification shows only this buy's x3 × x2 =
		// x6.
		Assert.Equal(12, TapManager.Instance.TapPowerMultiplier_Volatile);
		Assert.Equal("Tap Power x6", GameRun.Shown("NotificationPopUp/Container/txtMessage"));
		Engine.Run(0.1f);
		// Calculated tap power is 155 × 12 = 1860.
		Assert.Equal(155 * 12, TapManager.Instance.TapPower_Calculated, 6);
		Assert.Equal("155", GameRun.Shown("txt_TapLevel"));
	}

	[Fact]
	public void J10_HireMinionsFromThePanel_TabsAndSort()
	{
		GameRun.StartNewPlayer();
		Bakery.LevelOwned = 1;
		// One short of the Baker's hire price: the top-up of 1 below pays it exactly, leaving 0.
		Game.AddMoney(2999);
		Engine.Run(0.2f);
		UI_Manager.Instance.ShowPanel(EPanelType.MINIONS);
		Engine.Frame();
		Assert.Equal("Clicker Minions", GameRun.Shown("Panel_Minions/Container/txtTitleTab"));
		OneMinionRowExtended baker = MinionRow("Baker");
		Assert.True(baker.gameObject.activeInHierarchy);
		// 2999 discovered the Heroes clicker too (Bakery and Heroes): minions show up to the third clicker
		Assert.True(MinionRow("Sidekick").gameObject.activeSelf);
		Assert.False(MinionRow("Tutor").gameObject.activeSelf);
		Assert.False(Engine.Tap(baker.btnHire.gameObject), "refused short of money");

		Game.AddMoney(1);
		Engine.Frame();
		// Speed is read before hiring so the check can show that the Baker halves it.
		double speed = Bakery.MultiplierVolatile_Speed;
		TapOn(baker.btnHire);
		Assert.True(baker.MyMinion.Unlocked);
		Assert.Equal(0, Game.CurrentMoney, 6);
		Assert.Contains(baker.MyMinion, Bakery.ActiveMinions);
		Assert.Equal(speed / 2, Bakery.MultiplierVolatile_Speed, 6);
		Assert.Equal(1, Game.QtyUnlockedMinions);

		GameRun.Tap("MinionsTab_1");
		Assert.Equal("Free Agents", GameRun.Shown("Panel_Minions/Container/txtTitleTab"));
		Assert.False(baker.gameObject.activeSelf);
		// 1e4 pays the Accountant exactly, and hiring it doubles global profits.
		Game.AddMoney(1e4);
		Engine.Frame();
		TapOn(MinionRow("Accountant").btnHire);
		Assert.Equal(2, Game.GlobalMultiplierVolatile_Profits);
		Assert.Equal(0, Game.CurrentMoney, 6);

		GameRun.Tap("MinionsTab_2");
		OneMinionRowExtended oldFriend = MinionRow("Old Friend");
		Assert.True(oldFriend.gameObject.activeSelf);
		Assert.Equal("1 Prestiges", oldFriend.txtBtnHirePrice.text);
		Assert.False(Engine.Tap(oldFriend.btnHire.gameObject), "refused without a prestige");

		// the sort toggle hides the minions already hired, and is remembered
		GameRun.Tap("MinionsTab_1");
		Assert.True(MinionRow("Accountant").gameObject.activeSelf);
		GameRun.Tap("btn_MinionsShowType");
		Assert.Equal("Hide Adquired", GameRun.Shown("txtShowTypeBTN"));
		// This setting is read from PlayerPrefs directly, while J3's multiplier is read through
		// TotPlayerPref.
		Assert.Equal(1, PlayerPrefs.GetInt("MinionSortType"));
		Assert.False(MinionRow("Accountant").gameObject.activeSelf);
		Assert.True(MinionRow("Coach").gameObject.activeSelf);
	}

	[Fact]
	public void J11_LevelBarFillsFromEarnings_TapToLevelUp()
	{
		GameRun.StartNewPlayer();
		// each tap pays 1000, more than a whole sub-level of level 1
		TapManager.Instance.TapPower_LevelUpgraded = 1000;
		// A frame lets the new tap power apply before tapping.
		Engine.Frame();
		// Each of the 14 taps advances one sub-level, so the bar shows 15/15 while the level-up is
		// still unavailable.
		for (int i = 0; i < 14; i++) GameRun.Tap("TapArea");
		Assert.Equal("15/15", GameRun.Shown("txt_SubLevelInfo"));
		Assert.False(Engine.Tap("btn_TapToLevelUp"), "the bar is not full yet");

		GameRun.Tap("TapArea");
		// The fifteenth tap fills the last sub-level, and the game then waits for the level-up
		// tap.
		Assert.True(Game.bMustTapLevelUp);
		Assert.Equal("Tap to Level Up!", GameRun.Shown("txtTapToLevelUp"));
		double xp = Game.CurrentSubLevel_RemainingXP;
		GameRun.Tap("TapArea");
		// While the game waits for the level-up tap, taps add no XP.
		Assert.Equal(xp, Game.CurrentSubLevel_RemainingXP);

		GameRun.Tap("btn_TapToLevelUp");
		Assert.Equal(2, Game.PlayerLvl);
		Assert.Equal(2, Game.Player_MaxLevelReached);
		Assert.False(Game.bMustTapLevelUp);
		Assert.Null(GameRun.Shown("txtTapToLevelUp"));
		Engine.Frame();
		Assert.Equal("Level 2", GameRun.Shown("txt_PlayerLevel"));
		// Level 2 starts again at the first of 15 sub-levels.
		Assert.Equal("1/15", GameRun.Shown("txt_SubLevelInfo"));
	}

	[Fact]
	public void J12_EconomyTick_HudAndInfoBars()
	{
		GameRun.StartNewPlayer();
		Bakery.LevelOwned = 5;
		// Level 5 at 8 per level pays 40 per collect, and the minion collects without taps.
		Bakery.AllMinions[0].Unlock();
		Game.AddDiamonds(7, true);
		// A 30-second hold powerup. After about 3.1 s of running, the info bar shows a remainder
		// in the twenties.
		TapManager.Instance.Apply_HoldPowerup(30);
		// 40 a collect every 1.5 s (a tick past the cycle pays its share too)
		Engine.Run(1.6f);
		Assert.InRange(Game.CurrentMoney, 40, 41);
		Engine.Run(1.5f);
		// After two cycles about 80 has been paid. All of it came from Bakery, so it equals
		// Bakery's accumulated profits.
		Assert.InRange(Game.CurrentMoney, 80, 82);
		Assert.Equal(Game.CurrentMoney, Bakery.ProfitsAccumulated, 6);
		Currency money = new Currency();
		money.Value = Game.CurrentMoney;
		money.Rebase();
		Assert.Equal(money.GetString(), GameRun.Shown("txt_CurrentMoney"));
		Assert.Equal("7", GameRun.Shown("txt_Diamonds"));
		Assert.Equal("Level 1", GameRun.Shown("txt_PlayerLevel"));
		Assert.Equal("3/15", GameRun.Shown("txt_SubLevelInfo"));

		// Exactly one info bar line shows, and it is the hold powerup's countdown.
		string[] bars = Engine.Look("CanvasManager").Where(l => l.Contains("/txtInfo: ")).ToArray();
		Assert.Single(bars);
		Assert.Matches(@"txtInfo: Hold to AutoTaps 2\d\.\d\d secs/remaining$", bars[0]);
	}

	[Fact]
	public void J13_OfflineEarningsPopup_AdAddsHalfMore()
	{
		// The returned folder is reused below to edit the save and relaunch.
		string folder = GameRun.StartNamedPlayer("Tester");
		Bakery.LevelOwned = 5;
		Bakery.AllMinions[0].Unlock();
		Engine.Run(0.5f);
		Engine.Quit();
		// an hour away: the last save is moved one hour back
		Engine.DataFolder = folder;
		// The save is opened directly, and LastSavedTime is moved back 3600 s and written before
		// the relaunch.
		TotSaver.Init();
		TotSaver.SaveDouble("LastSavedTime", TotSaver.LoadDouble("LastSavedTime", false, 0) - 3600);
		TotSaver.SaveKeys();

		GameRun.Launch(folder);
		// paused, back and paused again while the start is still loading: the save is not written over
		Assert.True(Engine.RunUntil(() => LoaderSceneManager.StepCode == "P", 30f));
		// Pauses and resumes while the loader is at step P.
		Engine.Pause(true);
		Engine.Pause(false);
		Engine.Pause(true);
		Engine.Pause(false);
		GameRun.CloseDisclaimerAndWait();
		Assert.Equal(5, Bakery.LevelOwned);
		double afk = Game.MoneyGeneratedAFK.Value;
		// 40 every 1.5 s for the hour and the seconds of the restart (within one collect)
		Assert.InRange(Game.TimeFromLastPlay, 3600, 3700);
		// 40 per 1.5 s over about 3600 s is near 96000, and the tolerance of 40 allows one
		// collect.
		Assert.Equal(40 * Game.TimeFromLastPlay / 1.5, afk, 40.0);
		Assert.True(UI_Manager.Instance.ModalWhileAFK.gameObject.activeSelf);
		Assert.Equal(Game.MoneyGeneratedAFK.GetString(false), GameRun.Shown("ModalWhileAFK/txtAFKMoney"));

		double money = Game.CurrentMoney;
		GameRun.Tap("btn_AFKDuplicateWithAd");
		Engine.Run(1.5f);
		// The ad adds half the offline amount. The extra 100 covers collects earned during the 1.5
		// s of play.
		Assert.InRange(Game.CurrentMoney - money, afk / 2, afk / 2 + 100);
		Currency shown = new Currency();
		// The popup now shows 1.5 times the offline amount, formatted through Currency.
		shown.Value = afk * 1.5;
		shown.Rebase();
		Assert.Equal(shown.GetString(false), GameRun.Shown("ModalWhileAFK/txtAFKMoney"));
		// The ad button no longer takes a tap after its first use.
		Assert.False(Engine.Tap("btn_AFKDuplicateWithAd"));
		GameRun.Tap("btn_CloseAFK");
		Assert.False(UI_Manager.Instance.ModalWhileAFK.gameObject.activeSelf);

		// back at once: no popup
		Engine.Quit();
		// Relaunches right after quitting, so almost no time has passed since the last save.
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		Assert.False(UI_Manager.Instance.ModalWhileAFK.gameObject.activeSelf);
	}
}
