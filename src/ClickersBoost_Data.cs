using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

//-----------------------------------------
//     Boosts of the clickers
//-----------------------------------------
// Every clicker has the same 10 boosts, one per record of CSV_ClickerBoosts, in level order:
//   Level,Type,Value
//   10,THIS_CLICKER_PROFITS,2
// Level: the clicker level where the boost is bought; record n is boost n and LevelBoosts[n].
// Type: TAP_POWER, THIS_CLICKER_PROFITS, THIS_CLICKER_SPEED, ALL_CLICKERS_PROFITS,
//   ALL_CLICKERS_SPEED, SKILL_MULTIPLIER or ASCENSION.
// Value: the multiplier (2 = x2). A speed boost divides the collect time by it.
// The ASCENSION record is the last one: its record number is ASCENSION_BOOST_NUMBER, so its level
// is the ascension level, and its Value is ASCENSION_MULTIPLIER.
// Boost effects go to the CalculateOnInit multipliers, which are never saved, so after a load
// CalculateInitialValuesFor applies the boosts done again.
public class ClickersBoost_Data
{
	private static ClickersBoost_Data _Instance;

	public static ClickersBoost_Data Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new ClickersBoost_Data();
			}
			return _Instance;
		}
	}

	// The table's size is fixed (GameLogic reads the CSV into it once the server has answered); until then
	// every boost is a blank one, an ascension of x1 at level 0, which changes nothing.
	const int QTY_BOOSTS = 10;

	public static int[] LevelBoosts = new int[QTY_BOOSTS + 1];	// [0] is 0, [n] the level of boost n
	public static double[] Generic_Values = new double[QTY_BOOSTS];	// [i] the Value of boost i+1
	public static int ASCENSION_BOOST_NUMBER;
	public static double ASCENSION_MULTIPLIER;

	// Text before the value, e.g. "Profits x" + "2".
	public static Dictionary<EBOOST_TYPE, string> Short_Text_ByType = new Dictionary<EBOOST_TYPE, string>()
	{
		{ EBOOST_TYPE.TAP_POWER, "Tap Power x" },
		{ EBOOST_TYPE.THIS_CLICKER_PROFITS, "Profits x" },
		{ EBOOST_TYPE.THIS_CLICKER_SPEED, "Speed x" },
		{ EBOOST_TYPE.ALL_CLICKERS_PROFITS, "All Profits x" },
		{ EBOOST_TYPE.ALL_CLICKERS_SPEED, "All Speed x" },
		{ EBOOST_TYPE.SKILL_MULTIPLIER, "Skill x" },
		{ EBOOST_TYPE.ASCENSION, "Ascension x" }
	};

	static OneBoost_Data[] Generic_Boosts = new OneBoost_Data[QTY_BOOSTS];

	static ClickersBoost_Data()
	{
		for (int i = 0; i < QTY_BOOSTS; i++)
		{
			Generic_Boosts[i] = new OneBoost_Data() { Type = EBOOST_TYPE.ASCENSION, Value = 1 };
		}
	}

	// Fills the table with the first QTY_BOOSTS records.
	public void InitWith_CSV( string csvText )
	{
		string[,] grid = CSVReader.SplitCsvGrid( csvText );
		ASCENSION_BOOST_NUMBER = 0;
		ASCENSION_MULTIPLIER = 1;

		LevelBoosts[0] = 0;
		for (int i = 0; i < QTY_BOOSTS; i++)
		{
			OneBoost_Data boost = new OneBoost_Data();
			LevelBoosts[i + 1] = int.Parse( grid[0, i + 1], CultureInfo.InvariantCulture );
			boost.Type = (EBOOST_TYPE)Enum.Parse( typeof(EBOOST_TYPE), grid[1, i + 1] );
			boost.Value = double.Parse( grid[2, i + 1], CultureInfo.InvariantCulture );
			// No long text: the details pop up then shows the clicker's boost text.
			boost.DescriptionShort = Short_Text_ByType[boost.Type] + ToolBox.FormatTo_2Decimal_Or_Whole( boost.Value );

			Generic_Boosts[i] = boost;
			Generic_Values[i] = boost.Value;

			if (boost.Type == EBOOST_TYPE.ASCENSION)
			{
				ASCENSION_BOOST_NUMBER = i + 1;
				ASCENSION_MULTIPLIER = boost.Value;
			}
		}
	}

	public OneBoost_Data GetBoostData_ForClicker( OneClickerGame Clicker, int index )
	{
		return Generic_Boosts[index];
	}

	public void Do_Boost_IndexFor( OneClickerGame Clicker, int index )
	{
		OneBoost_Data boost = Generic_Boosts[index];

		switch (boost.Type)
		{
			case EBOOST_TYPE.TAP_POWER:
				TapManager.Instance.TapPowerMultiplier_CalculateOnInit *= boost.Value;
				break;
			case EBOOST_TYPE.THIS_CLICKER_PROFITS:
				Clicker.Multiplier_CalculateOnInit_Profits *= boost.Value;
				break;
			case EBOOST_TYPE.THIS_CLICKER_SPEED:
				Clicker.Multiplier_CalculateOnInit_Speed *= 1 / boost.Value;
				break;
			case EBOOST_TYPE.ALL_CLICKERS_PROFITS:
				GameLogic.Instance.GlobalMultiplier_CalculateOnInit_Profits *= boost.Value;
				break;
			case EBOOST_TYPE.ALL_CLICKERS_SPEED:
				GameLogic.Instance.GlobalMultiplier_CalculateOnInit_Speed *= 1 / boost.Value;
				break;
			// SKILL_MULTIPLIER is read through GetCurrent_Skill_Multiplier, and the ascension is done
			// by its pop up.
		}
	}

	// Applies again the boosts the clicker has done, after its data is loaded.
	public void CalculateInitialValuesFor( OneClickerGame Clicker )
	{
		for (int i = 0; i < Clicker.Qty_Boosts_Done; i++)
		{
			Do_Boost_IndexFor( Clicker, i );
		}
	}

	// Product of the SKILL_MULTIPLIER boosts done: 1 before that boost, its Value after.
	public double GetCurrent_Skill_Multiplier( OneClickerGame Clicker )
	{
		double Multiplier = 1;
		for (int i = 0; i < Clicker.Qty_Boosts_Done; i++)
		{
			if (Generic_Boosts[i].Type == EBOOST_TYPE.SKILL_MULTIPLIER)
			{
				Multiplier *= Generic_Boosts[i].Value;
			}
		}
		return Multiplier;
	}

	// Product of all the TAP_POWER boosts (what an ascended clicker has done).
	public double GetTotalTapMultiplier( OneClickerGame Clicker )
	{
		return GetTotal_Multiplier( EBOOST_TYPE.TAP_POWER );
	}

	// Product of all the ALL_CLICKERS_PROFITS boosts (what an ascended clicker has done).
	public double GetTotal_AllProfits_Multiplier( OneClickerGame Clicker )
	{
		return GetTotal_Multiplier( EBOOST_TYPE.ALL_CLICKERS_PROFITS );
	}

	double GetTotal_Multiplier( EBOOST_TYPE Type )
	{
		double Multiplier = 1;
		for (int i = 0; i < Generic_Boosts.Length; i++)
		{
			if (Generic_Boosts[i].Type == Type)
			{
				Multiplier *= Generic_Boosts[i].Value;
			}
		}
		return Multiplier;
	}
}
