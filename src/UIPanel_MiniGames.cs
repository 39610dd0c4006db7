using TMPro;
using UnityEngine;

/// <summary>
/// Mini games panel: the entries that open Flappy and Loopy Roads. Flappy opens at max level
/// ConfigFile.MINIGAME_FLAPPY_UNLOCK_AT_LVL; Loopy Roads is the perk of the Racing clicker, so it
/// opens once that skill is unlocked.
/// </summary>
public class UIPanel_MiniGames : UIPanel
{
	public static UIPanel_MiniGames Instance;

	public tk2dUIItem btn_Flappy;
	public TextMeshPro txt_Flappy;

	public tk2dUIItem btn_LoopyRoads;
	public TextMeshPro txt_LoopyRoads;

	void Awake()
	{
		Instance = this;

		btn_Flappy.sendMessageTarget = gameObject;
		btn_Flappy.SendMessageOnClickMethodName = "OnClick_Flappy";
		btn_LoopyRoads.sendMessageTarget = gameObject;
		btn_LoopyRoads.SendMessageOnClickMethodName = "OnClick_LoopyRoads";
	}

	public void Initialize()
	{
		Update_Entries();
	}

	public override void Show(bool WithTween = true)
	{
		base.Show(true);
		Update_Entries();
	}

	void Update()
	{
		if (Container.activeSelf)
			Update_Entries();
	}

	bool Flappy_IsUnlocked()
	{
		return GameLogic.Instance.Player_MaxLevelReached >= ConfigFile.MINIGAME_FLAPPY_UNLOCK_AT_LVL;
	}

	bool LoopyRoads_IsUnlocked()
	{
		return null != ClickerSkill_Racing.Instance && ClickerSkill_Racing.Instance.IsUnlocked;
	}

	void Update_Entries()
	{
		if (Flappy_IsUnlocked())
			txt_Flappy.text = "Flappy Seagull - Play";
		else
			txt_Flappy.text = "Flappy Seagull - Unlock at Level " + ConfigFile.MINIGAME_FLAPPY_UNLOCK_AT_LVL;

		if (LoopyRoads_IsUnlocked())
			txt_LoopyRoads.text = "Loopy Roads - Play";
		else
			txt_LoopyRoads.text = "Loopy Roads - Unlock with the Racing Clicker";
	}

	/// <summary>
	/// The panel closes before the curtain comes down, so it is not open behind the mini game.
	/// </summary>
	public void OnClick_Flappy()
	{
		if (!Flappy_IsUnlocked())
			return;

		Hide();
		UI_Manager.Instance.Open_Flappy();
	}

	public void OnClick_LoopyRoads()
	{
		if (!LoopyRoads_IsUnlocked())
			return;

		Hide();
		UI_Manager.Instance.Open_LoopyRoads();
	}
}
