using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Links each clicker to the special skill of its AvatarImage, starts the skills and shows the
/// skill info popup.
/// </summary>
public class ClickerSkillsManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkillsManager Instance;
	void Awake()
	{
		Instance = this;
	}
	#endregion

	/// <summary>
	/// Only clickers whose AvatarImage has a skill object get an entry; the indexer throws for the
	/// others.
	/// </summary>
	public Dictionary<OneClickerGame, ClickerSkillBase> SkillsByClicker;

	[Header("Skill Info PopUp")]
	public GameObject PopUp_SkillInfo;
	public tk2dSprite spSkillIcon;
	public TMPro.TextMeshPro txtSkillTitle;
	public TMPro.TextMeshPro txtSkillName;
	public TMPro.TextMeshPro txtSkillDescription;

	//*****************************************************************
	/// <summary>
	/// Needs the clickers created and loaded: each skill reads its clicker's saved state as it
	/// starts.
	/// </summary>
	public void Initialize()
	{
		PopUp_SkillInfo.SetActive(false);

		SkillsByClicker = new Dictionary<OneClickerGame, ClickerSkillBase>();

		foreach (OneClickerGame Clicker in GameLogic.Instance.AllClickers)
		{
			ClickerSkillBase Skill = GetSkillFor(Clicker.AvatarImage);
			if (null == Skill)
			{
				continue;
			}

			Skill.Initialize(Clicker);
			SkillsByClicker.Add(Clicker, Skill);
		}
	}

	//*****************************************************************
	/// <summary>
	/// The skill object of each clicker avatar. Cat and Bakery carry the Fortune Cat and the Power
	/// CupCake; every other skill shares its name with its clicker's avatar.
	/// </summary>
	ClickerSkillBase GetSkillFor(string AvatarImage)
	{
		switch (AvatarImage)
		{
		case "Cat":			return ClickerSkill_Kitty.Instance;
		case "Bakery":		return ClickerSkill_Pie.Instance;
		case "Caffeine":	return ClickerSkill_Caffeine.Instance;
		case "Magnate":		return ClickerSkill_Magnate.Instance;
		case "Zombie":		return ClickerSkill_Zombie.Instance;
		case "Maths":		return ClickerSkill_Maths.Instance;
		case "Heroes":		return ClickerSkill_Heroes.Instance;
		case "Racing":		return ClickerSkill_Racing.Instance;
		case "Tubers":		return ClickerSkill_Tubers.Instance;
		case "Fantasy":		return ClickerSkill_Fantasy.Instance;
		case "Evolution":	return ClickerSkill_Evolution.Instance;
		case "Galaxy":		return ClickerSkill_Galaxy.Instance;
		case "GameDev":		return ClickerSkill_GameDev.Instance;
		case "IdleOfIdles":	return ClickerSkill_IdleOfIdles.Instance;
		case "Martial":		return ClickerSkill_Martial.Instance;
		case "Music":		return ClickerSkill_Music.Instance;
		case "Social":		return ClickerSkill_Social.Instance;
		case "Sports":		return ClickerSkill_Sports.Instance;
		}
		return null;
	}

	//*****************************************************************
	/// <summary>
	/// JustLearned shows the popup as a newly learned skill; otherwise it only tells what the
	/// skill does, or what it still needs while locked.
	/// </summary>
	public void ShowSkillInfoPopUp(OneClickerGame Clicker, bool JustLearned = false)
	{
		ClickerSkillBase Skill = SkillsByClicker[Clicker];

		txtSkillTitle.text = JustLearned ? "SKILL LEARNED!" : "SPECIAL SKILL";
		txtSkillName.text = Clicker.SpecialSkillName;
		spSkillIcon.SetSprite("SkillIco_" + Clicker.AvatarImage);

		if (Skill.IsUnlocked)
		{
			txtSkillDescription.text = Clicker.SpecialSkillDescription.Replace("*", "\n");
		}
		else
		{
			txtSkillDescription.text = Skill.txtRequirementDescription;
		}

		PopUp_SkillInfo.SetActive(true);
		ToolBox.TweenLocalScale_XY_PopUps(PopUp_SkillInfo, .5f);
	}

	public void OnClick_CloseSkillInfo()
	{
		PopUp_SkillInfo.SetActive(false);
	}
}
