/*
 * Registers itself as the static Instance in Awake and, once Inited, rewrites this clicker's
 * special-skill label every frame. It shows the skill name with LEARNED when IsUnlocked is true,
 * and Coming Soon otherwise.
 */
using UnityEngine;

public class ClickerSkill_GameDev : ClickerSkillBase 
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_GameDev Instance;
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
