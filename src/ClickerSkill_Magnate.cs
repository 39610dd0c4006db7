/*
 * Runs periodic flash sales once enough prestiges are done. When a countdown expires, GoOnSale
 * multiplies GameLogic's global cost multiplier by a discount factor; FinishSale later divides the
 * same factor back out and rearms the countdown. Update drives the label, the unlock check and
 * whichever timer bIsSaleOn selects. The unlock is persisted through TotSaver and loaded in Start.
 */
using UnityEngine;

public class ClickerSkill_Magnate : ClickerSkillBase 
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_Magnate Instance;
	void Awake() 
	{
		Instance 			= this;

		bIsSaleOn 			= false;

		goSignalContainer.SetActive(false);

		// A huge placeholder delay; StartWorking replaces it with a random 40 to 79 seconds.
		dTimeToSale 		= 65465465;
		iQtySales 			= 0;
	}
	#endregion 

	public static double SALE_DURATION_BASE = 7;
	public static double QTY_PRESTIGES_TO_UNLOCK = 5;

	public GameObject goSignalContainer;

	public tk2dSprite spSignalSale;
	public tk2dTextMesh txtSaleLabel;

	public tk2dUIProgressBar progressBuffDuration;

	public bool bIsSaleOn 				= false;
	public double dTimeToSale 			= 0;
	public double dTimeOnSale 			= 0;
	public int CurrentSale 				= 0;
	public double dCurrentCostMultiplier = 1;

	int iQtySales = 0;

	//*****************************************************************
	void Start()
	{
		IsUnlocked = TotSaver.LoadBoolean("SkillUnlockedMagnate", true, false);
	}

	//*****************************************************************
	public override void StartWorking()
	{
		base.StartWorking();

		bIsSaleOn = false;

		dCurrentCostMultiplier 	= 1;

		dTimeToSale 		= Random.Range(40,80);
	}

	//*****************************************************************
	public void GoOnSale()
	{
		iQtySales 	= TotPlayerPref.GetInt("iQtySales",0);

		GlobalEventsDispatcher.Instance.Dispatch_EventFor_SpecialSkill(MyClickerGame);

		bIsSaleOn = true;

		// iQtySales is read from and written to prefs, so the info popup appears only for the very
		// first sale.
		if( iQtySales <= 0 )
		{
			ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame,true);
			iQtySales++;
			TotPlayerPref.SetInt("iQtySales",iQtySales);
		}

		dTimeOnSale		= SALE_DURATION_BASE;
		CurrentSale 	= Random.Range(3,7);

		// The discount ends up as 3 steps, or 4 steps when the skill booster multiplier is exactly
		// 2; each step is worth 10%.
		CurrentSale = 3;
		double HasBooster = ClickersBoost_Data.Instance.GetCurrent_Skill_Multiplier(MyClickerGame);
		if( HasBooster == 2 )
			CurrentSale = 4;

		txtSaleLabel.text = "FLASH SALE "+(CurrentSale*10).ToString()+"% OFF";
		// Example: a CurrentSale of 3 shows 30% OFF and sets the factor to 1 - 0.3 = 0.7, cutting
		// all costs by 30% until FinishSale.
		dCurrentCostMultiplier = ( 1 - ( CurrentSale / 10d ) );

		GameLogic.Instance.GlobalMultiplierUntilClose_Costs *= dCurrentCostMultiplier;

		goSignalContainer.SetActive(true);

		spSignalSale.SetSprite("TapSale"+(CurrentSale*10).ToString()+"_01");
	}

	//*****************************************************************
	public void FinishSale()
	{
		bIsSaleOn = false;

		// Dividing by the stored factor undoes the multiplication from GoOnSale, so
		// dCurrentCostMultiplier has to stay unchanged while the sale runs.
		GameLogic.Instance.GlobalMultiplierUntilClose_Costs /= dCurrentCostMultiplier;

		goSignalContainer.SetActive(false);

		dTimeToSale = Random.Range(30,75);
	}

	//*****************************************************************
	void UpdateMyClickerDataBar()
	{
		double PrestigesLeftToUnlock = QTY_PRESTIGES_TO_UNLOCK - PrestigeManager.Instance.PrestigesQty;

		if( IsUnlocked  )
		{
			MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
		}
		else 
		{
			txtRequirementDescription 					= "Do  "+PrestigesLeftToUnlock+" more Prestiges to Learn Skill";
			MyClickerGame.txt_SpecialSkillInfo.text = txtRequirementDescription;

			// Once the prestige count reaches 5, the unlock is saved so that Start restores it in
			// the next session.
			if( PrestigesLeftToUnlock <= 0 )
			{
				Unlock();
				TotSaver.SaveBoolean("SkillUnlockedMagnate", true);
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

		if( !IsUnlocked )
			return;

		if( !bIsSaleOn )
		{
			dTimeToSale  -= Time.deltaTime;

			if( dTimeToSale < 0 )
				GoOnSale();
		}
		else 
		{
			dTimeOnSale  		-= Time.deltaTime;
			// The bar shrinks from 1 toward 0 over the base sale duration of 7 seconds.
			progressBuffDuration.Value = (float)( dTimeOnSale / SALE_DURATION_BASE );

			if( dTimeOnSale < 0 )
				FinishSale();
		}
	}
}
