using System.Linq;
using UnityEngine;
using Xunit;

// Mini-games (circus, Flappy Seagull, Loopy Roads), the clicker skills, skins and worlds.
public class PlayTests
{
	[Fact]
	public void Circus_FeedTheClownFor30Seconds_AppliesTheMultiplierFor6Hours()
	{
		GameRun.StartNamedPlayer();
		GameLogic.Instance.Player_MaxLevelReached = 4;
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find("btn_OpenCircus"));
		GameLogic.Instance.Player_MaxLevelReached = 5;
		Engine.Run(0.1f);

		GameRun.Tap("btn_OpenCircus");
		Assert.True(UI_Manager.MINIGAME_OPENED);
		Assert.True(Engine.RunUntil(() => GameObject.Find("btn_CircusStart") != null, 5f));
		Engine.Run(1f);
		// taps before the start throw nothing
		GameRun.Tap("CircusTapSensor");
		Assert.Equal(0, CircusManager.Instance.Qty_Food_Floating);

		GameRun.Tap("btn_CircusStart");
		Assert.True(Engine.RunUntil(() => CircusManager.Instance.IsTapping, 5f));
		Assert.Equal("30 secs", GameRun.Shown("Container_OnTapping/txt_TimeToFinish"));
		for (int i = 0; i < 20; i++)
		{
			GameRun.Tap("CircusTapSensor");
			Engine.Run(0.1f);
		}
		Assert.Equal("28 secs", GameRun.Shown("Container_OnTapping/txt_TimeToFinish"));
		// the rest of the 30 seconds, shortened
		Circus_UI.Instance.SecodsToFinish = 2;
		Assert.True(Engine.RunUntil(() => GameObject.Find("btn_CircusFinish") != null, 40f));
		Assert.Equal(20, CircusManager.Instance.Qty_Food_Done);
		Assert.Equal("20", GameRun.Shown("txt_TapsDone"));
		Assert.Equal(1 + 20 * 0.0051, GameLogic.Instance.ManagerRewards.Circus_Multiplier, 6);
		Assert.InRange(GameLogic.Instance.ManagerRewards.Circus_RemainingTime, 21590, 21600);
		Assert.Contains(LocalNotifications.Scheduled, n => n.Id == ConfigFile.Notif_CircusReady && n.DelaySeconds == 21600);
		Assert.Equal(1, TotPlayerPref.GetInt("CircusTimes", 0));

		GameRun.Tap("btn_CircusFinish");
		Engine.Run(3f);
		Assert.False(UI_Manager.MINIGAME_OPENED);
		Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Circus_Scene").isLoaded);
		Assert.Null(GameObject.Find("CircusManager"));
		// the icon hides while the multiplier runs
		Assert.Null(GameObject.Find("btn_OpenCircus"));
	}

	[Fact]
	public void Flappy_WallsScore_SpikesEnd_ANewBestSetsTheMultiplier()
	{
		GameRun.StartNamedPlayer();
		UI_Manager.Instance.ShowPanel(EPanelType.MINIGAMES);
		Engine.Run(0.1f);
		Assert.Equal("Flappy Seagull - Unlock at Level 7", GameRun.Shown("txt_Flappy"));
		GameRun.Tap("btn_Flappy");
		Assert.False(UI_Manager.MINIGAME_OPENED);
		GameLogic.Instance.Player_MaxLevelReached = 7;
		Engine.Run(0.1f);
		GameRun.Tap("btn_Flappy");
		Assert.True(Engine.RunUntil(() => GameObject.Find("btn_FlappyTap") != null, 5f));
		Engine.Run(1f);
		Flappy_Manager flappy = Flappy_Manager.Instance;
		Rigidbody seagull = flappy.MyFlappyAvatar.GetComponent<Rigidbody>();

		// the key starts a round, a tap flaps; the seagull bounces off the left wall, then falls on the floor spikes
		Engine.PressKey(KeyCode.F);
		Engine.Frame();
		Engine.ReleaseKey(KeyCode.F);
		Assert.Equal(Flappy_Manager.ESTATE.Running, flappy.currentState);
		Engine.Run(0.1f);
		Assert.True(seagull.velocity.y < 5.5f);
		GameRun.Tap("btn_FlappyTap");
		Assert.True(seagull.velocity.y > 5.5f);
		Assert.True(Engine.RunUntil(() => flappy.CurrentScore == 1, 2f));
		Engine.Run(0.3f);
		Assert.True(seagull.velocity.x > 0);
		Assert.Equal(2, flappy.Wall_Right.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.True(Engine.RunUntil(() => flappy.currentState == Flappy_Manager.ESTATE.GameOver, 3f));
		RewardsManager rewards = GameLogic.Instance.ManagerRewards;
		Assert.Equal(1, rewards.Flappy_ScoreBest);
		Assert.Equal(1.017, rewards.Flappy_Multiplier, 6);
		Assert.InRange(rewards.Flappy_RemainingTime, 10799, 10800);
		Assert.Contains(LocalNotifications.Scheduled, n => n.Id == ConfigFile.Notif_FlappyExpired && n.DelaySeconds == 10800);
		// taps are blocked for a second after the fall
		GameRun.Tap("btn_FlappyTap");
		Assert.Equal(Flappy_Manager.ESTATE.GameOver, flappy.currentState);
		Engine.Run(1f);
		Assert.Equal("1", GameRun.Shown("txt_HighScore"));
		Assert.Equal("x1.02", GameRun.Shown("txt_CurrentMultiplier"));

		// the same score again is no new best: the timer keeps running down
		GameRun.Tap("btn_FlappyTap");
		Assert.True(Engine.RunUntil(() => flappy.currentState == Flappy_Manager.ESTATE.GameOver, 4f));
		Assert.Equal(1, flappy.CurrentScore);
		Assert.InRange(rewards.Flappy_RemainingTime, 10790, 10798);

		GameRun.Tap("btn_FlappyClose");
		Engine.Run(2f);
		Assert.False(UI_Manager.MINIGAME_OPENED);
		Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Flappy_Scene").isLoaded);
	}

	[Fact]
	public void LoopyRoads_LapsScore_ACrashEndsWithDiamondsAndTheSpeedMultiplier()
	{
		GameRun.StartNamedPlayer();
		UI_Manager.Instance.ShowPanel(EPanelType.MINIGAMES);
		Engine.Run(0.1f);
		Assert.Equal("Loopy Roads - Unlock with the Racing Clicker", GameRun.Shown("txt_LoopyRoads"));
		GameRun.Tap("btn_LoopyRoads");
		Assert.False(UI_Manager.MINIGAME_OPENED);
		Clicker("Racing").LevelOwned = 1;
		Engine.Run(0.1f);
		GameRun.Tap("btn_LoopyRoads");
		Assert.True(Engine.RunUntil(() => GameObject.Find("btn_LoopyStart") != null, 5f));
		Engine.Run(1f);
		Loopy_GameLogic loopy = Loopy_GameLogic.Instance;

		GameRun.Tap("btn_LoopyStart");
		Assert.Equal(Loopy_GameLogic.STATE.RUNNING, loopy.CurrentState);
		Key(KeyCode.S, true);
		Assert.Equal(Loopy_GameLogic.SPEED_HIGHT, loopy.Car_Player.RotationSpeed);
		Key(KeyCode.S, false);
		Key(KeyCode.A, true);
		Assert.Equal(Loopy_GameLogic.SPEED_LOW, loopy.Car_Player.RotationSpeed);
		Key(KeyCode.A, false);
		Assert.Equal(Loopy_GameLogic.SPEED_MEDIUM, loopy.Car_Player.RotationSpeed);
		// the accelerator held down drives faster than driving on
		Transform car = loopy.Car_Player.transform;
		float angle = car.localRotation.eulerAngles.z;
		Engine.Run(0.2f);
		float cruised = (angle - car.localRotation.eulerAngles.z + 360) % 360;
		angle = car.localRotation.eulerAngles.z;
		Assert.True(Engine.Hold("btn_LoopyAccel", 0.2f));
		float accelerated = (angle - car.localRotation.eulerAngles.z + 360) % 360;
		Assert.True(accelerated > cruised * 1.5f, accelerated + " > " + cruised);
		Engine.Frame();
		Assert.Equal(Loopy_GameLogic.SPEED_MEDIUM, loopy.Car_Player.RotationSpeed);
		Assert.True(Engine.RunUntil(() => GameRun.Shown("txt_CurrentScore_Counter") == "1", 5f));

		// 24 more laps (72 s of driving), then drive on until an AI car hits
		for (int i = 0; i < 24; i++) loopy.OnLapScored();
		Assert.True(Engine.RunUntil(() => loopy.CurrentState == Loopy_GameLogic.STATE.GAMEOVER, 30f));
		double laps = double.Parse(GameRun.Shown("txt_CurrentScore_Counter"));
		Assert.InRange(laps, 25, 49);
		Assert.Equal(1, GameLogic.Instance.QtyDiamonds);
		RewardsManager rewards = GameLogic.Instance.ManagerRewards;
		Assert.Equal(1 + laps * 0.025, rewards.LoopyRoads_Multiplier, 6);
		Assert.Equal(18000, rewards.LoopyRoads_RemainingTime, 0);
		Assert.Equal(laps, TotPlayerPref.GetDouble("LoopHighScore"));
		Assert.Contains(LocalNotifications.Scheduled, n => n.Id == ConfigFile.Notif_RacingExpired && n.DelaySeconds == 18000);
		Engine.Run(1.1f);
		Assert.NotNull(GameRun.Shown("txtNewHighScore"));
		Assert.NotNull(GameObject.Find("btn_LoopyStart"));

		GameRun.Tap("btn_LoopyClose");
		Engine.Run(2f);
		Assert.False(UI_Manager.MINIGAME_OPENED);
		Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("LoopyRoads_Scene").isLoaded);
	}

	[Fact]
	public void Zombies_TheSkillSendsWalkers_ATapPaysAndCountsTheAchievement()
	{
		GameRun.StartNamedPlayer();
		ClickerSkill_Zombie skill = ClickerSkill_Zombie.Instance;
		Assert.Equal("Buy one to Learn Skill", Clicker("Zombie").txt_SpecialSkillInfo.text);
		Clicker("Zombie").LevelOwned = 1;
		Engine.Run(0.1f);
		Assert.True(skill.IsUnlocked);
		Assert.InRange(skill.dTimeToWave, 39, 80);
		skill.dTimeToWave = 0.1; // the wait for the first wave, shortened
		Engine.Run(2f);
		GameObject zombie = GameObject.Find("WalkingZombie(Clone)");
		Assert.True(zombie.transform.position.x > -6);

		double money = GameLogic.Instance.CurrentMoney;
		GameRun.Tap("WalkingZombie(Clone)");
		double paid = GameLogic.Instance.CurrentMoney - money;
		// tap power 1 x 3..4 x level 1..3 is below a second of earnings: 30..60% of a second is paid
		double eps = GameLogic.Instance.TotalEarningsPerSecond;
		Assert.True(eps > 12);
		Assert.InRange(paid, 0.3 * eps - 1e-6, 0.6 * eps + 1e-6);
		Assert.StartsWith("+", zombie.GetComponent<Zombie_WalkingZombie>().txtMoneyEarned.text);
		GameRun.Tap("WalkingZombie(Clone)"); // the next one: a dead zombie takes no tap
		OneInGameAchievement killed = AchievementsManager.Instance.Achievements.First(a => a.Type == EAchievementType.ZOMBIES_KILLED);
		Assert.Equal(2, killed.QtyCurrent);
	}

	[Fact]
	public void Skills_TheFortuneCatAutoTaps_TenCatsBringTheFantasyCat()
	{
		GameRun.StartNamedPlayer();
		ClickerSkill_Kitty kitty = ClickerSkill_Kitty.Instance;
		GameLogic.Instance.Player_MaxLevelReached = 2; // discovers the Cat clicker
		Clicker("Cat").LevelOwned = 1;
		Engine.Run(0.1f);
		Assert.Equal("Do 1000 more taps to Learn Skill", Clicker("Cat").txt_SpecialSkillInfo.text);
		TapManager.Instance.TapsTotalQty += 999; // 999 taps
		GameRun.Tap("TapArea");
		Engine.Run(0.1f);
		Assert.True(kitty.IsUnlocked);
		Assert.Equal("Fortune Cat LEARNED", Clicker("Cat").txt_SpecialSkillInfo.text);

		// the cat taps ten times a second for 15 s + 0.1 s a level
		GameRun.Tap("btn_FortuneCat");
		Assert.Equal("SKILL LEARNED!", GameRun.Shown("txtSkillTitle"));
		Assert.Equal(15.2, kitty.TotalBuffTime, 6);
		Assert.InRange(MoneyIn(1f), 7, 10); // a tap each 0.12 s: the timer is checked each 0.02 s step
		Assert.Equal(1, AchievementsManager.Instance.Achievements.First(a => a.Type == EAchievementType.TAPKITTY_DONE).QtyCurrent);

		// the Fantasy cat joins after ten cats with the Fantasy clicker owned: the first cat counted none
		Clicker("Fantasy").LevelOwned = 1;
		Engine.Run(0.1f);
		Assert.Equal("Invoke 10 FortuneCats to Unlock", Clicker("Fantasy").txt_SpecialSkillInfo.text);
		for (int i = 0; i < 9; i++) GlobalEventsDispatcher.Instance.Dispatch_EventFor_SpecialSkill(Clicker("Cat"));
		kitty.DurationToFinishTaps = 0; // the end of the first cat's 15 s
		Engine.Run(0.1f);
		Assert.False(kitty.bKatIsTapping);
		kitty.TimeToNotif = 0; // the next cat comes after 25..45 s
		Engine.Run(0.1f);
		GameRun.Tap("btn_FortuneCat");
		Assert.True(ClickerSkill_Fantasy.Instance.IsUnlocked);
		Assert.Equal("Fantasy Cat LEARNED", Clicker("Fantasy").txt_SpecialSkillInfo.text);
		Assert.InRange(MoneyIn(1f), 16, 20);
	}

	[Fact]
	public void Skills_CupCakeCoffeeCardsAndFlashSales_ApplyTheirTimedMultipliers()
	{
		GameRun.StartNamedPlayer();
		GameLogic logic = GameLogic.Instance;

		// Power CupCake: 50 collects on the Bakery clicker, then tap the bouncing cupcake
		Clicker("Bakery").QtyCollectsDone = 50;
		Engine.Run(0.5f);
		Assert.Equal("SKILL LEARNED!", GameRun.Shown("txtSkillTitle"));
		GameRun.Tap("PowerCupCake");
		Assert.Equal(1.2, logic.GlobalMultiplierUntilClose_Profits, 6);
		Assert.Equal(1.2, TapManager.Instance.TapPowerMultiplier_UntilClose, 6);
		Assert.Equal("Profits x1.2", GameRun.Shown("txtIcoEffectBuffPower"));
		Engine.Run(6.1f);
		Assert.Equal(1, logic.GlobalMultiplierUntilClose_Profits, 6);
		Assert.Equal(1, AchievementsManager.Instance.Achievements.First(a => a.Type == EAchievementType.MUSH_COLLECTED).QtyCurrent);

		// Coffee cards: 10 seagulls tapped with the Caffeine clicker owned; a picked card speeds time up
		ClickerSkill_Caffeine coffee = ClickerSkill_Caffeine.Instance;
		GlobalEventsDispatcher.Instance.Dispatch_SeagullTapped();
		Assert.Equal(-1500, coffee.CoffeeSeagullsDone); // not counted before the clicker is discovered
		Clicker("Caffeine").LevelOwned = 1;
		Engine.Run(0.1f);
		for (int i = 0; i < 10; i++) GlobalEventsDispatcher.Instance.Dispatch_SeagullTapped();
		Assert.True(coffee.IsUnlocked);
		coffee.dTimeToNotif = 0; // the card notice comes after 5..14 s
		Engine.Run(0.1f);
		GameRun.Tap("btn_CoffeeNotif");
		GameRun.Tap("btn_CoffeeCard2");
		Engine.Run(1.2f);
		GameRun.Tap("btn_CoffeeThanks");
		double accel = 1 / logic.GlobalMultiplierUntilClose_Speed;
		Assert.Contains(accel, new[] { 1.5, 2, 2.5 });
		Assert.Equal("Time x" + accel, GameRun.Shown("txtEffectValue"));
		Assert.Equal(1, AchievementsManager.Instance.Achievements.First(a => a.Type == EAchievementType.COFFEE_CARDS).QtyCurrent);
		Engine.Run(10.1f);
		Assert.Equal(1, logic.GlobalMultiplierUntilClose_Speed, 6);

		// Flash sales: from 5 prestiges, costs x0.7 for 7 s
		ClickerSkill_Magnate magnate = ClickerSkill_Magnate.Instance;
		PrestigeManager.Instance.PrestigesQty = 4;
		Engine.Run(0.1f);
		Assert.False(magnate.IsUnlocked);
		PrestigeManager.Instance.PrestigesQty = 5;
		Engine.Run(0.1f);
		magnate.dTimeToSale = 0; // the first sale comes after 40..80 s
		Engine.Run(0.1f);
		Assert.Equal(0.7, logic.GlobalMultiplierUntilClose_Costs, 6);
		Assert.Equal("FLASH SALE 30% OFF", magnate.txtSaleLabel.text);
		Engine.Run(7f);
		Assert.Equal(1, logic.GlobalMultiplierUntilClose_Costs, 6);
	}

	[Fact]
	public void Skills_HeroesMathsTubersAndComingSoon_UnlockOnTheirRules()
	{
		GameRun.StartNamedPlayer();

		// Heroes: critical taps while the max level is 6 or more, 1% + 1% each 20 levels owned
		Clicker("Heroes").LevelOwned = 40;
		Engine.Run(0.1f);
		Assert.Equal("Reach Player Level 6 to Learn Skill", Clicker("Heroes").txt_SpecialSkillInfo.text);
		Assert.Equal(0, TapManager.Instance.TapCriticalChange);
		GameLogic.Instance.Player_MaxLevelReached = 6;
		Engine.Run(0.1f);
		Assert.Equal(3, TapManager.Instance.TapCriticalChange);

		// Maths: learned with the first level bought; each boost speeds all clickers by 5%
		Clicker("Maths").LevelOwned = 1;
		Clicker("Maths").Qty_Boosts_Done = 4;
		Engine.Run(0.1f);
		Assert.Equal(0.9, ClickerSkill_Maths.Instance.Maths_MultiplierSpeed, 6);
		Assert.Equal("All Clickers Speed +20%", Clicker("Maths").txt_SpecialSkillInfo.text);
		Assert.True(TotSaver.LoadBoolean("SkillMathUnlock", true, false));

		// Tubers: 5 videos after discovery; then each video banks a diamond, collected with a tap
		ClickerSkill_Tubers tubers = ClickerSkill_Tubers.Instance;
		Clicker("Tubers").LevelOwned = 1;
		Engine.Run(0.1f);
		for (int i = 0; i < 5; i++)
		{
			AdsManager.Instance.ShowAdRewarded("Test");
			Engine.Run(0.5f);
		}
		Assert.True(tubers.IsUnlocked);
		Assert.Equal(0, tubers.qtyDiamondsToCollect);
		GameRun.Tap("btn_Tuber"); // nothing to collect: the skill's info
		Assert.Equal("SPECIAL SKILL", GameRun.Shown("txtSkillTitle"));
		AdsManager.Instance.ShowAdRewarded("Test");
		Engine.Run(0.5f);
		Assert.Equal("1", GameRun.Shown("txtQtyCollect"));
		double diamonds = GameLogic.Instance.QtyDiamonds;
		int onServer = PlayFabDataManager.Instance.Diamonds_On_Server;
		GameRun.Tap("btn_Tuber");
		Engine.Run(3f);
		Assert.Equal(diamonds + 1, GameLogic.Instance.QtyDiamonds);
		// the server has them too, so the start's sync keeps them
		Assert.Equal(onServer + 1, PlayFabDataManager.Instance.Diamonds_On_Server);
		Assert.Equal(0, TotPlayerPref.GetDouble("SkillTuber_QtyDiamonds"));

		// Racing's skill is its mini game; the skills still to come say so
		Clicker("Racing").LevelOwned = 1;
		Engine.Run(0.1f);
		Assert.Equal("Play Mini Game to Earn Multiplier", Clicker("Racing").txt_SpecialSkillInfo.text);
		Assert.Equal("Coming Soon", Clicker("Evolution").txt_SpecialSkillInfo.text);
	}

	[Fact]
	public void Skins_UnlockByLevelPrestigeOrSecret_AreBoughtWithDiamonds_SelectedAndApplied()
	{
		GameRun.StartNamedPlayer();
		OneSkinSelectorContainer apprentice = SkinsManager.Instance.SkinsSelectorBySkinID["Apprentice"];
		Assert.Equal("Unlock at \n Level 10", apprentice.txtUnlockAt.text);
		Assert.Equal("SECRET SKIN", SkinsManager.Instance.SkinsSelectorBySkinID["Ameli"].txtUnlockAt.text);
		Assert.False(TapSkin("Apprentice", "btn_Buy"));
		GameLogic.Instance.Player_MaxLevelReached = 10;
		Engine.Run(0.1f);
		Assert.Equal("Tap Power x1.5", apprentice.txtAbility.text);
		Assert.Equal("100", apprentice.txtCost.text);
		Assert.False(apprentice.btn_NoBtn_Selected.gameObject.activeSelf);	// not bought: not "Selected"
		Assert.False(TapSkin("Apprentice", "btn_Buy")); // no diamonds: the button takes no tap

		GameLogic.Instance.AddDiamonds(100);
		Engine.Run(0.1f);
		Assert.True(TapSkin("Apprentice", "btn_Buy"));
		Assert.Equal("Tap Power x1.5", GameRun.Shown("txtPopUp_Ability"));
		GameLogic.Instance.AddDiamonds(-1, true); // one diamond short while the popup shows: refused
		GameRun.Tap("btn_BuySkin");
		Assert.False(apprentice.MySkin.Adquired);
		GameLogic.Instance.AddDiamonds(1, true);
		GameRun.Tap("btn_BuySkin");
		Assert.True(apprentice.MySkin.Adquired);
		Assert.Equal(0, GameLogic.Instance.QtyDiamonds);
		Assert.Same(apprentice, SkinsManager.Instance.SelectedSkinContainer);
		Assert.Equal("Apprentice", TotSaver.LoadString("SelectedSkin", true, ""));
		Assert.True(TotSaver.LoadBoolean("SkinApprentice_Adquired", true, false));
		Engine.Run(0.1f);
		Assert.Equal(1.5, MoneyOfATap(), 6);

		// Master is owned: select it back, the tap is 1 again
		Assert.True(TapSkin("Master", "btn_Select"));
		Engine.Run(0.1f);
		Assert.Equal("Master", TotSaver.LoadString("SelectedSkin", true, ""));
		Assert.Equal(1, MoneyOfATap(), 6);

		// Sensei unlocks at 3 prestiges and speeds the clickers up (x0.8 of their time)
		PrestigeManager.Instance.PrestigesQty = 3;
		GameLogic.Instance.AddDiamonds(500);
		Engine.Run(0.1f);
		double speed = GameLogic.Instance.GlobalMultiplierCalculated_Speed;
		Assert.True(TapSkin("Sensei", "btn_Buy"));
		GameRun.Tap("btn_BuySkin");
		Engine.Run(0.1f);
		Assert.Equal(0.8 * speed, GameLogic.Instance.GlobalMultiplierCalculated_Speed, 6);

		// a secret skin: Ameli at a billion
		GameLogic.Instance.AddMoney(1e9);
		Engine.Run(0.1f);
		Assert.True(SkinsManager.Instance.SkinsSelectorBySkinID["Ameli"].MySkin.Unlocked);
		Assert.True(SkinsManager.Instance.FlagNewUnlockedSkin);
	}

	[Fact]
	public void Worlds_AnUnlockedWorldIsSelected_ALockedOneIgnored()
	{
		GameRun.StartNamedPlayer();
		Assert.Equal("1", WorldsManager.Instance.SelectedWorldID);
		Assert.Equal("Unlock at | Level 10", GameRun.Shown("World_2/txtName"));
		GameRun.Tap("World_2");
		Assert.Equal("1", WorldsManager.Instance.SelectedWorldID);

		GameLogic.Instance.Player_MaxLevelReached = 10;
		Engine.Run(0.1f);
		Assert.Equal("Idle Island", GameRun.Shown("World_2/txtName"));
		GameRun.Tap("World_2");
		Assert.Equal("2", WorldsManager.Instance.SelectedWorldID);
		Assert.Equal("2", TotSaver.LoadString("SelectedWorld", true, ""));
		Assert.True(GameObject.Find("World_2").transform.Find("icoSelected").gameObject.activeSelf);
		Assert.False(GameObject.Find("World_1").transform.Find("icoSelected").gameObject.activeSelf);
	}

	[Fact]
	public void Effects_TheTapPopupsOfTheStart_RiseFromWhereTheyWereShown()
	{
		GameRun.Launch(GameRun.NewDataFolder());
		// the effects manager shows 200 tap popups out of sight as it wakes, so that later taps reuse them
		Assert.True(Engine.RunUntil(() => GameObject.Find("Prefab_TapSparks001") != null, 30f));
		Engine.Run(0.5f);
		Transform popup = GameObject.Find("Prefab_TapSparks001").transform;
		Assert.True(popup.position.x < -10000 && popup.position.y < -10000, popup.position.ToString());
	}

	// Taps a button of a skin's card (the cards are copies, their buttons share names); false if it took no tap.
	static bool TapSkin(string skin, string button)
	{
		GameObject go = SkinsManager.Instance.SkinsSelectorBySkinID[skin].transform.Find("ContainerUnlocked/" + button).gameObject;
		bool hit = go.activeInHierarchy && Engine.Tap(go);
		Engine.Frame();
		return hit;
	}

	static double MoneyOfATap()
	{
		double money = GameLogic.Instance.CurrentMoney;
		GameRun.Tap("TapArea");
		return GameLogic.Instance.CurrentMoney - money;
	}

	// Money earned in that many seconds.
	static double MoneyIn(float seconds)
	{
		double money = GameLogic.Instance.CurrentMoney;
		Engine.Run(seconds);
		return GameLogic.Instance.CurrentMoney - money;
	}

	static OneClickerGame Clicker(string avatar)
	{
		return GameLogic.Instance.AllClickers.First(c => c.AvatarImage == avatar);
	}

	// Presses or releases a key and runs two frames (the game reads it in one, the car turns in the next).
	static void Key(KeyCode key, bool down)
	{
		if (down) Engine.PressKey(key); else Engine.ReleaseKey(key);
		Engine.Frame();
		Engine.Frame();
	}
}
