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
		var tabs = new (string tab, EPanelType type, UIPanel panel)[]
		{
			("btnShowPanel_Cards", EPanelType.CARDS, ui.Panel_Cards),
			("btnShowPanel_Minions", EPanelType.MINIONS, ui.Panel_Minions),
			("btnShowPanel_Player", EPanelType.PLAYER, ui.Panel_Player),
			("btnShowPanel_MiniGames", EPanelType.MINIGAMES, ui.Panel_MiniGames),
			("btnShowPanel_Perks", EPanelType.PERKS, ui.Panel_Perks),
		};
		Assert.All(tabs, t => Assert.False(t.panel.Container.activeSelf));

		foreach (var t in tabs)
		{
			GameRun.Tap(t.tab);
			Assert.Equal(t.type, ui.CurrentPanelType);
			// only the chosen panel is open, and its tab stands taller
			Assert.All(tabs, o => Assert.Equal(o.panel == t.panel, o.panel.Container.activeSelf));
			Assert.Equal(150f, GameObject.Find(t.tab).GetComponent<btnShowPanel>().TabBackground.dimensions.y);
		}

		GameRun.Tap("btnShowPanel_Perks");
		Assert.Equal(EPanelType.NONE, ui.CurrentPanelType);
		Assert.False(ui.Panel_Perks.Container.activeSelf);
		GameRun.Tap("btnShowPanel_Perks");
		Assert.True(ui.Panel_Perks.Container.activeSelf);
		Assert.DoesNotContain(Engine.Exceptions, e => e.Contains("btnShowPanel") || e.Contains("UIPanel"));
	}

	[Fact]
	public void J34_PlayerPanel_ShowsLevelTapEarningsSkinTeamAndPrestige()
	{
		GameRun.StartNewPlayer();
		Assert.Null(GameRun.Shown("txtTapPower"));

		GameRun.Tap("btnShowPanel_Player");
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
		GameRun.Tap("btnShowPanel_Player");
		Assert.True(Engine.RunUntil(() => GameRun.Shown("txtTeamMustSelect") != null, 5f));
		Assert.Null(GameRun.Shown("txtTeamLocked"));
		Assert.Equal("1", GameRun.Shown("txtPrestigesQty"));
		Assert.StartsWith("Reach Money", GameRun.Shown("txtMaster_CannotPrestige"));
		Assert.False(UIPanel_Player.Instance.btn_OpenPrestige.Interactable);
	}

	[Fact]
	public void J35_OptionsToggles_SwitchAndAreRememberedAcrossARestart()
	{
		string folder = GameRun.StartNamedPlayer();
		GameRun.Tap("btnOptions");
		Assert.Equal("v1.0.0 alpha", GameRun.Shown("txtGameVersion"));
		Assert.Equal(PlayFabManager.Instance.PlayFabId, GameRun.Shown("txtPlayfabId"));
		Assert.False(string.IsNullOrEmpty(PlayFabManager.Instance.PlayFabId));
		Assert.Equal("Music On", GameRun.Shown("btnMusicOnOff/txtLabel"));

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
		GameRun.Tap("btnSoundOnOff");
		Assert.True(SoundManager.Instance.SoundEnabled);
	}
}
