using UnityEngine;

/// <summary>
/// In-game toast for boosts: shows an icon and a text for a few seconds. A new toast replaces the
/// one on screen and restarts its time.
/// </summary>
public class NotificationPopUp : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static NotificationPopUp Instance;
	void Awake()
	{
		Instance = this;

		Container.SetActive(false);
	}
	#endregion

	public static float SECONDS_SHOWN = 3f;

	public GameObject Container;
	public tk2dSprite spIcon;
	public TMPro.TextMeshPro txtMessage;

	//*****************************************************************
	/// <summary>
	/// A boost of the tap power.
	/// </summary>
	public void ShowForTap(string Text)
	{
		Show("IconNotifyProfits_Tap", Text);
	}

	/// <summary>
	/// A boost of one clicker's profits or speed.
	/// </summary>
	public void ShowClickerOnly(OneClickerGame Clicker, string Text)
	{
		Show("IconNotifyProfits_" + Clicker.AvatarImage, Text);
	}

	/// <summary>
	/// A boost of every clicker.
	/// </summary>
	public void ShowForAll(string Text)
	{
		Show("IconNotifyProfits_All", Text);
	}

	/// <summary>
	/// A boost of one clicker's special skill.
	/// </summary>
	public void ShowSpecificSkill(OneClickerGame Clicker, string Text)
	{
		Show("SkillIco_" + Clicker.AvatarImage, Text);
	}

	//*****************************************************************
	void Show(string IconName, string Text)
	{
		spIcon.SetSprite(IconName);
		txtMessage.text = Text;

		CancelInvoke("Hide");
		Container.SetActive(true);
		ToolBox.TweenLocalScale_XY_PopUps(Container, .5f);

		Invoke("Hide", SECONDS_SHOWN);
	}

	void Hide()
	{
		Container.SetActive(false);
	}
}
