/*
 * Holds one skin's configured data and three persisted flags, which are stored through TotSaver
 * under keys built from IDFormmated. Initialize loads those flags first. It then derives CostType
 * from CostDiamond and marks a skin with no level or prestige requirement as unlocked and
 * acquired, saving that at once. CanBeBough checks whether the player's current diamond balance
 * covers the cost.
 */
using UnityEngine;

public class OneSkin {

	public enum COST_TYPE
	{
		DIAMONDS,
		FRAGMENTS
	};
	public enum UNBLOCK_TYPE
	{
		LISTED,	//Visible
		SECRET	//Invisible
	};

	public enum ABILITY_TYPE
	{
		TAP_POWER,
		PRESTIGE_MULTIPLIER,
		COLLECTS_MULTIPLIER,
		CRITICAL_TAP_CHANCE,
		TEAM_POS_COLLECTS,
		HONGO_POWERCAKES,
		SPEED_MULTIPLIER
	};

	public string ID;
	public string Name;
	public string ImageName;
	public double CostDiamond;
	public double CostFragments;
	public COST_TYPE CostType;
	public double UnlockAtLevel;
	public double UnlockAtPrestiges;
	public UNBLOCK_TYPE UnlockType;
	public string GiftDescription;
	public string AbilityText;
	public ABILITY_TYPE AbilityType;
	public double AbilityValue;
	
	//Internal Vars
	public bool Unlocked;
	public bool Adquired;
	public bool GiftTook;


	public OneSkin()
	{}

	public string IDFormmated
	{
		// Key prefix for saved flags: ID "3" gives "Skin3", so keys such as "Skin3_Unlocked".
		get{ return "Skin" + ID;}
	}

	public void SaveData()
	{
		TotSaver.SaveBoolean (IDFormmated + "_Unlocked", Unlocked);
		TotSaver.SaveBoolean (IDFormmated + "_Adquired", Adquired);
		TotSaver.SaveBoolean (IDFormmated + "_GiftTook", GiftTook);
	}
	public void LoadData()
	{
		Unlocked = TotSaver.LoadBoolean (IDFormmated + "_Unlocked",true,false);
		Adquired = TotSaver.LoadBoolean (IDFormmated + "_Adquired",true,false);
		GiftTook = TotSaver.LoadBoolean (IDFormmated + "_GiftTook",true,false);
	}
	public void DeleteData()
	{
		TotSaver.DeleteKey (IDFormmated + "_Unlocked");
		TotSaver.DeleteKey (IDFormmated + "_Adquired");
		TotSaver.DeleteKey (IDFormmated + "_GiftTook");
	}

	/// <summary>
	/// Only the DIAMONDS case sets out1, so a fragment-priced skin returns false.
	/// </summary>
	public bool CanBeBough()
	{
		bool out1 = false;

		switch(CostType)
		{
		case COST_TYPE.DIAMONDS:
			out1 = CostDiamond <= GameLogic.Instance.QtyDiamonds;
			break;
		}

		return out1;
	}

	public void Initialize()
	{
		LoadData ();

		// CostType is derived, not loaded: CostDiamond 0 with CostFragments 500 gives FRAGMENTS,
		// and any positive CostDiamond gives DIAMONDS.
		CostType = COST_TYPE.FRAGMENTS;
		if (CostDiamond > 0) 
		{
			CostType = COST_TYPE.DIAMONDS;
		}
		// Both thresholds zero means a starter skin; saving here overwrites whatever LoadData just
		// read.
		if (UnlockAtLevel == 0 && UnlockAtPrestiges == 0) 
		{
			Unlocked = true;
			Adquired = true;
			SaveData ();
		}


	}


}
