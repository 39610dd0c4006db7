/*
 * Unlocks the first time this clicker is bought. From then on, each frame turns its boost count
 * into a speed factor, Maths_MultiplierSpeed, and shows that bonus as a percentage on the label.
 */
using UnityEngine;

public class ClickerSkill_Maths : ClickerSkillBase 
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_Maths Instance;
	void Awake() 
	{
		Instance = this;

		Maths_MultiplierSpeed = 1;

		IsUnlocked = TotSaver.LoadBoolean("SkillMathUnlock", true, false);
	}
	#endregion 

	public double Maths_MultiplierSpeed = 1;

	//*******************************************************
	void UpdateMyClickerDataBar()
	{
		// Reset every frame, so the factor stays at 1 while the skill is locked.
		Maths_MultiplierSpeed 						= 1;
		MyClickerGame.txt_SpecialSkillInfo.text 	= "Buy one to Unlock";

		if( !IsUnlocked )
		{
			if( MyClickerGame.LevelOwned > 0 )
			{
				Unlock();
				TotSaver.SaveBoolean("SkillMathUnlock", true);
				ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame,true);
			}

			return;
		}

		double Mybonus = MyClickerGame.Qty_Boosts_Done * 5;
		MyClickerGame.txt_SpecialSkillInfo.text = "All Clickers Speed +"+ Mybonus + "%";

		// Each boost subtracts 0.025 from the factor and adds 5% to the label: 10 boosts give 0.75
		// and +50%. At 20 boosts the factor reaches the 0.5 floor and the label shows +100% (Max).
		double Div  	= 1 - ( MyClickerGame.Qty_Boosts_Done * 0.025 );
		if( Div <= 0.5 ) 
		{
			Div = 0.5; 
			MyClickerGame.txt_SpecialSkillInfo.text = "All Clickers Speed +100% (Max)";
		}

		Maths_MultiplierSpeed 			= Div; 			
	}

	//*******************************************************
	void Update () 
	{
		if( !Inited )
			return;

		UpdateMyClickerDataBar( );
	}
}
