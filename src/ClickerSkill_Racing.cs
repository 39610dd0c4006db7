/*
 * Registers its Instance in Awake and, each frame once Inited, unlocks and starts working as soon
 * as one level is owned. After that, the label prompts the player to play the mini game for a
 * multiplier.
 */
using UnityEngine;

public class ClickerSkill_Racing : ClickerSkillBase 
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_Racing Instance;
	void Awake() 
	{
		Instance = this;
	}
	#endregion 


	//*******************************************************
	void UpdateMyClickerDataBar()
	{
		if( IsUnlocked )
			MyClickerGame.txt_SpecialSkillInfo.text = "Play Mini Game to Earn Multiplier";
		else 
		{
			if( MyClickerGame.LevelOwned >= 1 )
			{
				Unlock();
				StartWorking();
			}
		}
	}

	//*******************************************************
	void Update () 
	{
		if( !Inited )
			return;
	
		UpdateMyClickerDataBar();
	}
}
