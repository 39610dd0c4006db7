/*
 * Unlocks when the player's highest reached level meets a threshold. While unlocked, it writes a
 * level-based critical chance into TapManager every frame. While locked, it shows the requirement
 * on the label and forces that chance to zero.
 */
using UnityEngine;

public class ClickerSkill_Heroes : ClickerSkillBase 
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_Heroes Instance;
	void Awake() 
	{
		Instance = this;
	}
	#endregion 

	public static double LVL_TO_REACH_TO_UNLOCK = 6;
	public double CurrentCriticalChance = 0;

	//*****************************************************************
	public override void StartWorking()
	{
		base.StartWorking();
	}

	//*******************************************************
	void UpdateMyClickerDataBar()
	{
		// Recomputed every frame, so IsUnlocked follows Player_MaxLevelReached rather than staying
		// latched; with the threshold at 6, a player whose best level is 5 stays locked.
		IsUnlocked = GameLogic.Instance.Player_MaxLevelReached >= LVL_TO_REACH_TO_UNLOCK;

		if( IsUnlocked )
			MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
		else 
		{
			txtRequirementDescription = "Reach Player Level "+LVL_TO_REACH_TO_UNLOCK+" to Learn Skill";
			MyClickerGame.txt_SpecialSkillInfo.text = txtRequirementDescription;
		}
	}


	//*******************************************************
	void Update () 
	{
		if( !Inited )
			return;
	
		UpdateMyClickerDataBar();

		if( IsUnlocked )
		{
			// Example: LevelOwned 40 gives 1 + 40 / 20 = 3, which becomes TapManager's critical
			// chance.
			CurrentCriticalChance = 1 + MyClickerGame.LevelOwned / 20 ; 
			 
			TapManager.Instance.TapCriticalChange = CurrentCriticalChance;
		}
		else 
		{
			TapManager.Instance.TapCriticalChange = 0;
		}
	}
}
