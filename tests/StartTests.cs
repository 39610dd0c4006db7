/*
 * Drives the whole game start through the GameRun helpers, which tap named objects, read their
 * shown text and relaunch against a data folder. It then checks the HUD, the name rules, and that
 * a saved game comes back after a restart.
 */
using UnityEngine;
using Xunit;

// The start: loader, login, version check, disclaimer, GameLogic INITED, the name chain, and a restart.
public class StartTests
{
	[Fact]
	public void FirstStart_ReachesInitedWithTheHud()
	{
		GameRun.StartNewPlayer();

		Assert.True(PlayFab.PlayFabClientAPI.IsClientLoggedIn());
		Assert.Equal("Level 1", GameRun.Shown("txt_PlayerLevel"));
		Assert.Equal("0.00", GameRun.Shown("txt_CurrentMoney"));
		// a new player is shown the start of the story
		Assert.NotNull(GameRun.Shown("Story_Level1/txtStory"));
	}

	[Fact]
	public void Name_NeedsFourLettersOrNumbers()
	{
		GameRun.StartNewPlayer();
		GameRun.ReadStoryAndTutorial();

		// "Bob" fails the four-character minimum before "Bob!" fails the character check; no
		// UserName key is stored until a valid name passes.
		Engine.Type("InputName", "Bob");
		GameRun.Tap("btn_NameOk");
		Assert.Equal("At least 4 letters/numbers. You can do it.", GameRun.Shown("txtError"));
		Engine.Type("InputName", "Bob!");
		GameRun.Tap("btn_NameOk");
		Assert.Equal("Only Letters and Numbers", GameRun.Shown("txtError"));
		Assert.False(TotPlayerPref.HasKey("UserName"));

		Engine.Type("InputName", "Bob4");
		GameRun.Tap("btn_NameOk");
		Assert.Equal("Bob4", TotPlayerPref.GetString("UserName"));
		Assert.Equal("Bob4", GameLogic.Instance.PlayerUserName);
	}

	[Fact]
	public void Restart_ReloadsTheSavedGame()
	{
		string folder = GameRun.StartNamedPlayer("Tester");
		// Each tap on a new game adds 1, so five taps give 5.
		for (int i = 0; i < 5; i++) GameRun.Tap("TapArea");
		Assert.Equal(5, GameLogic.Instance.CurrentMoney);
		Engine.Quit();

		// Relaunching with the folder StartNamedPlayer returned reads the same save.
		GameRun.Launch(folder);
		GameRun.CloseDisclaimerAndWait();
		Assert.Equal(5, GameLogic.Instance.CurrentMoney);
		Assert.Equal("Tester", GameLogic.Instance.PlayerUserName);
		Assert.Equal("5.00", GameRun.Shown("txt_CurrentMoney"));
	}
}
