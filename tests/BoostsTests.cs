/*
 * Each test drives a whole game run. It starts a player through GameRun, taps named on-screen
 * objects, moves simulated time on with Engine.Run, Frame and RunUntil, and then checks state on
 * GameLogic, RewardsManager and the other singletons, along with the texts shown. Engine.Tap
 * returning false shows that an item is hidden, locked or off the screen. Saved progress lives in
 * the player's folder, so Engine.Quit followed by GameRun.Launch on that folder restarts the game
 * on the same save. The server side is read back through PlayFabClientAPI, and the helpers at the
 * end poll until each callback has answered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

// Boosts, ads, the seagull, perks, power cards, gifts and daily rewards, driven through the running game.
public class BoostsTests
{
	// ---------------------------------------------------------------- J14
	[Fact]
	public void NatsAdBoosts_RunFourHours_SpeedAndCostsLockedBelowTheirLevels()
	{
		// A new player starts below level 4, so the Nats icon is not on the screen yet.
		GameRun.StartNewPlayer();
		GameLogic game = GameLogic.Instance;
		RewardsManager rewards = game.ManagerRewards;
		Assert.False(Engine.Tap("NatsIcon"));	// the icon slides in at level 4
		game.Player_MaxLevelReached = 4;
		Engine.Frame();
		GameRun.Tap("NatsIcon");
		Assert.Equal("Collects Profits x2", GameRun.Shown("txt_Profits_Amount"));
		// At level 4 only the profit boost is open, and the speed and cost buttons take no tap.
		Assert.Equal("Collect Speed: unlocks at Level 8", GameRun.Shown("txtSpeedBlocked"));
		Assert.Equal("Clickers Cost: unlocks at Level 13", GameRun.Shown("txtCostsBlocked"));
		Assert.False(Engine.Tap("btn_ViewTimex2"));
		Assert.False(Engine.Tap("btn_ViewCostsx085"));

		// The multiplier is read before the boost, so the doubled value can be checked against it.
		double profits = game.GlobalMultiplierCalculated_Profits;
		GameRun.Tap("btn_ViewProfitsx2");
		Engine.Run(0.2f);
		// Four hours is 14400 s, and 0.2 s of running can take it just under that, hence the range
		// 14399..14400.
		Assert.InRange(rewards.NatsBuff_Profit_RemainingTime, 14399, 14400);
		Assert.Equal(profits * 2, game.GlobalMultiplierCalculated_Profits, 6);
		Assert.Equal("Refresh", GameRun.Shown("txtBTN_Boostx2"));
		Assert.StartsWith("03:59:5", GameRun.Shown("txtRemainingTime_boostx2"));
		// Had the refresh added time, 100 + 14400 would fall outside the range below, so this
		// checks that it restarts the full four hours.
		rewards.NatsBuff_Profit_RemainingTime = 100;
		GameRun.Tap("btn_ViewProfitsx2");	// a refresh starts the 4 hours again
		Engine.Run(0.2f);
		Assert.InRange(rewards.NatsBuff_Profit_RemainingTime, 14399, 14400);

		// Level 13 opens both the speed boost (level 8) and the costs boost (level 13).
		game.Player_MaxLevelReached = 13;
		Engine.Frame();
		Assert.Null(GameRun.Shown("txtSpeedBlocked"));
		double speed = game.GlobalMultiplierCalculated_Speed, costs = game.GlobalMultiplierCalculated_Costs;
		GameRun.Tap("btn_ViewTimex2");
		Engine.Run(0.2f);
		GameRun.Tap("btn_ViewCostsx085");
		Engine.Run(0.2f);
		// The speed boost multiplies by 0.33 and the costs boost by 0.75.
		Assert.Equal(speed * 0.33, game.GlobalMultiplierCalculated_Speed, 6);
		Assert.Equal(costs * 0.75, game.GlobalMultiplierCalculated_Costs, 6);
		Assert.Equal("Clickers Cost x0.75", GameRun.Shown("txt_Costs_Amount"));

		Engine.Quit();
		// Quitting writes the save, and TotSaver.Init reads it again, so the stored remaining time
		// of the costs boost is checked directly.
		TotSaver.Init();
		Assert.InRange(TotSaver.LoadDouble("NatsBuff_Costs_RemainingTime", true), 14399, 14400);
	}

	// ---------------------------------------------------------------- J15
	[Fact]
	public void RewardedAd_PaysAndCounts_GoldenNatsSkipsIt_NoAdIsShortOfAds()
	{
		// The folder is kept so the game can be launched again on the same save.
		string folder = GameRun.StartNamedPlayer();
		GameLogic.Instance.Player_MaxLevelReached = 4;
		Engine.Frame();
		GameRun.Tap("NatsIcon");
		// The ad and game messages are read from the console, so output goes to a buffer; the
		// finally block restores it.
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try
		{
			// With no ads, the boost is not granted, its time stays 0 and the AdsFailed count
			// becomes 1.
			AdsStandIn.AdsAvailable = false;
			GameRun.Tap("btn_ViewProfitsx2");
			Engine.Run(0.2f);
			Assert.Contains("[AndroidMessage] Oops..: Seems like we are short of Ads", said.ToString());
			Assert.Equal(0, GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime);
			Assert.Equal(1, TotPlayerPref.GetInt("AdsFailed", 0));

			AdsStandIn.AdsAvailable = true;
			GameRun.Tap("btn_ViewProfitsx2");
			Engine.Run(0.2f);
			Assert.Contains("rewarded video played", said.ToString());
			// Only "> 14000" is checked, since time has run since the grant.
			Assert.True(GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime > 14000);
			Assert.Equal(1, TotPlayerPref.GetInt("AdsOK", 0));

			// a test's own grant of the statue; the game sees it on its next inventory load
			PlayFabLocalServer.GrantItem("golden_nats");
			// Relaunching makes the game load the inventory with the statue in it.
			Engine.Quit();
			GameRun.Launch(folder);
			GameRun.CloseDisclaimerAndWait();
			// Clearing the running boost makes the grant after the skip visible.
			GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime = 0;
			// Emptying the buffer limits the "rewarded video" check to this launch.
			said.GetStringBuilder().Clear();
			GameRun.Tap("NatsIcon");
			Assert.Equal("Is Activated", GameRun.Shown("txtGoldenNatsActivated"));
			GameRun.Tap("btn_ViewProfitsx2");
			Engine.Run(0.2f);
			Assert.DoesNotContain("rewarded video", said.ToString());
			Assert.NotNull(GameRun.Shown("txtGoldenNatsSkipped"));
			Assert.True(GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime > 14000);
			Assert.Equal(1, TotPlayerPref.GetInt("AdsOK", 0));	// skipped ads are not counted
			GameRun.Tap("btn_CloseGoldenNats");
			Assert.Null(GameRun.Shown("txtGoldenNatsSkipped"));
		}
		finally
		{
			// AdsAvailable is static, so it is reset even when an assert fails, or later tests
			// would run without ads.
			AdsStandIn.AdsAvailable = true;
			Console.SetOut(console);
		}
	}

	// ---------------------------------------------------------------- J16
	[Fact]
	public void Seagull_FliesWhenAllowed_BountiesPay_OffersPlayAnAdOrClose()
	{
		GameRun.StartNewPlayer();
		GameLogic game = GameLogic.Instance;
		RewardsManager rewards = game.ManagerRewards;
		// The same seagull object is reused by the Flight and Offer helpers.
		AnimatedSeagull gull = AnimatedSeagull.Instance;
		// resting, the seagull takes no tap, and there is no bounty to take
		Assert.False(Engine.Tap("Seagull"));
		Assert.False(Engine.Tap("SeagullBounty"));
		// A launch time of 0.1 s makes the flight due at once, so each gate below is what holds it
		// back.
		gull.TimeForNextFly = 0.1;
		Engine.Run(0.5f);
		Assert.False(gull.Flying);	// below 10000 money nothing runs
		game.AddMoney(20000);
		Engine.Run(0.5f);
		Assert.False(gull.Flying);	// below level 3 the launch waits 10 s more
		// The held-back launch is set 10 s ahead, and 0.5 s of running leaves it between 9 and 10.
		Assert.InRange(gull.TimeForNextFly, 9, 10);
		game.Player_MaxLevelReached = 3;

		Flight(AnimatedSeagull.REWARDTYPE.MONEY);
		GameRun.Tap("SeagullBounty");
		Assert.InRange(game.CurrentMoney, 20015, 20072);	// tap power 1 x 15..24 x level 1..3
		Assert.NotNull(GameRun.Shown("prefabOnClickBounty(Clone)/txtQty"));
		Assert.False(Engine.Tap("SeagullBounty"));	// taken: gone from the screen

		// A diamond bounty gives 1 diamond, both locally and on the server.
		double diamonds = game.QtyDiamonds;
		int server = ServerDiamonds();
		Flight(AnimatedSeagull.REWARDTYPE.DIAMONDS);
		GameRun.Tap("SeagullBounty");
		Engine.Run(1.2f);	// the diamond flies to the top bar
		Assert.Equal(diamonds + 1, game.QtyDiamonds);
		Assert.Equal(server + 1, ServerDiamonds());

		// Declining the offer closes the pop-up and pays nothing, so diamonds stay at +1.
		Flight(AnimatedSeagull.REWARDTYPE.ADFORDIAMONDS);
		GameRun.Tap("SeagullBounty");
		Assert.Equal("5 Diamonds", GameRun.Shown("Seagull_OfferPopUp/txtReward"));
		GameRun.Tap("btn_DeclineOffer");
		Assert.Null(GameRun.Shown("Seagull_OfferPopUp/txtReward"));
		Assert.Equal(diamonds + 1, game.QtyDiamonds);

		Offer(AnimatedSeagull.REWARDTYPE.ADFORDIAMONDS);
		Assert.Equal("5 Diamonds", GameRun.Shown("Seagull_OfferPopUpCollect/txtReward"));
		// 1 diamond from the earlier bounty plus 5 from the offer gives +6.
		Assert.Equal(diamonds + 6, game.QtyDiamonds);
		Assert.Equal(server + 6, ServerDiamonds());
		// Each accepted offer counts one watched ad; after the four offers below (diamonds, boost,
		// tap power, hold) the count is 4.
		Assert.Equal(1, TotPlayerPref.GetDouble("SeagullAdsWatched"));

		double profits = game.GlobalMultiplierCalculated_Profits;
		Offer(AnimatedSeagull.REWARDTYPE.ADFORBOOST);
		// The boost's time and multiplier are drawn within ranges, so only their bounds are
		// checked, and the profit multiplier is matched to the drawn value.
		Assert.InRange(rewards.AdSeagull_BoostProfitTime, 290, 519);
		Assert.InRange(rewards.AdSeagull_BoostProfitMultiplier, 2, 3);
		Assert.Equal(profits * rewards.AdSeagull_BoostProfitMultiplier, game.GlobalMultiplierCalculated_Profits, 6);

		Offer(AnimatedSeagull.REWARDTYPE.ADFORTAPPOWER);
		Assert.True(rewards.AdSeagull_TapPowerTime > 290);
		Assert.Equal(rewards.AdSeagull_TapPowerMultiplier, rewards.GetTapMultiplier());

		Offer(AnimatedSeagull.REWARDTYPE.HOLD_TAP_POWERUP);
		Assert.True(TapManager.Instance.PowerUp_Holding_Enabled);
		Assert.Equal(4, TotPlayerPref.GetDouble("SeagullAdsWatched"));

		// a bounty not taken in its 90 s goes, and takes no tap
		Flight(AnimatedSeagull.REWARDTYPE.MONEY);
		// A dropped bounty waits 90 s and counts down from there.
		Assert.InRange(gull.BountyTimeWaiting, 89, 90);
		Assert.True(Engine.RunUntil(() => gull.BountyTimeWaiting == 0, 95f));
		// The extra time and frame let any late payment land before the money is compared.
		Engine.Run(0.5f);
		double money = game.CurrentMoney;
		Assert.False(Engine.Tap("SeagullBounty"));
		Engine.Frame();
		Assert.Equal(money, game.CurrentMoney);
	}

	// The next flight brings this reward: the bird flies, is tapped and drops its bounty.
	static void Flight(AnimatedSeagull.REWARDTYPE type)
	{
		AnimatedSeagull gull = AnimatedSeagull.Instance;
		// Putting the type first in TypesByRandom is how this helper picks the reward of the next
		// flight.
		gull.TypesByRandom.Insert(0, type);
		// With 0.05 s to launch, the flight should start well inside the 2 s that RunUntil allows.
		gull.TimeForNextFly = 0.05;
		Assert.True(Engine.RunUntil(() => gull.Flying, 2f), "the seagull flies");
		GameRun.Tap("Seagull");
	}

	/// <summary>
	/// The offer rewards: a flight whose bounty opens the offer pop-up, which is accepted; the
	/// pop-up is then checked to be closed.
	/// </summary>
	static void Offer(AnimatedSeagull.REWARDTYPE type)
	{
		Flight(type);
		GameRun.Tap("SeagullBounty");
		GameRun.Tap("btn_AcceptOffer");
		Engine.Run(0.2f);
		Assert.Null(GameRun.Shown("Seagull_OfferPopUp/txtReward"));
	}

	// ---------------------------------------------------------------- J17
	[Fact]
	public void Perks_ConfirmTakesDiamonds_RunWithCountdown_RefusedWithoutDiamonds()
	{
		GameRun.StartNewPlayer();
		GameLogic game = GameLogic.Instance;
		RewardsManager rewards = game.ManagerRewards;
		// Owning the first clicker gives earnings per second, which the rain perk below needs.
		game.AllClickers[0].LevelOwned = 1;
		// Adding the difference sets the balance to exactly 1000, whatever the new player started
		// with.
		game.AddDiamonds(1000 - game.QtyDiamonds);
		Engine.Run(0.2f);
		// The server balance read here is the base the perk spending is measured from.
		int server = ServerDiamonds();
		UI_Manager.Instance.ShowPanel(EPanelType.PERKS);
		Engine.Frame();

		double profits = game.GlobalMultiplierCalculated_Profits;
		GameRun.Tap("btn_BuyPerk_x2");
		Assert.Equal("Spend your diamonds on this perk?", GameRun.Shown("Perk_x2/Confirm_Dialog/txtConfirm"));
		GameRun.Tap("btn_ConfirmPerk_x2");
		Engine.Run(0.2f);
		// The x2 perk costs 150 diamonds: 1000 − 150 = 850.
		Assert.Equal(850, game.QtyDiamonds);
		Assert.Equal(server - 150, ServerDiamonds());
		// It runs for 24 hours, which is 86400 s.
		Assert.InRange(rewards.Perk_24hs_x2_RemainTime, 86399, 86400);
		Assert.Equal(profits * 2, game.GlobalMultiplierCalculated_Profits, 6);
		Assert.StartsWith("23:59:5", GameRun.Shown("Perk_x2/ContainerCooldown/txtMyCooldown"));
		// A running perk takes no second purchase.
		Assert.False(Engine.Tap("btn_BuyPerk_x2"));

		// Cancelling the confirm dialog closes it and spends nothing.
		GameRun.Tap("btn_BuyPerk_HoldTap");
		GameRun.Tap("btn_CancelPerk_HoldTap");
		Assert.Null(GameRun.Shown("Perk_HoldTap/Confirm_Dialog/txtConfirm"));
		Assert.Equal(850, game.QtyDiamonds);
		GameRun.Tap("btn_BuyPerk_HoldTap");
		GameRun.Tap("btn_ConfirmPerk_HoldTap");
		Engine.Frame();
		// The hold-tap perk costs 250 (850 → 600) and runs for an hour, shown as 00:59:5x.
		Assert.Equal(600, game.QtyDiamonds);
		Assert.True(TapManager.Instance.PowerUp_Holding_Enabled);
		Assert.StartsWith("00:59:5", GameRun.Shown("Perk_HoldTap/ContainerCooldown/txtMyCooldown"));

		double money = game.CurrentMoney, perSecond = game.TotalEarningsPerSecond;
		Assert.True(perSecond > 0);
		GameRun.Tap("btn_BuyPerk_Rain12");
		GameRun.Tap("btn_ConfirmPerk_Rain12");
		// The rain perk costs 500 (600 → 100) and pays at least 12 hours (43200 s) of earnings at
		// once; ">=" allows for money earned meanwhile.
		Assert.Equal(100, game.QtyDiamonds);
		Assert.True(game.CurrentMoney >= money + perSecond * 43200);
		Assert.Equal(300, rewards.Perk_Rain24hs_RemainTime, 0);

		// 100 diamonds left: the dearer perks take no taps
		Engine.Frame();
		Assert.False(Engine.Tap("btn_BuyPerk_x4"));
		Assert.False(Engine.Tap("btn_BuyPerk_Rain24"));
		Assert.Equal(100, game.QtyDiamonds);
		// 150 + 250 + 500 = 900 diamonds spent, also on the server.
		Assert.Equal(server - 900, ServerDiamonds());
	}

	// ---------------------------------------------------------------- J18
	[Fact]
	public void PowerCards_BuyLevelAndDraw_ChangeTheirMultipliers_RefusedWithoutDiamondsOrMaxed()
	{
		GameRun.StartNewPlayer();
		GameLogic game = GameLogic.Instance;
		UI_Manager.Instance.ShowPanel(EPanelType.CARDS);
		Engine.Frame();
		// Below level 11 the cards are locked and the booster takes no tap.
		Assert.Equal("Reach Level 11 to unlock PowerCards", GameRun.Shown("txtCardsLocked"));
		Assert.False(Engine.Tap("btn_CardsBooster"));

		game.Player_MaxLevelReached = 11;
		// Adding the negative balance leaves 0 diamonds.
		game.AddDiamonds(-game.QtyDiamonds);
		UI_Manager.Instance.ShowPanel(EPanelType.CARDS);
		Engine.Frame();
		// The panel shows 11 thumbs, named CardThumb_1 to CardThumb_11.
		Assert.All(Enumerable.Range(1, 11), i => Assert.NotNull(GameObject.Find("CardThumb_" + i)));
		GameRun.Tap("CardThumb_1");
		Assert.Equal("Golden Touch", GameRun.Shown("txtCardName"));
		Assert.Equal("0/10", GameRun.Shown("txtCardQty"));
		GameRun.Tap("btn_BuyCard");	// no diamonds
		Assert.Equal("0/10", GameRun.Shown("txtCardQty"));
		GameRun.Tap("btn_CardsBooster");
		// With no diamonds the booster draws nothing and the shown card stays the same.
		Assert.Equal(0, PowerCardsManager.Instance.PowerCardsAdquired);
		Assert.Equal("Golden Touch", GameRun.Shown("txtCardName"));

		game.AddDiamonds(10000);
		Assert.Equal("75", GameRun.Shown("txtCardCost"));	// a common card's price
		GameRun.Tap("btn_BuyCard");
		Assert.Equal("1/10", GameRun.Shown("txtCardQty"));
		// One common card at 75 takes 10000 down to 9925.
		Assert.Equal(9925, game.QtyDiamonds);
		// One Golden Touch card sets the tap power multiplier to 2.
		Assert.Equal(2, TapManager.Instance.TapPowerMultiplier_CalculateOnInit, 6);
		OnePowerCard tap = PowerCardsManager.Instance.AllPowerCards[0];
		// Jumping to 9 owned lets one more buy reach the 10 maximum; the buy after it is refused,
		// so the balance is 9925 − 75 = 9850.
		tap.QtyAdquired = 9;
		GameRun.Tap("btn_BuyCard");
		Assert.Equal("MAX", GameRun.Shown("txtCardCost"));
		GameRun.Tap("btn_BuyCard");	// maxed
		Assert.Equal(10, tap.QtyAdquired);
		Assert.Equal(9850, game.QtyDiamonds);

		// each kind of card changes its own multiplier
		BuyCard(2);
		Assert.Equal(1.5, game.GlobalMultiplier_CalculateOnInit_Profits, 6);
		BuyCard(3);
		Assert.Equal(2, game.AllClickersByAvatarName["Cat"].Multiplier_CalculateOnInit_Profits, 6);
		BuyCard(8);
		Assert.Equal(1 / 1.5, game.GlobalMultiplier_CalculateOnInit_Speed, 6);
		BuyCard(9);
		Assert.Equal(0.9, game.GlobalMultiplier_CalculateOnInit_Costs, 6);
		BuyCard(7);
		Assert.Equal(1.5, PowerCardsManager.Instance.AdBoostMultiplier_Profits, 6);
		double prestige = PrestigeManager.Instance.Multiplier_Profit;
		// The gain is how much the prestige multiplier would grow; card 11 makes that growth 1.5
		// times as large.
		double gain = PrestigeManager.Instance.CalculateNewPrestigeMultiplier(false) - prestige;
		BuyCard(11);
		Assert.Equal(gain * 1.5, PrestigeManager.Instance.CalculateNewPrestigeMultiplier(false) - prestige, 6);
		BuyCard(5);
		// Card 5 is checked through a 10-second hold power-up, whose tap multiplier is 2 after one
		// tick.
		TapManager.Instance.Apply_HoldPowerup(10);
		Engine.Run(0.1f);	// a FixedUpdate tick
		Assert.Equal(2, TapManager.Instance.TapMultiplier_OnAutoHolding, 6);

		double diamonds = game.QtyDiamonds;
		int owned = PowerCardsManager.Instance.PowerCardsAdquired;
		GameRun.Tap("btn_CardsBooster");
		// A booster draw costs 500 diamonds and adds one card, which is then shown by name.
		Assert.Equal(diamonds - 500, game.QtyDiamonds);
		Assert.Equal(owned + 1, PowerCardsManager.Instance.PowerCardsAdquired);
		OnePowerCard drawn = PowerCardsManager.Instance.AllPowerCards.First(c => c.Name == GameRun.Shown("txtCardName"));
		Assert.Equal(EPowerCardRarity.COMMON, drawn.Rarity);
	}

	/// <summary>
	/// Buys one card of the given id; the "1/10" check assumes the player owned none of it before.
	/// </summary>
	static void BuyCard(int id)
	{
		GameRun.Tap("CardThumb_" + id);
		GameRun.Tap("btn_BuyCard");
		Assert.Equal("1/10", GameRun.Shown("txtCardQty"));
	}

	// ---------------------------------------------------------------- J19
	[Fact]
	public void GiftBox_ShowsOpensAndTakes_ConsumedOnTheServer()
	{
		// Gifts are granted on the server and only seen on the next inventory load, hence the quit
		// and relaunch.
		string folder = GameRun.StartNewPlayer();
		Assert.False(Engine.Tap("btn_NotifGifts"));
		// The CustomMessage entry is what the box shows as its custom message.
		PlayFabLocalServer.GrantItem("diamonds_pack_00", new Dictionary<string, string>() { { "CustomMessage", "Thanks for playing!" } });
		PlayFabLocalServer.GrantItem("diamonds_pack_gift");
		Engine.Quit();
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		double diamonds = GameLogic.Instance.QtyDiamonds;
		int server = ServerDiamonds();

		GameRun.Tap("btn_NotifGifts");
		Assert.Equal("A gift for you!", GameRun.Shown("txtGiftTitle"));
		GameRun.Tap("btn_OpenGiftBox");
		// The box needs time to open before its description is shown.
		Engine.Run(2.5f);
		Assert.Equal("250 Diamonds", GameRun.Shown("txtGiftDescription"));
		Assert.Equal("Thanks for playing!", GameRun.Shown("txtCustomMessage"));
		GameRun.Tap("btn_TakeGift");
		Engine.Run(0.2f);
		Assert.Null(GameRun.Shown("txtGiftTitle"));
		Assert.Equal(diamonds + 250, GameLogic.Instance.QtyDiamonds);
		Assert.Equal(server + 250, ServerDiamonds());
		// The taken gift is consumed on the server, leaving only the second one.
		Assert.Equal(new[] { "diamonds_pack_gift" }, ServerInventory());

		// the second gift was taken elsewhere meanwhile: taking it fails and the box stays open
		GameRun.Tap("btn_NotifGifts");
		GameRun.Tap("btn_OpenGiftBox");
		Engine.Run(2.5f);
		Assert.Equal("50 Diamonds", GameRun.Shown("txtGiftDescription"));
		// Consuming the item from the test's own client leaves the game holding an item that is
		// gone on the server.
		ConsumeOnServer(InventoryManager.Instance.Consumable_Items[0].ItemInstanceId);
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try
		{
			GameRun.Tap("btn_TakeGift");
			Engine.Run(0.2f);
		}
		finally
		{
			Console.SetOut(console);
		}
		// The failed take shows an error, the box stays on the 50-diamond gift and no diamonds are
		// added.
		Assert.Contains("[AndroidMessage] Error on Taking Item", said.ToString());
		Assert.Equal("50 Diamonds", GameRun.Shown("txtGiftDescription"));
		Assert.Equal(diamonds + 250, GameLogic.Instance.QtyDiamonds);

		// the Golden Nats box holds the statue: once it is taken the statue stays owned
		PlayFabLocalServer.GrantItem("giftbox_golden_nats");
		Engine.Quit();
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		GameRun.Tap("btn_NotifGifts");
		GameRun.Tap("btn_OpenGiftBox");
		Engine.Run(2.5f);
		Assert.Equal("Golden Nats Statue", GameRun.Shown("txtGiftDescription"));
		GameRun.Tap("btn_TakeGift");
		Engine.Run(0.2f);
		// The box itself is consumed and the statue is added; the second gift was already consumed
		// above.
		Assert.Equal(new[] { "golden_nats" }, ServerInventory());
		Assert.True(InventoryManager.Instance.GoldenNats_IsAcquired);
	}

	// ---------------------------------------------------------------- J20
	[Fact]
	public void DailyRewards_WhenDue_CollectGrantsTheDaysReward_NextDueADayLater()
	{
		string folder = GameRun.StartNamedPlayer();
		Assert.False(Engine.Tap("btn_NotifDailyRewards"));	// a first start asks nothing
		Engine.Quit();
		// The second start makes the daily reward due.
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		double diamonds = GameLogic.Instance.QtyDiamonds;
		int server = ServerDiamonds();

		GameRun.Tap("btn_NotifDailyRewards");
		Assert.Equal("Day 1 | 25 Diamonds", GameRun.Shown("txt_Day1"));
		Assert.Equal("Day 4 | 24 Hours of Double Profit", GameRun.Shown("txt_Day4"));
		Assert.Equal("Your Daily Reward is ready!", GameRun.Shown("txtTimeToNext"));
		GameRun.Tap("btn_CollectDailyReward");
		Engine.Run(0.2f);
		Assert.Equal("Day 1: You got 25 Diamonds", GameRun.Shown("txtCollected"));
		Assert.Equal(diamonds + 25, GameLogic.Instance.QtyDiamonds);
		Assert.Equal(server + 25, ServerDiamonds());
		// The next reward is due in 86400 s; the lower bound of 86390 allows for time passed
		// during the launch.
		Assert.InRange(GameLogic.Instance.ManagerRewards.TimeForDailyEnableToCollect, 86390, 86400);
		Assert.StartsWith("Next Reward in 23:59:", GameRun.Shown("txtTimeToNext"));
		Assert.False(Engine.Tap("btn_CollectDailyReward"));
		Assert.False(Engine.Tap("btn_NotifDailyRewards"));

		// a day later (the server's clock): the next day of the calendar, here the fourth, a profit boost
		Engine.Quit();
		// The collected day follows from the stored day: 2 gives Day 4 below, and 4 gives Day 6.
		ServerDayPassed(folder, 2);
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		double profits = GameLogic.Instance.GlobalMultiplierCalculated_Profits;
		GameRun.Tap("btn_NotifDailyRewards");
		GameRun.Tap("btn_CollectDailyReward");
		Engine.Run(0.2f);
		Assert.Equal("Day 4: You got 24 Hours of Double Profit", GameRun.Shown("txtCollected"));
		Assert.InRange(GameLogic.Instance.ManagerRewards.DailyReward_x2_RemainTime, 86399, 86400);
		Assert.Equal(profits * 2, GameLogic.Instance.GlobalMultiplierCalculated_Profits, 6);

		// and the sixth day gives a common power card
		Engine.Quit();
		ServerDayPassed(folder, 4);
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		GameRun.Tap("btn_NotifDailyRewards");
		GameRun.Tap("btn_CollectDailyReward");
		Engine.Run(0.2f);
		Assert.Equal("Day 6: You got 1 Common PowerCard", GameRun.Shown("txtCollected"));
		Assert.Equal(1, PowerCardsManager.Instance.AllPowerCards.Where(c => c.Rarity == EPowerCardRarity.COMMON).Sum(c => c.QtyAdquired));
	}

	// The local server's clock moved on a day since the last daily reward, the day of the calendar collected last.
	static void ServerDayPassed(string folder, int lastDay)
	{
		string path = Path.Combine(folder, PlayFabLocalServer.StateFileName);
		JsonNode state = JsonNode.Parse(File.ReadAllText(path));
		// Single() needs exactly one player in the state file and throws on any other count.
		JsonObject player = (JsonObject)state["Players"].AsObject().Single().Value;
		// Setting the time one day and one minute back makes a full day surely past; "o" is the
		// round-trip date format.
		player["LastDailyReward"] = DateTime.UtcNow.AddDays(-1).AddMinutes(-1).ToString("o");
		player["DailyRewardDay"] = lastDay;
		File.WriteAllText(path, state.ToJsonString());
	}

	// ---------------------------------------------------------------- the server's side
	static int ServerDiamonds()
	{
		// int.MinValue marks "no answer yet", since a real balance is not expected to have that
		// value.
		int diamonds = int.MinValue;
		PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), r => diamonds = r.VirtualCurrency["GD"], e => { }, null);
		// The error callback does nothing, so a failed request shows up as RunUntil running out of
		// its 1-second limit.
		Assert.True(Engine.RunUntil(() => diamonds != int.MinValue, 1f));
		return diamonds;
	}

	static string[] ServerInventory()
	{
		// Null marks "no answer yet"; a reply sets the array of item ids, which may be empty.
		string[] items = null;
		PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), r => items = r.Inventory.Select(i => i.ItemId).ToArray(), e => { }, null);
		Assert.True(Engine.RunUntil(() => items != null, 1f));
		return items;
	}

	// As another device of the player would.
	static void ConsumeOnServer(string itemInstanceId)
	{
		bool done = false;
		// One unit of the item instance is consumed, and done is set only on success.
		PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest() { ItemInstanceId = itemInstanceId, ConsumeCount = 1 }, r => done = true, e => { }, null);
		Assert.True(Engine.RunUntil(() => done, 1f));
	}
}
