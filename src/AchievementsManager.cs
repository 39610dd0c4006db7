/*
 * Keeps the game's own tiered achievements and requests a fixed set of Google Play achievement
 * unlocks. Initialize builds thirteen OneInGameAchievement entries, each with five targets,
 * rewards and texts. It loads their saved progress and indexes them by EAchievementType so
 * gameplay code can feed RegisterValue by type. It also starts two timed loops: one recomputes
 * SignalNew from achievements waiting to be collected, the other polls game counters and requests
 * Google Play unlocks once thresholds are passed. Load, save and delete fan out to every
 * achievement, and Initialize must run before RegisterValue because the type index is created
 * there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class AchievementsManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; OneInGameAchievement.Collect reaches back through it to refresh
	/// SignalNew, so a second manager would replace the one achievements talk to.
	/// </summary>
	public static AchievementsManager Instance;

	/// <summary>
	/// Flat list in creation order. The per-type lists hold the same instances, so progress changed
	/// through RegisterValue is visible here too.
	/// </summary>
	public List<OneInGameAchievement> Achievements;

	/// <summary>
	/// Maps each achievement type to the achievements that track it; built in CreateAchievements
	/// and read only by RegisterValue.
	/// </summary>
	Dictionary<EAchievementType, List<OneInGameAchievement>> AchievementsByType;

	/// <summary>
	/// True while at least one achievement has reached its current target and has not been
	/// collected yet; recomputed by CheckIfSignal.
	/// </summary>
	public bool SignalNew;

	void Awake()
	{
		Instance = this; 
	}

	/// <summary>
	/// Replaces the list with a new one, so earlier entries are dropped; each achievement loads its
	/// saved progress inside CreateAchievements.
	/// </summary>
	public void Initialize()
	{
		Achievements = new List<OneInGameAchievement>();
		CreateAchievements();
		this.SignalNew = false;
		// InvokeRepeating finds methods by name, so renaming CheckIfSignal or
		// Check_GooglePlayAchievements stops these timers without a compile error. The flag is
		// first refreshed after 3 s and then every 5 s; the Google Play poll starts after 5 s and
		// repeats every 5 s.
		InvokeRepeating("CheckIfSignal",3f,5f); 
		InvokeRepeating("Check_GooglePlayAchievements", 5f, 5f);
	}

	/// <summary>
	/// ORs MustCollect across all achievements, so an empty list leaves the flag false. Collect
	/// also calls this directly, so the flag drops as soon as the last pending reward is taken
	/// instead of waiting for the timer.
	/// </summary>
	public void CheckIfSignal()
	{
		this.SignalNew = false;
		foreach( OneInGameAchievement a in Achievements)
		{
			this.SignalNew = this.SignalNew || a.MustCollect;
		}
	}

	#region ONE.ACHIEVEMENTS

	/// <summary>
	/// Each type key must exist before an achievement of that type is added below. FRAGMENTS_QTY,
	/// MINIONS_QTY and TOURNAMENTS_PLAYED get empty lists, so RegisterValue accepts them and
	/// changes nothing. A type with no key here would make RegisterValue throw
	/// KeyNotFoundException.
	/// </summary>
	void CreateAchievements()
	{
		AchievementsByType = new Dictionary<EAchievementType, List<OneInGameAchievement>>();
		AchievementsByType.Add( EAchievementType.FRAGMENTS_QTY, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.MAX_MONEY, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.MINIONS_QTY, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.PRESTIGES_QTY, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.TAPS_DONE, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.PROFITS_PER_SEC, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.UPGRADES_QTY_ONEGAME, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.UPGRADES_QTY_TOTAL, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.SEAGULLS_WATCHED, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.MUSH_COLLECTED, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.TAPKITTY_DONE, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.TOURNAMENTS_PLAYED, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.COFFEE_CARDS, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.CRITICAL_TAP, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.POWERCARDS_GOT, new List<OneInGameAchievement>() );
		AchievementsByType.Add( EAchievementType.ZOMBIES_KILLED, new List<OneInGameAchievement>() );


		OneInGameAchievement temp;
		// One Currency instance is reused to format every target. Each loop sets Value and calls
		// Rebase before GetString, so nothing carries over from the previous target.
		Currency CurrencyTemp = new Currency();


		// Every block follows the same order: set ID, fill targets and texts, then LoadData, then
		// add to both collections. LoadData reads keys built from ID, so IDs must stay unique and
		// unchanged or saved progress no longer matches. The five array entries are the five
		// levels, indexed by LevelAdquired 0 to 4.
		temp = new OneInGameAchievement();
		temp.ID = "1";
		temp.IcoImageName = "AchIco_Money";
		temp.Type = EAchievementType.MAX_MONEY;
		temp.TypeIsMoney = true;
		// RewardPerLevel[i] is what Collect returns when level i is finished; for example,
		// finishing the first level pays 10.
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {	33 * Math.Pow(10,6),
			45 * Math.Pow(10,14),
			19 * Math.Pow(10,22),
			22 * Math.Pow(10,36),
			14 * Math.Pow(10,70)
		};
		temp.TextPerLevel = new string[5];
		// Builds one display text per level from its own target, so TextPerLevel[i] always
		// describes QtyTargetPerLevel[i].
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Reach Money of ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString();
		}
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "2";
		temp.IcoImageName = "AchIco_Earns";
		temp.Type = EAchievementType.PROFITS_PER_SEC;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {	500 * Math.Pow(10,3),
			34 * Math.Pow(10,9),
			4 * Math.Pow(10,18),
			17 * Math.Pow(10,55),
			22 * Math.Pow(10,90)
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Reach Total Earns/Sec of ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString();
		}
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "3";
		temp.IcoImageName = "AchIco_Tap";
		temp.Type = EAchievementType.TAPS_DONE;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {1500 * Math.Pow(10,0),
			20 * Math.Pow(10,3),
			50 * Math.Pow(10,3),
			100 * Math.Pow(10,3),
			200 * Math.Pow(10,3)
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Tap ";
			// Count achievements format their targets with GetString(true), while the two money
			// achievements above use GetString().
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Times";
		}
		// Cleared after the texts are built, so GetQtyCurrentString and GetQtyTargetString print
		// this achievement with plain ToString. The same happens for every later entry, so only
		// IDs 1 and 2 keep Currency formatting.
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "4";
		temp.IcoImageName = "AchIco_Prestige";
		temp.Type = EAchievementType.PRESTIGES_QTY;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {2,
			6,
			15,
			30,
			60
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Prestige ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Times";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "5";
		temp.IcoImageName = "AchIco_ClickerUpgrade";
		temp.Type = EAchievementType.UPGRADES_QTY_ONEGAME;
		temp.TypeIsMoney = false;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {2500,
			7500,
			25000,
			50000,
			75000
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Reach ";
			temp.TextPerLevel[i] += CurrencyTemp.GetString(true);
			temp.TextPerLevel[i] += " Clicker Upgrades in one Reset";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "6";
		temp.IcoImageName = "AchIco_LifeTime";
		temp.Type = EAchievementType.UPGRADES_QTY_TOTAL;
		temp.TypeIsMoney = false;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {50000,
			250000,
			500000,
			750000,
			1500000
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Reach ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Clicker Upgrades LifeTime";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "7";
		temp.IcoImageName = "AchIco_Seagull";
		temp.Type = EAchievementType.SEAGULLS_WATCHED;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {25,
			75,
			150,
			500,
			1000
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Watch Spacegull Video ";
			temp.TextPerLevel[i] += CurrencyTemp.GetString(true);
			temp.TextPerLevel[i] += " Times";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "8";
		temp.IcoImageName = "AchIco_Hongo";
		temp.Type = EAchievementType.MUSH_COLLECTED;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {25,
			100,
			250,
			600,
			1500
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Collect ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Power CupCakes";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);



		temp = new OneInGameAchievement();
		temp.ID = "9";
		temp.IcoImageName = "AchIco_Cat";
		temp.Type = EAchievementType.TAPKITTY_DONE;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {25,
			75,
			250,
			500,
			1500
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Activate ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Fortune Cats";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "10";
		temp.IcoImageName = "AchIco_CoffeeCards";
		temp.Type = EAchievementType.COFFEE_CARDS;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {25,
			50,
			100,
			500,
			1000
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Choose ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Coffee Cards";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "11";
		temp.IcoImageName = "AchIco_CriticalTap";
		temp.Type = EAchievementType.CRITICAL_TAP;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {500,
			5500,
			15000,
			75000,
			150000
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Do ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Heroe Critical Taps";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "12";
		temp.IcoImageName = "AchIco_PowerCards";
		temp.Type = EAchievementType.POWERCARDS_GOT;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {5, 
			10, 
			25, 
			50,  
			100
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Adquire ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Power Cards";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);


		temp = new OneInGameAchievement();
		temp.ID = "13";
		temp.IcoImageName = "AchIco_ZombiesKilled";
		temp.Type = EAchievementType.ZOMBIES_KILLED;
		temp.TypeIsMoney = true;
		temp.RewardPerLevel = new int[5] {   10,  20,  25,  50,  100 }; 
		temp.QtyTargetPerLevel = new double[5] {500,
			2500,
			7500,
			25000,
			50000
		};
		temp.TextPerLevel = new string[5];
		for(int i = 0; i<5; i++)
		{
			CurrencyTemp.Value = temp.QtyTargetPerLevel[i];
			CurrencyTemp.Rebase();
			temp.TextPerLevel[i] = "Kill ";
			temp.TextPerLevel[i]+= CurrencyTemp.GetString(true);
			temp.TextPerLevel[i]+= " Walking Zombies";
		}
		temp.TypeIsMoney = false;
		temp.LoadData();
		Achievements.Add(temp);
		AchievementsByType[ temp.Type ].Add(temp);
	}

	/// <summary>
	/// Re-reads saved progress for whatever entries the list holds when Start runs.
	/// </summary>
	void Start()
	{
		foreach( OneInGameAchievement ach in Achievements )
		{
			ach.LoadData();
		}
	}

	/// <summary>
	/// Overwrites in-memory counts and levels with the stored values. MustCollect is neither stored
	/// nor reset here; Check or RegisterValue sets it when the loaded QtyCurrent is at or above the
	/// current target.
	/// </summary>
	public void LoadData()
	{
		foreach( OneInGameAchievement ach in Achievements )
		{
			ach.LoadData();
		}
	}

	/// <summary>
	/// Persists each achievement's count and level. Collect already saves its own achievement, so
	/// this covers progress that has not been collected yet.
	/// </summary>
	public void SaveData()
	{
		foreach( OneInGameAchievement ach in Achievements )
		{
			ach.SaveData();
		}
	}

	/// <summary>
	/// Removes both stored keys of every achievement; in-memory values stay as they are until
	/// something reloads or replaces them.
	/// </summary>
	public void DeleteData()
	{
		foreach( OneInGameAchievement ach in Achievements )
		{
			ach.DeleteData();
		}
	}


	/// <summary>
	/// With Additive false, Qty replaces the tracked value, so the caller must pass a running
	/// total. With Additive true, Qty is added to each achievement's QtyCurrent. Every achievement
	/// of the type receives the same Qty and clamps it to its own current target.
	/// </summary>
	public void RegisterValue( EAchievementType Type, double Qty, bool Additive = false)
	{
		foreach( OneInGameAchievement ach in AchievementsByType[Type])
		{
			if( Additive) 
			{
				ach.AddQty(Qty);
			}
			else
			{
				ach.RegisterValue(Qty);
			}
		}
	}


	#endregion


	#region GOOGLE PLAY ACHS

	/// <summary>
	/// Matched by position to GPlay_AchNames: entry i is looked up by ID to read its state and
	/// unlocked by the name at the same index.
	/// </summary>
	public string[] GPlay_AchIDs = new string[] {
		"GPLAY_ACHIEVEMENT_ID_01",
		"GPLAY_ACHIEVEMENT_ID_02",
		"GPLAY_ACHIEVEMENT_ID_03",
		"GPLAY_ACHIEVEMENT_ID_04",
		"GPLAY_ACHIEVEMENT_ID_05",
		"GPLAY_ACHIEVEMENT_ID_06",
		"GPLAY_ACHIEVEMENT_ID_07",
		"GPLAY_ACHIEVEMENT_ID_08",
		"GPLAY_ACHIEVEMENT_ID_09",
		"GPLAY_ACHIEVEMENT_ID_10" 
	};

	public string[] GPlay_AchNames = new string[] {
		"achievement_first_million",
		"achievement_crazy_billionaire",
		"achievement_pre_pre_prestiger",
		"achievement_prestige_master",
		"achievement_grand_master",
		"achievement_idler_competitive",
		"achievement_tournaments_pro",
		"achievement_great_upgrader",
		"achievement_master_acquirer",
		"achievement_minion_contractor"
	};


	/// <summary>
	/// Set when an unlock is requested and cleared when OnAchievementUpdated receives a result.
	/// </summary>
	bool UpdatingGplayAch = false;

	/// <summary>
	/// Does nothing until GameLogic exists, the player is connected and the achievement list has
	/// been loaded. Each of the ten checks requests an unlock only while the service does not
	/// report that achievement unlocked. Because of this, a request may be sent again on later
	/// ticks until the reported state changes.
	/// </summary>
	void Check_GooglePlayAchievements()
	{
		if(GameLogic.Instance == null) return;
		if( ! GPlayManager.  Instance.IsConnected) return;

		if(! GPlayManager.Instance.GPLay_AchsLoaded ) return;

		// Incremented after each check so slots 0 to 9 pair each threshold with the same position
		// in GPlay_AchIDs and GPlay_AchNames. Inserting or reordering a check shifts every later
		// pairing.
		int CurrentAch_Index = 0;


		// Money must be strictly above 10^6 here and above 10^9 in the next check.
		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  GameLogic.Instance.CurrentMoney > Math.Pow(10,6)  )
		{
			UpdatingGplayAch = true;
			// Each request adds one subscription and each result removes one in
			// OnAchievementUpdated, so several requests in one tick leave the same number of
			// handlers waiting.
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;

		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  GameLogic.Instance.CurrentMoney > Math.Pow(10,9)  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;

		// Prestige thresholds use >=, so exactly 3 and exactly 15 prestiges qualify.
		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  PrestigeManager.Instance.PrestigesQty >= 3  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;

		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  PrestigeManager.Instance.PrestigesQty >= 15  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;

		// Compares the highest player level reached against 25.
		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  GameLogic.Instance.Player_MaxLevelReached >= 25  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;


		// Both team-point checks read the saved total, against 15 and then 100 points.
		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  TeamsManager.Instance.GetTotal_TeamPoints_Saved() >= 15  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;

		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  TeamsManager.Instance.GetTotal_TeamPoints_Saved() >= 100  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;

		// Lifetime clicker levels are compared against 1000 and then 5000.
		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  GameLogic.Instance.TotalLvlOfClickers_LifeTime >= 1000  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;

		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  GameLogic.Instance.TotalLvlOfClickers_LifeTime >= 5000  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}
		CurrentAch_Index++;


		// The last slot, index 9, needs at least 50 minions unlocked over the player's lifetime.
		if( GooglePlayManager.Instance.GetAchievement( GPlay_AchIDs[CurrentAch_Index] ).State != GPAchievementState.STATE_UNLOCKED &&  GameLogic.Instance.QtyUnlockedMinionsLifeTime >= 50  )
		{
			UpdatingGplayAch = true;
			GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
			GooglePlayManager.Instance.UnlockAchievement( GPlay_AchNames[CurrentAch_Index] );
		}

		CurrentAch_Index++;

	}

	/// <summary>
	/// Clears the request flag and removes one copy of this handler whatever the outcome; success
	/// and failure are handled the same way.
	/// </summary>
	private void OnAchievementUpdated(GP_AchievementResult result) {
		this.UpdatingGplayAch = false;
		GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
		if (result.IsSucceeded) {
		}
	}

	#endregion




}
