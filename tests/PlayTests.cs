using System.Linq;
using UnityEngine;
using Xunit;

// Mini-games (circus, Flappy Seagull, Loopy Roads), the clicker skills, skins and worlds.
public class PlayTests
{
	[Fact]
	public void Circus_FeedTheClownFor30Seconds_AppliesTheMultiplierFor6Hours()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		GameRun.StartNamedPlayer();
		System.Console.WriteLine("start " + sw.ElapsedMilliseconds);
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
		Assert.Equal("30 secs", GameRun.Shown("txt_TimeToFinish"));
		for (int i = 0; i < 20; i++)
		{
			GameRun.Tap("CircusTapSensor");
			Engine.Run(0.1f);
		}
		Assert.Equal("28 secs", GameRun.Shown("txt_TimeToFinish"));
		// the rest of the 30 seconds, shortened
		Circus_UI.Instance.SecodsToFinish = 2;
		System.Console.WriteLine("taps " + sw.ElapsedMilliseconds);
		Assert.True(Engine.RunUntil(() => GameObject.Find("btn_CircusFinish") != null, 40f));
		System.Console.WriteLine("end " + sw.ElapsedMilliseconds);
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
}
