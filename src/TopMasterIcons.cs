using UnityEngine;

/// <summary>
/// Master icons over the level bar. While the bar fills, cont_Leveling shows; when the last
/// sublevel of a level is full, cont_MustTap shows the sign, and tapping it levels the player up.
/// </summary>
public class TopMasterIcons : MonoBehaviour
{
	public static TopMasterIcons Instance;

	public GameObject cont_Leveling;
	public GameObject cont_MustTap;
	// Inside cont_MustTap.
	public tk2dUIItem btn_TapToLevelUp;

	// Instance is needed before Initialize: the offline earnings can fill the bar first.
	void Awake()
	{
		Instance = this;

		btn_TapToLevelUp.sendMessageTarget = gameObject;
		btn_TapToLevelUp.SendMessageOnClickMethodName = "OnClick_LevelUp";

		cont_MustTap.SetActive(false);
	}

	public void Initialize()
	{
		Show_Containers();
	}

	public void OnBar_Finished()
	{
		Show_Containers();
	}

	public void OnClick_LevelUp()
	{
		// Only the full bar levels up from here.
		if (!GameLogic.Instance.bMustTapLevelUp)
			return;

		GameLogic.Instance.LevelUp();
		Show_Containers();
	}

	void Show_Containers()
	{
		cont_Leveling.SetActive(!GameLogic.Instance.bMustTapLevelUp);
		cont_MustTap.SetActive(GameLogic.Instance.bMustTapLevelUp);
	}
}
