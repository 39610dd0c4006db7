/*
 * Keeps the static Instance set in Awake and, once Inited, refreshes the special-skill label every
 * frame. The label reads the skill name with LEARNED when IsUnlocked is true, and Coming Soon
 * otherwise.
 */
using UnityEngine;

public class ClickerSkill_IdleOfIdles : ClickerSkillBase 
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_IdleOfIdles Instance;
	void Awake() 
	{
		Instance = this;
	}
	#endregion 

	//*******************************************************
	void UpdateMyClickerDataBar()
	{
		if( IsUnlocked )
			MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
		else 
			MyClickerGame.txt_SpecialSkillInfo.text = "Coming Soon";
	}

	//*******************************************************
	void Update () 
	{
		if( !Inited )
			return;
	
		UpdateMyClickerDataBar( );
	}
}
