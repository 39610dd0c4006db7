/*
 * Runs the core idle economy. A startup coroutine loads clicker, boost and power-card
 * configuration, using remote files when a config URL is set and the bundled CSV otherwise. It
 * then builds clickers and minions, brings up each dependent manager in a fixed order, restores
 * saved state and credits earnings for the time the app was away. Once INITED is set, FixedUpdate
 * feeds scaled time into CalculateEarnings, which combines the global multipliers with per-clicker
 * data and pays money through AddMoney; positive credits also drain the player's sublevel XP bar,
 * which drives LevelUp. QuickSaveGame writes progress through TotSaver and TotPlayerPref and
 * LoadGame reads it back, while STOPSAVING and STOP_UPDATING gate saving and ticking during
 * loading, pauses and prestige. Prestige resets the season's economy and sets a flag so the next
 * startup skips offline earnings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using PlayFab;
using PlayFab.ClientModels;

//-----------------------------------------
//     Main Game Logic Manager
//-----------------------------------------
public class GameLogic : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the newest instance; the rest of the game reaches this manager through this
	/// static field.
	/// </summary>
	public static GameLogic Instance;

	/// <summary>
	/// Set true in OnApplicationPause when the app goes to the background.
	/// </summary>
	public bool AppPaused;
	/// <summary>
	/// Wall-clock seconds (DateTime ticks as a TimeSpan) stored at pause. Awake seeds it far above
	/// any current reading, so a resume with no earlier pause gives a negative gap and triggers
	/// neither the pause event nor the reload.
	/// </summary>
	public double TimeSincePaused;
	/// <summary>
	/// Becomes true only near the end of InitializeWithWaiting. FixedUpdate does nothing before
	/// then, and OnApplicationQuit only saves locally after it.
	/// </summary>
	public bool INITED;
	/// <summary>
	/// Blocks QuickSaveGame unless the save is forced by init. It is on while loading and while
	/// paused, and is turned off at the end of init or on resume once INITED is set.
	/// </summary>
	public bool STOPSAVING;
	/// <summary>
	/// While true, FixedUpdate skips earnings, rewards and tap updates; it is set on pause and at
	/// the start of Prestige.
	/// </summary>
	public bool STOP_UPDATING;
	/// <summary>
	/// Raised by DelayedFirstSaving after every clicker and minion is saved; the first-run branch
	/// of init waits on it.
	/// </summary>
	bool SaveDataCreated;

	// CSV - Data Config
	public TextAsset CSV_ClickerGames;
	/// <summary>
	/// The bundled CSV assets here are fallbacks or starting values. Minions always come from
	/// CSV_Minions, while clickers, boosts and power cards use their bundled text only when no
	/// remote config replaces it.
	/// </summary>
	public TextAsset CSV_ClickerBoosts;
	public TextAsset CSV_Minions;
	public TextAsset CSV_Perks;
	public TextAsset CSV_PowerUpsPerGame;
	public TextAsset CSV_PowerCards;

	/// <summary>
	/// Set by LoadGame on both of its paths; init polls it before moving on.
	/// </summary>
	bool DataLoaded;
	
	// Callbacks
	public delegate void OnPlayerLevelUp_Delegate();
	public delegate void OnJustPrestiged_Delegate();

	// Mostley just to update UI
	public OnPlayerLevelUp_Delegate OnPlayerLevelUp;
	/// <summary>
	/// Invoked by the offline-earnings coroutine when the save comes from a prestige.
	/// </summary>
	public OnPlayerLevelUp_Delegate OnJustPrestiged;

	// List of Clickers
	public List<OneClickerGame> AllClickers;
	/// <summary>
	/// Keyed by CSV column 0. It is filled in CreateClickerGames, where Dictionary.Add throws on a
	/// repeated ID.
	/// </summary>
	public Dictionary<string, OneClickerGame> AllClickersByID;
	/// <summary>
	/// Keyed by CSV column 2, the avatar image name; a repeated name also throws on Add.
	/// </summary>
	public Dictionary<string, OneClickerGame> AllClickersByAvatarName;
	public OneClickerGame prefabOneClickerGame;

	// Global Fields --- General Economy
	public double CurrentMoney
	{
		get{ return _CurrentMoney; }
	}

	/// <summary>
	/// Private balance, written only in this class by AddMoney, init, LoadGame, Prestige and the
	/// floor in FixedUpdate; AddMoney keeps it between 0 and ConfigFile.MAX_MONEY.
	/// </summary>
	double _CurrentMoney;
	/// <summary>
	/// Running totals of paid profit. The lifetime total survives Prestige, and the season total is
	/// zeroed by it.
	/// </summary>
	public double MoneyLifeTimeTotal;
	public double MoneyLifeTimeThisSeasson;
	/// <summary>
	/// Highest balance of the season and of all time; FixedUpdate and CalculateEarnings raise them,
	/// and Prestige zeroes only the season value.
	/// </summary>
	public double MaxMoneyThisSeasson;
	public double MaxMoneyReachedEver;

	// Global Medals
	
	public double TotalLvlOfClickers;
	/// <summary>
	/// This lifetime total and the season total above are only saved, loaded and reported to
	/// achievements here; Prestige zeroes the season one.
	/// </summary>
	public double TotalLvlOfClickers_LifeTime;
	/// <summary>
	/// Reset to 1 at init and stored through TotPlayerPref rather than TotSaver.
	/// </summary>
	public int BuyMultiplier;
	public int CentsAdquired;

	// Time Manipulation
	public double TimeMultiplier;
	private double DigitsOfValue;

	// Global Multipliers
	public double GlobalMultiplierUntilClose_Speed;
	/// <summary>
	/// These four multiplier families are multiplied together on each CalculateEarnings call.
	/// UntilClose and CalculateOnInit reset to 1 at every init and are never saved. Volatile is
	/// saved and reset to 1 by Prestige. Persistent is saved and carries across prestiges.
	/// </summary>
	public double GlobalMultiplierUntilClose_Profits;
	public double GlobalMultiplierUntilClose_Costs;
	public double GlobalMultiplierVolatile_Speed;
	public double GlobalMultiplierVolatile_Profits;
	public double GlobalMultiplierVolatile_Costs;
	public double GlobalMultiplierPersistent_Speed;
	public double GlobalMultiplierPersistent_Profits;
	public double GlobalMultiplierPersistent_Costs;
	/// <summary>
	/// Overwritten at the start of every CalculateEarnings call from the families above plus the
	/// prestige, skill, ascension, reward and skin factors.
	/// </summary>
	public double GlobalMultiplierCalculated_Speed;
	public double GlobalMultiplierCalculated_Profits;
	public double GlobalMultiplierCalculated_Costs;
	public double GlobalMultiplier_CalculateOnInit_Speed;
	public double GlobalMultiplier_CalculateOnInit_Profits;
	public double GlobalMultiplier_CalculateOnInit_Costs;
	/// <summary>
	/// Sum of every clicker's Calculated_ProfitPerSec from the last CalculateEarnings call, locked
	/// clickers included.
	/// </summary>
	public double TotalEarningsPerSecond;

	// Manager of Rewards
	public RewardsManager ManagerRewards;
	/// <summary>
	/// Totals every AddMoney credit made while IsOnAFKCalculation is true, taken before the
	/// MAX_MONEY clamp; it decides whether the away popup appears.
	/// </summary>
	public Currency MoneyGeneratedAFK;
	/// <summary>
	/// Seconds between LastSavedTime and the start of the offline calculation.
	/// </summary>
	public double TimeFromLastPlay;
	public double BoostedTimeFromLastPlay;

	// Cristals
	public double QtyDiamonds{
		get{ return _QtyDiamonds; }
	}
	/// <summary>
	/// Diamond balance. AddDiamonds adds to it and mirrors the change to the server,
	/// ForceDiamondsFromServer overwrites it, and init and LoadGame set it directly.
	/// </summary>
	double _QtyDiamonds;

	/// <summary>
	/// Whole seconds from DateTime ticks, floored, set by each QuickSaveGame and read back by
	/// LoadGame; away time is measured against it.
	/// </summary>
	double LastSavedTime;
	/// <summary>
	/// Unscaled timers that drive the 2-second and 20-second server refreshes in FixedUpdate.
	/// </summary>
	double SecondsFromLastSaveGame;
	double SecondsFromLast_ServerUpdate;
	/// <summary>
	/// Grows by scaled time, so it runs faster than real time when TimeMultiplier is above 1.
	/// </summary>
	public double TotalTimeOnline;

	/// <summary>
	/// Sublevel counter that does not restart at a new level. LevelUp also advances it, so level 2
	/// begins at sublevel 16; only Prestige sets it back to 1.
	/// </summary>
	public double PlayerSubLevel;
	public int PlayerLvl;
	/// <summary>
	/// Highest level ever reached. Prestige leaves it alone, so after a prestige, levels up to it
	/// are gained without a tap and only levels beyond it need one.
	/// </summary>
	public int Player_MaxLevelReached;
	public double CurrentLevel_RemainingXP;
	/// <summary>
	/// XP still needed to finish the current sublevel. AddXP_RestBars lowers it, and
	/// Calculate_SubLevelHP refills it.
	/// </summary>
	public double CurrentSubLevel_RemainingXP;
	/// <summary>
	/// String copy of the remaining XP, refreshed at the end of AddXP_RestBars on the non-level-up
	/// path.
	/// </summary>
	public string txt_LevelHp;
	public double NextMoneyToLevelUp_Previous;
	public double NextMoneyToLevelUp;

	public string PlayerUserName;

	/// <summary>
	/// Set when the last sublevel of the highest level reached fills up; while it is set,
	/// AddXP_RestBars ignores XP until LevelUp clears it.
	/// </summary>
	public bool bMustTapLevelUp;
	/// <summary>
	/// Recounted from zero on every CalculateEarnings call as the number of unlocked clickers.
	/// </summary>
	public int QtyClickersUnlocked;
	/// <summary>
	/// True from Awake until the offline calculation ends; while it is true, AddMoney also adds
	/// each credit to MoneyGeneratedAFK.
	/// </summary>
	public bool IsOnAFKCalculation;

	// All Minions
	public List<OneMinionGame> AllMinions;
	/// <summary>
	/// Season and lifetime counts of unlocked minions; Prestige zeroes only the season value.
	/// </summary>
	public double QtyUnlockedMinions;
	public double QtyUnlockedMinionsLifeTime;

	// Number of time LOGIN
	public double dLoginTimes;
	
	// Utility
	public int CanPrestigeSignal;

	/// <summary>
	/// Clamps the balance at ConfigFile.MAX_MONEY before and after Qty is added, so no credit
	/// pushes it past the cap.
	/// </summary>
	public void AddMoney(double Qty)
	{
		// A balance already above the cap, such as one restored from storage, is pulled down
		// first.
		if (_CurrentMoney >= ConfigFile.MAX_MONEY) {
			_CurrentMoney = ConfigFile.MAX_MONEY;
		}

		// The offline tally takes the raw Qty, so it can exceed what the capped balance actually
		// gains.
		if (IsOnAFKCalculation) {
			MoneyGeneratedAFK.Value += Qty;
		}
		// If the cap were 100 and the balance 90, a credit of 30 would leave 100 while the offline
		// tally still grows by 30.
		_CurrentMoney = Math.Min (_CurrentMoney + Qty, ConfigFile.MAX_MONEY);

		// A negative Qty spends money; spending more than the balance stops at 0 instead of going
		// negative.
		if (_CurrentMoney < 0) {
			_CurrentMoney = 0;
		}

		// Only credits feed the XP bar; spending never touches it.
		if (Qty > 0) {
			AddXP_RestBars (Qty);
		}
	}

	/// <summary>
	/// Adds Qty locally and, unless OnlyLocal is set, forwards the same amount to
	/// PlayFabDataManager; a negative Qty subtracts the same way on both sides.
	/// </summary>
	public void AddDiamonds( double Qty , bool OnlyLocal = false )
	{
		_QtyDiamonds += Qty;

		if (!OnlyLocal) {
			PlayFabDataManager.Instance.AddDiamonds (Qty);
		}
	}

	/// <summary>
	/// Replaces the local balance with the server's value without reporting anything back.
	/// </summary>
	public void ForceDiamondsFromServer( double Qty )
	{
		_QtyDiamonds = Qty;
	}

	//INICIALIZACION
	public void Awake()
	{
		INITED = false;

		// TotSaver.Init runs here, ahead of every save or load this class makes later.
		Instance = this;
		TotSaver.Init();

		// Unity ignores targetFrameRate while vSync is on, so vsync is turned off for the 60 fps
		// cap to apply.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		// FixedUpdate also forces runInBackground back to false on every step.
		Application.runInBackground = false;
		Application.runInBackground= false;

		AppPaused = false;
		TimeSincePaused = 99999999999999;

		TotalTimeOnline = 0;
		MoneyGeneratedAFK = new Currency();
		// Starts true, so any money credited before the offline calculation finishes counts as
		// away earnings.
		IsOnAFKCalculation = true;

		// Each Awake reads the stored count, adds one and writes it back; the count is later sent
		// with the re-login event.
		dLoginTimes = TotPlayerPref.GetDouble("LoginQty",0) + 1; // First Login = 1
		TotPlayerPref.SetDouble ("LoginQty", dLoginTimes);

		ModalSupport.LastTimeTried = 100;
	}

	//INICIALIZACION
	public void Initialize()
	{
		// Starts the loading sequence as a coroutine, which waits on other managers across frames.
		StartCoroutine ("InitializeWithWaiting");
	}

	/// <summary>
	/// Startup in a fixed order. Each step waits until the manager it needs exists or reports
	/// INITED, and LoaderSceneManager's step counter and code advance after each group so loading
	/// progress can be followed. The dependencies noted below limit how the steps can be reordered.
	/// </summary>
	public IEnumerator InitializeWithWaiting()
	{
		Debug.Log ("----- GameLogic Init: Starting Delayed Initialization");

		INITED = false;
		STOPSAVING = true; // Avoid while loading
		STOP_UPDATING = false;
		
		//------------------------
		//         Clickers
		//------------------------

		// Config
		Debug.Log( "----- GameLogic Init: Wait for PlayfabDataManager to be Inited" );
		// PlayFab data has to be ready first, because the config URL, test-user flag and server
		// vars it exposes steer the downloads below.
		PlayFabDataManager.Instance.Initialize_After_Login();
		yield return new WaitUntil( () => PlayFabDataManager.INITED );

		Debug.Log( "----- GameLogic Init: Wait for server vars inited" );
		yield return new WaitUntil( () => PlayFabDataManager.SERVER_VARS_INITED );

		// Clickers. "Main" is for promote A Clikcer not yet released. User can try it via a parameter on URL when init
		if (PlayFabDataManager.URL_CONFIG_FILES != string.Empty) {
			// Test users read the same file from a test/ subfolder of the config URL.
			string URL_Clickers_Config = PlayFabDataManager.URL_CONFIG_FILES + "ClickerGames_Data";

			if( PlayFabDataManager.IS_TEST_USER ){
				URL_Clickers_Config = PlayFabDataManager.URL_CONFIG_FILES + "test/ClickerGames_Data";
			}

			Debug.Log( "URL for Clickers Config : " + URL_Clickers_Config );
			
			// The request is yielded until it completes. On any error LOADED_CLICKER_CONFIG keeps
			// its value, and if that value is empty CreateClickerGames falls back to the bundled
			// CSV.
			WWW wwwClickersData = new WWW (URL_Clickers_Config);
			yield return wwwClickersData;

			Debug.Log( wwwClickersData.error );
			if (wwwClickersData != null && string.IsNullOrEmpty (wwwClickersData.error)) {
				PlayFabDataManager.LOADED_CLICKER_CONFIG = ToolBox.decryptData (wwwClickersData.text);
			}
		}

		// size is fixed for Clicker Data Boosts Config. Too Eexpensive to do itg dinamically
		ClickersBoost_Data.Instance.InitWith_CSV (CSV_ClickerBoosts.text);
		// Boost data is first built from the bundled CSV, so it exists even if the download fails,
		// and is rebuilt from the decrypted remote text when the download succeeds.
		if (PlayFabDataManager.URL_CONFIG_FILES != string.Empty) {
			string URL_Boosts_Config = PlayFabDataManager.URL_CONFIG_FILES + "Boosts_Data";

			if (PlayFabDataManager.IS_TEST_USER) {
				URL_Boosts_Config = PlayFabDataManager.URL_CONFIG_FILES + "test/Boosts_Data";
			}
			
			WWW wwwBoostsData = new WWW (URL_Boosts_Config);
			yield return wwwBoostsData;
			if (wwwBoostsData != null && string.IsNullOrEmpty (wwwBoostsData.error)) {
				PlayFabDataManager.LOADED_CLICKER_BOOSTS_CONFIG = ToolBox.decryptData ( wwwBoostsData.text );
				ClickersBoost_Data.Instance.InitWith_CSV ( PlayFabDataManager.LOADED_CLICKER_BOOSTS_CONFIG );
				Debug.LogError("BOOST DATA CREATED");
			}
		}

		// Power Cards config load
		PlayFabDataManager.LOADED_POWERCARD_CONFIG = CSV_PowerCards.text;
		// Power cards follow the same pattern, but only the text is stored here; CreatePowerCards
		// parses whichever text is current.
		if (PlayFabDataManager.URL_CONFIG_FILES != string.Empty) 
		{
			string URL_PowerCards_Config = PlayFabDataManager.URL_CONFIG_FILES + "PowerCards_Data";

			if (PlayFabDataManager.IS_TEST_USER) {
				URL_PowerCards_Config = PlayFabDataManager.URL_CONFIG_FILES + "test/PowerCards_Data";
			}

			WWW wwwPowerCardsData = new WWW (URL_PowerCards_Config);
			yield return wwwPowerCardsData;
			if (wwwPowerCardsData != null && string.IsNullOrEmpty (wwwPowerCardsData.error)) {
				PlayFabDataManager.LOADED_POWERCARD_CONFIG = ToolBox.decryptData ( wwwPowerCardsData.text );
				
				Debug.LogError("BOOST DATA CREATED");
			}
		}

		Debug.Log( "----- GameLogic Init: Waiting UI_ListOfClickers.Instance" );
		// CreateClickerGames fills clicker objects taken from UI_ListOfClickers, so it cannot run
		// before that list exists.
		yield return new WaitUntil( () => null != UI_ListOfClickers.Instance );

		Debug.Log( "----- GameLogic Init: Create Clickers" );
		CreateClickerGames();

		Debug.Log( "----- GameLogic Init: Create Free Minions" );
		// Must come after CreateClickerGames, which allocates the AllMinions list these minions
		// are appended to.
		CreateFreeMinions();

		Debug.Log( "----- GameLogic Init: Create PowerCards" );
		CreatePowerCards();

		// Loading Steps ---------------------------------------
		LoaderSceneManager.LoadingSteps_Current += 1 ;
		LoaderSceneManager.StepCode = "L";


		//---------------------------
		//    Reset Values
		//---------------------------

		SecondsFromLastSaveGame = 0;
		SecondsFromLast_ServerUpdate = 0;
		// These are defaults for a fresh game. For a returning player, LoadGame overwrites most of
		// them later, once every object it loads into exists.
		_CurrentMoney  = 0d;

		// Unlike the other defaults, TimeMultiplier is read from storage here and falls back to 1.
		TimeMultiplier = TotSaver.LoadDouble ("TimeMultiplier", true, 1);

		CentsAdquired = 0;

		GlobalMultiplierUntilClose_Speed = 1d;
		GlobalMultiplierUntilClose_Profits = 1d;
		GlobalMultiplierUntilClose_Costs = 1d;
		GlobalMultiplierVolatile_Speed = 1d;
		GlobalMultiplierVolatile_Profits = 1d;
		GlobalMultiplierVolatile_Costs = 1d;
		GlobalMultiplierPersistent_Speed = 1d;
		GlobalMultiplierPersistent_Profits = 1d;
		GlobalMultiplierPersistent_Costs = 1d;

		GlobalMultiplier_CalculateOnInit_Speed = 1;
		GlobalMultiplier_CalculateOnInit_Profits = 1;
		GlobalMultiplier_CalculateOnInit_Costs = 1;

		// CurrentMoney was just zeroed, so all three of these start at 0.
		MoneyLifeTimeTotal = CurrentMoney;
		MaxMoneyThisSeasson = CurrentMoney;
		MaxMoneyReachedEver = CurrentMoney;


		BuyMultiplier = 1;

		// Diamonds
		_QtyDiamonds = ConfigFile.INIT_DIAMOND; // Initial Diamonds qty

		PlayerLvl = 1;
		PlayerSubLevel = 1;
		Player_MaxLevelReached = 1;  // Just to create it initially as Lvl 1
		// Calculate_SubLevelHP reads PlayerLvl and PlayerSubLevel, so both are set to 1 just above
		// before the first bar is sized.
		CurrentSubLevel_RemainingXP = Calculate_SubLevelHP( 1 );
		TotalLvlOfClickers_LifeTime = 0;
		QtyClickersUnlocked = 0;
		QtyUnlockedMinions = 0;

		QtyUnlockedMinionsLifeTime = 0;

		//----------------------
		//      Rewards
		
		Debug.Log( "----- GameLogic Init: Create Manager Rewards" );
		// Created before LoadGame, which calls ManagerRewards.LoadData, and before the offline
		// calculation, which steps it forward.
		ManagerRewards = new RewardsManager();
		ManagerRewards.Init();
		
		//------------------------
		//      Players
		
		Debug.Log( "----- GameLogic Init: Wait for FriendsManager.Instance" );
		yield return new WaitUntil( () => null != FriendsManager.Instance );
		FriendsManager.Instance.LoadFriendList();
		
		//------------------------
		//      Skins
		
		// Load Skins Manager after Clickers were Created.
		// Wait until GLobal Skins manager is inited
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "M";
		Debug.Log( "----- GameLogic Init: Wait for SkinsManager.Instance" );
		yield return new WaitUntil( () => null != SkinsManager.Instance );
		SkinsManager.Instance.Initialize();
		yield return new WaitUntil( () => SkinsManager.Instance.INITED == true );
		
		//------------------------
		//     Achievements
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "N";
		Debug.Log( "----- GameLogic Init: Wait for AchievementsManager.Instance" );
		yield return new WaitUntil( () => null != AchievementsManager.Instance );
		AchievementsManager.Instance.Initialize();
		
		//------------------------
		//      Prestige
		//------------------------
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "O";
		Debug.Log( "----- GameLogic Init: Wait for PrestigeManager.Instance" );
		yield return new WaitUntil( () => null != PrestigeManager.Instance );
		PrestigeManager.Instance.Initialize();


		//------------------------
		//      Facebook
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "P";
		Debug.Log( "----- GameLogic Init: Wait for FacebookManager.Initialize" );
		FBManager.Instance.Initialize(); // Is Safe to call it twice, ( to init existing user info )
		yield return new WaitUntil( () => FBManager.Instance.Inited == true );


		//------------------------
		//      Worlds
		//------------------------
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "Q";
		Debug.Log( "----- GameLogic Init: Wait for WorldsManager.Initialize" );
		yield return new WaitUntil( () => null != WorldsManager.Instance );
		WorldsManager.Instance.Initialize();



		//-------------------------------
		//   Create Lists of Minions
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "R";
		Debug.Log( "----- GameLogic Init: Create Minions Lists" );
		UIPanel_Minions.Instance.InitializeLists();

		// -----------------------------
		// 	   Initializing Tap Manager
		Debug.Log( "----- GameLogic Init: Init Tap Manager" );
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "S";
		TapManager.Instance.Initialize();

		//------------------------
		//   AFK rewards
		//------------------------
		//   GET TIMES FROM LAST DATETIME 


		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "T";
		Debug.Log( "----- GameLogic Init: Wait for Loading Game" );
		// DataLoaded is cleared first so the wait below cannot pass on a value left from an
		// earlier run.
		DataLoaded = false;
		LoadGame (); // At The End!!! With All datas Created
		yield return new WaitUntil( () => DataLoaded == true ); // Wait until its done.


		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "U";
		Debug.Log( "----- GameLogic Init: Wait for AnimatedSeagull.Instance" );
		yield return new WaitUntil( () => null != AnimatedSeagull.Instance );
		AnimatedSeagull.Instance.Initialize();

		Debug.Log( "----- GameLogic Init: Wait for UI_ModalRateUs.Instance" );
		yield return new WaitUntil( () => null != UI_ModalRateUs.Instance );
		UI_ModalRateUs.Instance.Initialize();

		//--------------------
		//   All Panels On Top
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "V";
		Debug.Log( "----- GameLogic Init: Wait for CanvasManager.Instance" );
		yield return new WaitUntil( () => null != CanvasManager.Instance );
		CanvasManager.Instance.Initialize();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "W";
		Debug.Log( "----- GameLogic Init: Wait for ClickerSkillsManager.Instance" );
		yield return new WaitUntil( () => null != ClickerSkillsManager.Instance );
		ClickerSkillsManager.Instance.Initialize();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "X";
		Debug.Log( "----- GameLogic Init: Wait for TutorialManager.Instance" );
		yield return new WaitUntil( () => null != TutorialManager.Instance );
		TutorialManager.Instance.Initialize();
		
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "Y";
		Debug.Log( "----- GameLogic Init: Wait for UI_Manager.Instance" );
		yield return new WaitUntil( () => null != UI_Manager.Instance );
		UI_Manager.Instance.Initialize();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "Z";
		Debug.Log( "----- GameLogic Init: Wait for UpdateTapPlayer_BarOnList.Instance" );
		yield return new WaitUntil( () => null != UpdateTapPlayer_BarOnList.Instance );
		UpdateTapPlayer_BarOnList.Instance.Initialize();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "AA";
		Debug.Log( "----- GameLogic Init: Wait for Panel Left Init" );
		UIPanel_LeftNotifs.Instance.Initialize ();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "BB";
		Debug.Log( "----- GameLogic Init: Wait for UI_Modal_Gifts.Instance" );
		yield return new WaitUntil( () => null != UI_Modal_Gifts.Instance );
		UI_Modal_Gifts.Instance.Initialize();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "CC";
		Debug.Log( "----- GameLogic Init: Wait Dialogues_Player.Instance" );
		yield return new WaitUntil( () => null != Dialogues_Player.Instance );
		Dialogues_Player.Instance.Initialize();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "DD";
		Debug.Log( "----- GameLogic Init: Wait for UI_MastersDone_Popup.Initialize" );
		yield return new WaitUntil( () => null != UI_MastersDone_Popup.Instance );
		UI_MastersDone_Popup.Instance.Initialize();
		
		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "EE";
		Debug.Log( "----- GameLogic Init: Wait for Panel MiniGames.Initialize" );
		yield return new WaitUntil( () => null != UIPanel_MiniGames.Instance );
		UIPanel_MiniGames.Instance.Initialize();

		// ---------- FIRST TIME WAS PLAYED ---------------
		if (TotPlayerPref.HasKey ("GameInitialized") == false) 
		{
			// Creation time is stored in whole seconds counted from DateTime ticks, the same clock
			// LastSavedTime uses.
			TimeSpan elapsedSpanNow = new TimeSpan (DateTime.Now.Ticks);
			double CreationTime = Math.Floor (elapsedSpanNow.TotalSeconds);
			TotSaver.SaveDouble ("CreationTime", CreationTime);

			// Diamonds stored under PersistedDiamonds are credited locally and to the server, and
			// the key is then removed so they are granted only once.
			if (TotPlayerPref.HasKey ("PersistedDiamonds")) {
				AddDiamonds (TotPlayerPref.GetDouble ("PersistedDiamonds"), false);
				TotPlayerPref.DeleteKey ("PersistedDiamonds");
			}

			QuickSaveGame(true); // to create clickers with no Level. But DONT CHANGE ---- GameInitialized
			// The forced save spreads clicker and minion saves over frames in DelayedFirstSaving;
			// loading continues only after that coroutine flags completion.
			yield return new WaitUntil (() => SaveDataCreated == true );
		}

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "FF";
		Debug.Log( "----- GameLogic Init: Calculate AFK Money" );
		// The offline coroutine clears IsOnAFKCalculation before it waits for INITED. That lets
		// the wait that follows end and INITED be set, and the coroutine shows the away popup
		// later on its own.
		StartCoroutine ("CalculateEarningsSinceLastLogin"); // Is the longest process

		//Waiting for AFK money Calculation.
		yield return new WaitUntil( () => IsOnAFKCalculation == false );

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "GG";

		// Saving and ticking begin only here. The timers are zeroed so the first periodic server
		// update comes a full interval later.
		INITED = true;
		STOPSAVING = false;
		SecondsFromLastSaveGame= 0;
		SecondsFromLast_ServerUpdate= 0;

		NotificationManager.Instance.GetNotificationLoadedId ();

		// FRIST TIME AND LATER
		if (TotPlayerPref.HasKey ("GameInitialized") == true)
		{
			Debug.Log( "----- GameLogic Init: If not first Time" );
			Debug.Log( "----- GameLogic Init: Init After First Init" );
			// Skipped on a first run. Otherwise the cloud manager continues its own setup and a
			// cloud save is sent with the freshly loaded state.
			PlayFabManager.Instance.Init_AfterGameLogic ();
			PlayFabManager.Instance.SaveOnCloud (true);
		}

		//------------------------
		//      Teams
		//------------------------

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "HH";
		Debug.Log( "----- GameLogic Init: Wait for TeamsManager.Instance" );
		yield return new WaitUntil( () => null != TeamsManager.Instance );
		TeamsManager.Instance.Initialize();

		//------------------------
		//      Top Panel
		//------------------------
		Debug.Log( "----- GameLogic Init: Wait for TopPanel.Instance" );
		yield return new WaitUntil( () => null != TopPanel.Instance );
		TopPanel.Instance.Initialize();

		Debug.Log( "----- GameLogic Init: Wait for TopMasterIcons.Instance" );
		yield return new WaitUntil( () => null != TopMasterIcons.Instance );
		TopMasterIcons.Instance.Initialize();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "II";
		Debug.Log( "----- GameLogic Init: Dispatch On Init" );
		GlobalEventsDispatcher.Instance.Dispatch_OnGameLogicInitialized();

		LoaderSceneManager.LoadingSteps_Current += 1 ;	LoaderSceneManager.StepCode = "JJ";

		// Leaderobard
		GPlayManager.Instance.Leaderboards_Update();
	}
	
	//----------------------------------- 
	//      APPLICATION STATES 
	//----------------------------------- 
	private void OnApplicationQuit() {
		// The cloud save is sent on every quit, but local data is written only after INITED, so
		// quitting during loading does not store loading defaults.
		PlayFabManager.Instance.SaveOnCloud (true);

		if (INITED) {
			QuickSaveGame (false);
			TotSaver.SaveKeys ();
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Keys are flushed on every pause change, before the ad check, so even ad-related pauses
		// persist pending keys.
		TotSaver.SaveKeys ();

		// While a video ad runs, both pausing and resuming return here, so no save, timestamp or
		// reload happens around the ad.
		if (AdsManager.ShowingVideo) {
			return; // Video Ads Pause. Avoid to do anything
		}

		if (pauseStatus) {

			PlayFabManager.Instance.SaveOnCloud (true);
			PlayFabManager.Instance.LogEvent("APP_PAUSED_IN");
			
			QuickSaveGame(false);
			TotSaver.SaveKeys ();
			AppPaused = true;
			// Pause time uses the same tick-based seconds as the resume check below.
			var elapsedSpanNow = new TimeSpan(System.DateTime.Now.Ticks);
			TimeSincePaused = elapsedSpanNow.TotalSeconds;
			
			STOP_UPDATING = true; 
			STOPSAVING = true;

			// ONLY FOR NOTIFICATIONS. DISABLE BOOSTS
			if( null != ManagerRewards && ManagerRewards.HasPending_Nats_Boost() ){
				// Schedules a reminder when boosts are still pending and cancels any such reminder
				// otherwise.
				NotificationManager.Instance.ScheduleNotification_BoostsForgot();
			} else {
				NotificationManager.Instance.CancelForgotNats();
			}

		}else{

			// Working Again
			var elapsedSpanNow = new TimeSpan(System.DateTime.Now.Ticks);
			// Away time in seconds. If Awake's large starting value is still in place, this is
			// negative and both checks below are skipped.
			double TimeDifference = elapsedSpanNow.TotalSeconds - TimeSincePaused;
			string TimeDifferenceString = TimeDifference.ToString();
			if (TimeDifference > 100) {
				Dictionary<string, object> Props = new Dictionary<string, object>();
				Props.Add ("TimePaused", TimeDifferenceString);
				PlayFabManager.Instance.LogEvent ("APP_PAUSED_OUT", Props);
			}

			// Beyond this gap the current scene is reloaded from scratch instead of simply
			// resuming.
			if (TimeDifference > (60*4) + ( 20 )) {// 4 min 20 secs
				Application.LoadLevel ( Application.loadedLevelName );
			}

			STOP_UPDATING = false;
			// Saving stays off while the init coroutine is still loading; it turns it on at its end.
			STOPSAVING = !INITED;

			//Teams
			TeamsManager.Instance.AskTeamsAndTournamentsData ();
		}
	}

	// All Actions and Logic on tap 
	public void OnTapForMoney(tk2dUIItem thingThatCalledMe){
		TapManager.Instance.OnTapForMoney (thingThatCalledMe);
	}

	// Start Touching
	public void OnDownTap(tk2dUIItem thingThatCalledMe){
		TapManager.Instance.OnDownTap (thingThatCalledMe);
	}

	// On UP
	public void OnReleaseTap(){
		TapManager.Instance.OnReleaseTap ();
	}


	/// <summary>
	/// Credits earnings for the time since the last save by running CalculateEarnings and the
	/// rewards update over the gap in chunks, one chunk per frame. It then reports the session to a
	/// cloud script and, once loading and the disclaimer are done, shows the away popup.
	/// </summary>
	IEnumerator CalculateEarningsSinceLastLogin()
	{
		// A first run has no saved timestamp, so nothing is credited.
		if (TotPlayerPref.HasKey ("GameInitialized") == false) {
			IsOnAFKCalculation = false;
			yield break; // FIRST TIME
		}

		// Time away is not paid after a prestige; the flag is deleted so the next startup
		// calculates normally.
		if (TotSaver.LoadBoolean ("COMES_FROM_PRESTIGE", true, false)) {
			IsOnAFKCalculation = false;
			OnJustPrestiged ();
			TotSaver.DeleteKey ("COMES_FROM_PRESTIGE");
			yield break; // TIME AFTER PRESTIGE, Avoid Afk Earning after Prestige.
		}

		IsOnAFKCalculation = true;

		var elapsedSpanNow = new TimeSpan(System.DateTime.Now.Ticks);
		// LastSavedTime comes from LoadGame. If the clock is at or behind it, the span is zero or
		// negative and the loop below never runs.
		TimeFromLastPlay = elapsedSpanNow.TotalSeconds - LastSavedTime;

		double MoneyBeforeUpdate = CurrentMoney;

		TimeSpan spanTimeAFK = TimeSpan.FromSeconds(TimeFromLastPlay);
		BoostedTimeFromLastPlay = 0;

		// Chunks shrink step by step. A 2-hour gap runs as 1 h, then 30 min (since 1 h is not
		// above 1 h), then the final 30 min, and any gap of 30 min or less runs in a single pass.
		double TimeForCalculation_Total = TimeFromLastPlay;
		while( TimeForCalculation_Total > 0){

			// Boost Exception
			double TimeToCalculate = TimeForCalculation_Total;
			// A positive boost limit shorter than the remaining time caps the chunk and takes
			// precedence over the ladder below.
			double Max_Rewards = ManagerRewards.GetMax_Boost_Time_For_offline();
			if (TimeToCalculate > Max_Rewards && Max_Rewards > 0)
			{
				// If there are boosts pending, Calculate Faster
				TimeToCalculate = Max_Rewards;
			} else if (TimeToCalculate > 86400 * 25) {
				TimeToCalculate = 86400 * 25;
			} else if (TimeToCalculate > 86400 * 15) {
				TimeToCalculate = 86400 * 15;
			} else if (TimeToCalculate > 86400 * 3) {
				TimeToCalculate = 86400 * 3;
			} else if (TimeToCalculate > 86400 * 1.5f) {
				TimeToCalculate = 86400 * 1.5f;
			} else if (TimeToCalculate > 86400) {
				TimeToCalculate = 86400;
			} else if (TimeToCalculate > (60*60*12) ) {
				TimeToCalculate = (60*60*12);
			} else if (TimeToCalculate > (60*60*6) ) {
				TimeToCalculate = (60*60*6);
			} else if (TimeToCalculate > (60*60*1) ) {
				TimeToCalculate = (60*60*1);
			} else if (TimeToCalculate > (60*30) ) {
				TimeToCalculate = (60*30);
			}

			// Rewards are stepped by the same chunk of time as earnings, so both stay in step
			// during catch-up.
			CalculateEarnings (TimeToCalculate);
			ManagerRewards.Update (TimeToCalculate);
			TimeForCalculation_Total -= Math.Abs (TimeToCalculate);

			Debug.Log ( "Money AFK Calculate " + MoneyGeneratedAFK.GetString() + "   Time Remaining:" + TimeForCalculation_Total );
			// Yielding after each chunk keeps frames flowing during long catch-ups.
			yield return new WaitForEndOfFrame ();
		}

		MoneyGeneratedAFK.Rebase ();

		Currency MoneyNow = new Currency ();
		MoneyNow.Value = CurrentMoney;
		MoneyNow.Rebase ();

		// Cleared before the INITED wait below; the init coroutine waits for this flag before it
		// sets INITED.
		IsOnAFKCalculation = false;

		// Shows the whole hours of the span, whole days included, then minutes and seconds, so 26
		// hours shows as 26:00:00.
		string TimePassedST = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)spanTimeAFK.TotalHours, spanTimeAFK.Minutes, spanTimeAFK.Seconds).Split(new char[1]{'.'})[0];

		Dictionary<string,object> BodyDict = new Dictionary<string,object>();
		BodyDict.Add("MoneyGeneratedAFK", MoneyGeneratedAFK.GetString(false) );
		BodyDict.Add("UserName", PlayerUserName );
		BodyDict.Add("TimeSinceLastLogin", TimePassedST );
		BodyDict.Add("LogQty", dLoginTimes );
		BodyDict.Add("CurrentMoney", MoneyNow.GetString(false) );
		BodyDict.Add("ClickersDiscovered", QtyClickersUnlocked );
		BodyDict.Add("Prestiges", PrestigeManager.Instance.PrestigesQty );
		BodyDict.Add("APKVersion", Application.version );

		// Send relogin event to cloud script
		PlayFab.ClientModels.ExecuteCloudScriptRequest request = new PlayFab.ClientModels.ExecuteCloudScriptRequest() { 
			FunctionName = "ReLoggedEvent",
			FunctionParameter = BodyDict
		};
		// The result and error callbacks are empty, so the event is sent without using any reply.
		PlayFabClientAPI.ExecuteCloudScript (request, (ExecuteCloudScriptResult result) => { }, (PlayFabError error) => { });


		// WAIT UNTIL INIT and DISCLAIMER CLOSED
		yield return new WaitUntil (() => INITED == true && LoaderSceneManager.DisclaimerClosed == true );

		// The popup needs positive away earnings and more than 90 seconds away.
		if (MoneyGeneratedAFK.Value > 0 && spanTimeAFK.TotalSeconds > 90) {
			ShowPopup_WhileYouAFK (spanTimeAFK);
		}
	}


	#region Creation Of Clickers
	
	void CreatePowerCards()
	{
		// Parses the remote text if it was downloaded, otherwise the bundled CSV text stored
		// during init.
		string[,] grid = CSVReader.SplitCsvGrid (PlayFabDataManager.LOADED_POWERCARD_CONFIG );
		PowerCardsManager.Instance.Initialize (grid);
	}

	/// <summary>
	/// Builds clickers from the config grid, indexed as [column, row] with row 0 as the header.
	/// Each clicker's cost, speed and profit are derived from the previous clicker's, and the
	/// clicker's base minions are then attached. It recreates AllClickers, AllMinions and both
	/// lookup tables, so CreateFreeMinions must run after it.
	/// </summary>
	void CreateClickerGames(){

		AllClickers = new List<OneClickerGame>();
		AllMinions = new List<OneMinionGame> ();

		AllClickersByID = new Dictionary<string, OneClickerGame>();
		AllClickersByAvatarName = new Dictionary<string, OneClickerGame>();

		// Remote config is used whenever it is non-empty.
		string CSV_TEXT = ( PlayFabDataManager.LOADED_CLICKER_CONFIG != string.Empty ) 
						? PlayFabDataManager.LOADED_CLICKER_CONFIG
						: CSV_ClickerGames.text;

		//------------------------
		//		GAMES
		//------------------------
		string [,] grid_Games = CSVReader.SplitCsvGrid( CSV_TEXT );
		// Stores the number of data rows, the grid's row count minus the header.
		ConfigFile.QTY_OF_CLICKERS = grid_Games.GetLength(1) - 1;
		for (int n = 0; n < (ConfigFile.QTY_OF_CLICKERS - 1); n++)
		{
			// Clickers are not instantiated here; row n+1 of the grid is written into the nth
			// object already held by UI_ListOfClickers.
			OneClickerGame newClick = UI_ListOfClickers.Instance.List_of_Clickers[n];
			newClick.IsTest = false;
			newClick.gameObject.SetActive( true );

			AllClickers.Add( newClick );

			newClick.PositionInlist = n;

			// Load from CSV
			newClick.ID = grid_Games[0, n+1];
			newClick.ClickerName = grid_Games[1, n+1];
			newClick.AvatarImage = grid_Games[2, n+1];
			newClick.Cost_Incremental = double.Parse(grid_Games[3, n+1]);
			double BC_a = double.Parse(grid_Games[4, n+1]);
			double BC_p = double.Parse(grid_Games[5, n+1]);
			// Values are stored as a mantissa and a power of ten: a=2 and p=3 give 2000.
			double BC_TimesBaseCost = BC_a * Math.Pow(10 , BC_p);
			double BS_TimesPrevious = double.Parse(grid_Games[6, n+1]);
			double BP_a = double.Parse(grid_Games[7, n+1]);
			double BP_p = double.Parse(grid_Games[8, n+1]);
			double BP_TimesBaseCost = BP_a * Math.Pow(10 , BP_p);
			double MinionBase_CostMoney = double.Parse(grid_Games[9, n+1]);
			double DataTool = double.Parse(grid_Games[10, n+1]);
			double Minion_Speed_Change = MinionBase_CostMoney;
			double Minion_Profit_Change_a = double.Parse(grid_Games[11, n+1]);
			double Minion_Profit_Change_p = double.Parse(grid_Games[12, n+1]);
			double Minion_Profit_Change = Minion_Profit_Change_a * Math.Pow(10 , Minion_Profit_Change_p);
			double Minion_ProfitPowerToApply = double.Parse(grid_Games[13, n+1]);
			double Minion_Third_Change_a = double.Parse(grid_Games[14, n+1]);
			double Minion_Third_Change_p = double.Parse(grid_Games[15, n+1]);
			double Minion_Third_Change = Minion_Third_Change_a * Math.Pow(10 , Minion_Third_Change_p);
			double Minion_ThirdPowerToApply = double.Parse(grid_Games[16, n+1]);

			// Variables Calculus for Clickers
			if( n == 0 )
			{
				// PREPARATIONS FROM CSV
				newClick.Base_Cost = BC_TimesBaseCost;
				newClick.Base_Profits = BP_TimesBaseCost;
				newClick.Base_Speed = ( BS_TimesPrevious );
				newClick.Cost_Proportion_From_Previous = 1f;

			}
			else
			{
				// Cost is a multiple of the previous clicker's cost: a factor of 20 on a previous
				// base cost of 100 gives 2000.
				newClick.Base_Cost = ( BC_TimesBaseCost ) * AllClickers[n-1].Base_Cost;

				// BASE_SPEED = previous game speed multiplied by the factor from the CSV
				newClick.Base_Speed = AllClickers[n-1].Base_Speed * BS_TimesPrevious;

				// Rproduc equals the cost factor, because the base cost was just derived from the
				// previous clicker's.
				double Rproduc = (newClick.Base_Cost / AllClickers[n-1].Base_Cost);

				// Profit scales with the cost ratio and inversely with the speed factor, then by
				// the profit factor: a previous profit of 10, ratio 20, speed factor 3 and profit
				// factor 1.5 give 10*20/3*1.5 = 100.
				newClick.Base_Profits = (AllClickers[n-1].Base_Profits * Rproduc) * ( 1 / BS_TimesPrevious );

				newClick.Base_Profits *= BP_TimesBaseCost;

				newClick.Cost_Proportion_From_Previous = Rproduc;
			}

			// Dictionary.Add throws on a repeated key, which would stop init at this clicker.
			AllClickersByID.Add( newClick.ID , newClick );
			AllClickersByAvatarName.Add( newClick.AvatarImage , newClick );

			// Asign Styles
			newClick.StyleColor = GlobalFunctions.HexToColor (grid_Games [17, n + 1]);
			newClick.FontStyleColor = GlobalFunctions.HexToColor (grid_Games [18, n + 1]);

			// -----------------------------------------
			// Minions From csv For This Clikcer
			newClick.Description = grid_Games[19, n+1];
			newClick.SpecialSkillName = grid_Games[20, n+1];
			newClick.SpecialSkillDescription = grid_Games[21, n+1];

			// Initialize runs only after every CSV field, cost and style has been assigned.
			newClick.Initialize();

			//----------------------------
			//---- Data for Minions

			string [,] grid_Minions = CSVReader.SplitCsvGrid( CSV_Minions.text ); //  this assume that minions are ordered by level to buy and locked by clicker.

			// The minion sheet is parsed again for every clicker, and the loop below scans all of
			// its rows.
			int Row_last = grid_Minions.GetLength(1); // How many minions exist in file

			int LvlMinionValid = 0;
			for (int i = 1; i < Row_last - 1; i++) // 0 is the header, last is "display last summary"
			{
				// Only rows whose column 3 equals this clicker's ID and whose column 12 reads
				// CLICKER_BASE become this clicker's minions; every other row is skipped here.
				string ClickerIDForMe = grid_Minions[3,i];
				if( ClickerIDForMe != newClick.ID ||
					grid_Minions [12, i] != "CLICKER_BASE" ) continue;

				OneMinionGame newMinion = new OneMinionGame();
				newMinion.IDNumber = int.Parse( grid_Minions[1,i] );
				newMinion.MyClickerGame = newClick;
				newMinion.MinionName = grid_Minions[2,i];
				newMinion.Description = grid_Minions[10,i];
				newMinion.IDClickerGame = grid_Minions[3,i];
				newMinion.MoneyCost = new Currency();
				
				double BC_a_Minion = double.Parse(grid_Minions[4,i]);
				double BC_p_Minion = double.Parse(grid_Minions[5,i]);
				newMinion.MoneyCost.Create(BC_a_Minion , BC_p_Minion);
				// Matching rows are numbered in file order, and the first three take their costs
				// and effects from the clicker row, so the sheet's order decides which minion gets
				// which role.
				LvlMinionValid ++;
				// A row whose sheet cost is 0 or less keeps that cost and gets no effect, yet
				// still uses up a position in the count; rows after the third also keep the sheet
				// cost.
				if( newMinion.MoneyCost.Value > 0 )
				{
					// The first minion costs base cost times column 9 and changes speed by column
					// 10. The second and third cost base cost times their scaled factors and
					// change profit by columns 13 and 16.
					if( LvlMinionValid == 1 ) {
						newMinion.MoneyCost.Value = newClick.Base_Cost * MinionBase_CostMoney;
						newMinion.EarningsChange = 0;
						newMinion.SpeedChange = DataTool;
						newMinion.CostsChange = 0;
					} else if ( LvlMinionValid == 2 ) {
						newMinion.MoneyCost.Value = newClick.Base_Cost * Minion_Profit_Change;
						newMinion.EarningsChange = Minion_ProfitPowerToApply;
						newMinion.SpeedChange = 0;
						newMinion.CostsChange = 0;
					} else if ( LvlMinionValid == 3 ) {
						newMinion.MoneyCost.Value = newClick.Base_Cost * Minion_Third_Change;
						newMinion.EarningsChange = Minion_ThirdPowerToApply;
						newMinion.SpeedChange = 0;
						newMinion.CostsChange = 0;
					}

					newMinion.MoneyCost.Rebase();

				}
				newMinion.PrestigesCost_Required = double.Parse(grid_Minions[6,i]);
				newMinion.Image = grid_Minions[11,i];
				newMinion.MyType = OneMinionGame.MinionType.CLICKER_BASE;
				newMinion.Quote = grid_Minions[13,i];
				
				newMinion.Initialize();

				// Each base minion goes into both its clicker's list and the global list that
				// saving, loading and prestige walk through.
				newClick.AllMinions.Add( newMinion );
				AllMinions.Add( newMinion );

			}
		}

		// Marks the list as filled once every row has been applied.
		UI_ListOfClickers.Instance.Completed = true;
	}

	/// <summary>
	/// Creates every minion whose column 12 is not CLICKER_BASE, taking its cost, effects and type
	/// entirely from the sheet and attaching it to no clicker. It only appends to AllMinions, which
	/// CreateClickerGames must already have created.
	/// </summary>
	void CreateFreeMinions()
	{
		// Data for Minions
		string [,] grid_Minions = CSVReader.SplitCsvGrid( CSV_Minions.text );

		int Row_last = grid_Minions.GetLength(1); // How many minions exist in file

		for (int i = 1; i < Row_last - 1; i++) // 0 is the header, last is "display last summary"
		{
			string ClickerIDForMe = grid_Minions[3,i];

			if( grid_Minions [12, i] == "CLICKER_BASE" )
				continue;

			OneMinionGame newMinion = new OneMinionGame();

			newMinion.IDNumber = int.Parse( grid_Minions[1,i] );
			newMinion.ID = int.Parse( grid_Minions[1,i] );
			newMinion.MyClickerGame = null;
			newMinion.MinionName = grid_Minions[2,i];
			newMinion.Description = grid_Minions[10,i];
			newMinion.IDClickerGame = grid_Minions[3,i];
			newMinion.MoneyCost = new Currency();
			newMinion.MoneyCost.Create( double.Parse(grid_Minions[4,i]) , double.Parse(grid_Minions[5,i]) );

			newMinion.PrestigesCost_Required = double.Parse(grid_Minions[6,i]);
			newMinion.EarningsChange = double.Parse(grid_Minions[7,i]);
			newMinion.SpeedChange = double.Parse(grid_Minions[8,i]);
			newMinion.CostsChange = double.Parse(grid_Minions[9,i]);
			
			newMinion.Image = grid_Minions[11,i];
			// Enum.Parse throws if column 12 names no MinionType member.
			newMinion.MyType = (OneMinionGame.MinionType) System.Enum.Parse( typeof(OneMinionGame.MinionType) , grid_Minions[12,i] );
			newMinion.Quote =grid_Minions[13,i];
			
			newMinion.Initialize();
			
			AllMinions.Add( newMinion );
			
		}

	}



	#endregion

	//----------------------- 
	//      UPDATES 
	//----------------------- 
	void FixedUpdate()
	{
		// Any change to runInBackground is undone on the next step.
		if (Application.runInBackground) {
			Application.runInBackground = false;
		}

		// This timer grows even before init and while updating is stopped.
		ModalSupport.LastTimeTried += Time.deltaTime;

		if (!INITED)
			return;

		if (STOP_UPDATING)
			return;

		// Values below 1 are raised to 1, so game time never runs slower than real time.
		if (TimeMultiplier < 1)
			TimeMultiplier = 1;

		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so earnings advance by the
		// fixed step times TimeMultiplier.
		double DeltaTimeMultiplied = Time.deltaTime * TimeMultiplier;

		TotalTimeOnline += DeltaTimeMultiplied;

		// THIS IS THE MOST IMPORTANT ROUTINE !!!!!!!!!!!!!!!!!!!
		CalculateEarnings( DeltaTimeMultiplied );
		ManagerRewards.Update (DeltaTimeMultiplied);
		TapManager.Instance.Update ();

		// The save and server timers use unscaled time, so a higher TimeMultiplier does not make
		// these calls more frequent.
		SecondsFromLastSaveGame += Time.deltaTime;
		SecondsFromLast_ServerUpdate += Time.deltaTime;
		// This timer drives only the generic player-info push; no local save happens in this
		// branch.
		if (SecondsFromLastSaveGame > 2) // 2 seconds
		{
			PlayFabDataManager.Instance.UpdatePlayer_GenericInfo();
			SecondsFromLastSaveGame = 0;
		}

		if (SecondsFromLast_ServerUpdate > 20) // 20 seconds
		{
			InventoryManager.Instance.Load_Playfab_Inventory ();
			PlayFabDataManager.Instance.Update_Server_Vars ();
			SecondsFromLast_ServerUpdate = 0;
		}

		if (CurrentMoney < 0)
			_CurrentMoney = 0;

		//// Record Max Money
		if (CurrentMoney > MaxMoneyThisSeasson)
			MaxMoneyThisSeasson = CurrentMoney;
		if (CurrentMoney > MaxMoneyReachedEver)
			MaxMoneyReachedEver = CurrentMoney;

		// Secret skins code
		if (CurrentMoney >= 1e9) {
			// Two secret skins unlock on balance alone, at 1e9 and 1e12, and the unlock call
			// repeats on every step while the balance stays above the threshold.
			SkinsManager.Instance.UnlockSecretSkin (SkinsManager.ESecretSkinName.Ameli);
		}
		if (CurrentMoney >= 1e12) {
			SkinsManager.Instance.UnlockSecretSkin (SkinsManager.ESecretSkinName.Eduardo);
		}

	}

	//------------------------
	//    LEVEL UP DATA
	//------------------------
	public double Total_HP_Current_SubLevel()
	{
		return Calculate_SubLevelHP (PlayerSubLevel);
	}

	/// <summary>
	/// Returns the XP needed for sublevel ForSublevel at the current PlayerLvl: 3.5 × ForSublevel ×
	/// 1.2^(PlayerLvl−1) × PlayerLvl^PlayerLvl × 1.015^ForSublevel, followed by level-based
	/// factors. The buff and last-sublevel steps read the PlayerSubLevel field instead of the
	/// argument, so results for other sublevels still depend on the current one.
	/// </summary>
	public double Calculate_SubLevelHP( double ForSublevel )
	{
		double HPSubLevelCalc;
		double q = (PlayerLvl - 1) * 15 + 1;
		double b = 1.2;
		double r = 1.015;
		double a = 3.5;
		double Ft = ForSublevel * Math.Pow(b , PlayerLvl - 1);
		double Fr = Math.Pow( PlayerLvl , PlayerLvl ) * Math.Pow( r, ForSublevel);
		// At level 1 and sublevel 1 this gives 3.5 × 1 × 1 × 1.015 = 3.5525. The buff below
		// multiplies it by 1 × (1 + 1/15 × 1) ≈ 1.067, for about 3.79, and no level or
		// last-sublevel factor applies.
		HPSubLevelCalc = a * Ft * Fr;
		
		// Buff
		HPSubLevelCalc *= (PlayerLvl*PlayerLvl) * (1.0f + ( PlayerSubLevel / 15 ) * PlayerLvl );

		// Correcion mathematica
		if (PlayerLvl >= 4)
			HPSubLevelCalc *= 2;
		// The level factors stack. Level 5 gets ×2, ×2 and ×3, for ×12 in all, and level 10 totals
		// ×9000 (2·2·3·3·5·10·5).
		if (PlayerLvl >= 5)
			HPSubLevelCalc *= 2;
		if (PlayerLvl >= 3)
			HPSubLevelCalc *= 3;
		if (PlayerLvl > 7)
			HPSubLevelCalc *= 3;
		if (PlayerLvl > 8)
			HPSubLevelCalc *= 5;
		if (PlayerLvl > 9)
			HPSubLevelCalc *= 10;
		// From level 10 upward, this factor grows as 5 raised to (level − 9).
		if ( PlayerLvl >= 10) {
			double B = (PlayerLvl - 9);
			HPSubLevelCalc *= Math.Pow(5.0f, B);
		}
		if (PlayerLvl > 10)
			HPSubLevelCalc *= 15;

		if (PlayerLvl > 11)
			HPSubLevelCalc *= 10;
		
		if ( PlayerLvl > 15 )
			HPSubLevelCalc *= PlayerLvl * 10;
		
		if ( PlayerLvl > 25 )
			HPSubLevelCalc *= 25 * ( PlayerLvl );
		
		if ( PlayerLvl > 35 )
			HPSubLevelCalc *= 25 * ( PlayerLvl ) * ( PlayerLvl );
		
		if ( PlayerLvl > 50 )
			HPSubLevelCalc *= 50 ;
		
		// Its the last sublevel in this lvl
		if( ( PlayerSubLevel % 15 ) == 0 )
		{
			// Applies when PlayerSubLevel is a multiple of 15, the bar that finishes a level. The
			// factor is ×3 at level 1 and rises with level up to 30 plus the floored tenth of the
			// level from level 20 on.
			if( PlayerLvl == 1 ) HPSubLevelCalc *= 3f;
			else if( PlayerLvl < 4 ) HPSubLevelCalc *= 5f;
			else if( PlayerLvl < 8 ) HPSubLevelCalc *= 10f;
			else if( PlayerLvl < 12 ) HPSubLevelCalc *= 15f;
			else if( PlayerLvl < 20 ) HPSubLevelCalc *= 20f;
			else HPSubLevelCalc *= 30f + Math.Floor( PlayerLvl / 10d );
		}


		return HPSubLevelCalc;
	}

	/// <summary>
	/// Subtracts XP from the current sublevel bar. When the bar runs out, it either advances the
	/// sublevel and refills the bar, or at the end of a level hands over to LevelUp or the tap
	/// prompt. XP beyond what empties the bar is dropped, not carried over.
	/// </summary>
	public void AddXP_RestBars( double XP )
	{

		if( bMustTapLevelUp )
			return;

		CurrentSubLevel_RemainingXP -= XP;
		
		// Reaching exactly 0 does not complete the bar; the value must go below 0.
		if( CurrentSubLevel_RemainingXP < 0 )
		{
			CurrentSubLevel_RemainingXP = 0;
			
			// True when PlayerSubLevel is a multiple of 15, which is the last sublevel of a level.
			if( ((PlayerSubLevel + 1) % 15 == 1)  &&  PlayerSubLevel != 1 )
			{
				// Double Check if its fine to level up
				if( PlayerLvl == Player_MaxLevelReached )
				{
					// Must tap to level up
					bMustTapLevelUp = true;

					TopMasterIcons.Instance.OnBar_Finished();
				} else {
					// Si se permite y esta bien.
					LevelUp();
				}


				// Neither branch refills the bar here. The tap branch leaves it at 0 until LevelUp
				// runs, and LevelUp sizes the new bar itself.
				return;
			}
			else
			{
				// Any other sublevel moves up one step, the new bar is sized for it, and the
				// sublevel event fires.
				PlayerSubLevel += 1;
				CurrentSubLevel_RemainingXP = Calculate_SubLevelHP(PlayerSubLevel);

				// Dispatchs
				GlobalEventsDispatcher.Instance.Dispatch_New_SubLevel( PlayerSubLevel );
			}
		}
		txt_LevelHp = CurrentSubLevel_RemainingXP.ToString();

	}

	/// <summary>
	/// Moves to the next level and sublevel, sizes the new bar, and fires first-time effects when a
	/// new maximum is reached. AddXP_RestBars calls it directly for levels that were already
	/// reached before.
	/// </summary>
	public void LevelUp()
	{
		bMustTapLevelUp = false;

		PlayerSubLevel += 1;
		PlayerLvl += 1;
		CurrentSubLevel_RemainingXP = 0;
		// The bar is sized after PlayerLvl increments, so the new level's formula applies.
		CurrentSubLevel_RemainingXP = Calculate_SubLevelHP( PlayerSubLevel );

		
		// Replaying a level that was already reached skips the story popup, the dispatch and the
		// analytics event.
		if (PlayerLvl > Player_MaxLevelReached) {
			Player_MaxLevelReached = PlayerLvl;

			UI_StoryPopups.Instance.Show_Corresponding( 2.2f );

			// Dispatchs
			GlobalEventsDispatcher.Instance.Dispatch_LevelUp( PlayerLvl );

			Dictionary<string, object> BodyDict = new Dictionary<string, object>();
			BodyDict.Add("NewLevel", PlayerLvl.ToString());

			// Log level up event
			PlayFabManager.Instance.LogEvent ("PLAYER_LEVEL_UP", BodyDict);
		}

		// Runs on every level up while the maximum is 3, not only when it first becomes 3.
		if (Player_MaxLevelReached == 3)
		{
			AnimatedSeagull.Instance.ForceComing();
		}

		CanvasManager.Instance.ShowLevelUpPlayer();

		SoundManager.Instance.PlaySFX_LevelUp_Ki();
		
		if (OnPlayerLevelUp != null) OnPlayerLevelUp();


		// Saves at once, although QuickSaveGame still returns without saving if STOPSAVING is set
		// or a minigame is open.
		QuickSaveGame(false);
		PlayFabDataManager.Instance.UpdatePlayer_GenericInfo();
	}

	/// <summary>
	/// Advances every clicker by DeltaTime seconds. It builds the global speed, cost and profit
	/// products, refreshes each clicker, pays collected profit through AddMoney, and updates the
	/// totals and achievements. FixedUpdate calls it with the fixed step and the offline
	/// calculation with chunks up to days long.
	/// </summary>
	public void CalculateEarnings(  double DeltaTime  )
	{
		// Record Max Money
		if (CurrentMoney > MaxMoneyThisSeasson) {
			// This check sees the balance before this call's earnings; during live play,
			// FixedUpdate also raises the maximum after each call.
			MaxMoneyThisSeasson = CurrentMoney;
			AchievementsManager.Instance.RegisterValue (EAchievementType.MAX_MONEY, MaxMoneyThisSeasson);
		}

		// Compute Global Multipliers
		GlobalMultiplierCalculated_Speed = 1f 
			*GlobalMultiplierVolatile_Speed
			*GlobalMultiplierPersistent_Speed
			*GlobalMultiplierUntilClose_Speed 
			*GlobalMultiplier_CalculateOnInit_Speed;
		
		// Each product starts at 1. With Volatile at 2, Persistent at 1.5 and the rest at 1, the
		// profit product is 3, and a prestige multiplier of 3 below raises it to 9.
		GlobalMultiplierCalculated_Costs = 1f 
			*GlobalMultiplierVolatile_Costs
			*GlobalMultiplierPersistent_Costs
			*GlobalMultiplierUntilClose_Costs 
			*GlobalMultiplier_CalculateOnInit_Costs;
		
		GlobalMultiplierCalculated_Profits = 1f 
			* GlobalMultiplierVolatile_Profits 
			* GlobalMultiplierPersistent_Profits
			* GlobalMultiplierUntilClose_Profits 
			* GlobalMultiplier_CalculateOnInit_Profits;

		GlobalMultiplierCalculated_Profits *= PrestigeManager.Instance.Multiplier_Profit;


		// Extra from science Multipliers
		GlobalMultiplierCalculated_Speed *= ClickerSkill_Maths.Instance.Maths_MultiplierSpeed;

		// All ascended for profit multiplier
		int l = AllClickers.Count;
		// Each ascended clicker multiplies the global profit product by its TOTAL_ALL_MULTIPLIER,
		// so two ascended clickers at 2 and 3 add a factor of 6.
		for( int i=0; i<l ; i++)
		{
			if( AllClickers[i].IsAscended ){
				GlobalMultiplierCalculated_Profits *= AllClickers[i].TOTAL_ALL_MULTIPLIER;
			}
		}

		// ----------------- Power up rewards *
		ManagerRewards.UpdateMultipliers
		( ref GlobalMultiplierCalculated_Speed, ref GlobalMultiplierCalculated_Profits , ref GlobalMultiplierCalculated_Costs);




		// Skins Collects Multiplier for this calculation
		SkinAbities_Manager.ApplyCollectsMultiplier ( ref GlobalMultiplierCalculated_Profits );

		// Skins Speed Multiplier
		SkinAbities_Manager.ApplySpeedMultiplier( ref GlobalMultiplierCalculated_Speed );

		TotalEarningsPerSecond = 0;
		QtyClickersUnlocked = 0;

		for( int j=0; j<l ; j++)
		{
			OneClickerGame Clicker = AllClickers[j];

			// CALCULATE EARNINGS AND CHANGE-SPEED BY MINIONS, MULTIPLIERS AND EVERYTHING
			Clicker.UpdateData ();

			// Read after UpdateData, so these values reflect the multipliers computed in this
			// call.
			double ProfitForCollect = Clicker.Calculated_Profits;
			double SpeedEarnings = Clicker.Calculated_ProfitPerSec;
			double Calculated_Speed = Clicker.Calculated_Speed;
			
			// Locked clickers add their rate too, at whatever value UpdateData reports.
			TotalEarningsPerSecond += SpeedEarnings;
			
			if( ! Clicker.Locked )
			{
				QtyClickersUnlocked ++;
			}

			//MONEY RECEIVED FOR EACH IF ITS ACTIVE
			if( Clicker.LevelOwned <= 0 )
			{
				// An unowned clicker's timer is held at 0.
				Clicker.TimeForCollect = 0;
			}
			else
			{
				if( Clicker.ActiveMinions.Count == 0 )
				{
					// if not owning minion
					
					if( Clicker.MustTapCollect )
					{
						// Must Tap
						// do nothing, just wait here until user tap ok
					}
					else
					{
						// Without minions the timer only fills. It stops at the full cycle or at
						// Base_Speed, whichever comes first, and sets MustTapCollect; nothing is
						// paid in this branch.
						Clicker.TimeForCollect += DeltaTime;
						
						// Automatic to 100 and Wait for Tap players
						if( Clicker.TimeForCollect >= Clicker.Calculated_Speed
						  || Clicker.TimeForCollect > Clicker.Base_Speed)
						{
							Clicker.MustTapCollect = true;
							Clicker.TimeForCollect = Clicker.Calculated_Speed;
						}
					}

				}
				else // If has active minions
				{
					if( Clicker.MustTapCollect )
					{
						// Once minions are active, a collect that was left waiting is completed
						// automatically.
						Clicker.Collect();
					}

					if( Clicker.GoingTooFast )
					{
						// A fast clicker is paid continuously: rate × DeltaTime in money plus
						// DeltaTime/Calculated_Speed fractional collects, so 0.5 s on a 0.1 s
						// cycle counts 5 collects.
						double MultiplyForCollect = SpeedEarnings * DeltaTime;
						AddMoney( MultiplyForCollect );

						double QtyShouldCollect = (1/Clicker.Calculated_Speed)*DeltaTime; 
						Clicker.QtyCollectedProfit += QtyShouldCollect;
						Clicker.QtyCollectsDone += QtyShouldCollect;
						Clicker.QtyCollectedProfitLifeTime += QtyShouldCollect;
						Clicker.ProfitsAccumulated += MultiplyForCollect;
						Clicker.ProfitsAccumulatedLifeTime += MultiplyForCollect;
						
						
						// Analytics
						MoneyLifeTimeThisSeasson += MultiplyForCollect;
						MoneyLifeTimeTotal += MultiplyForCollect;
					}
					else
					{
						Clicker.TimeForCollect += DeltaTime;

						if( Clicker.TimeForCollect >=  Clicker.Calculated_Speed )
						{
							// Whole and partial cycles are paid together, and the timer then
							// returns to 0. With a 2 s cycle and 3 s accumulated, it pays 1.5 ×
							// profit and subtracts 2 × 1.5 = 3 s.
							double QtyShouldCollect = Clicker.TimeForCollect / Clicker.Calculated_Speed; 
							Clicker.QtyCollectedProfit += QtyShouldCollect;
							Clicker.QtyCollectedProfitLifeTime += QtyShouldCollect;
							Clicker.QtyCollectsDone += QtyShouldCollect;

							double MultiplyForCollect = ProfitForCollect * QtyShouldCollect;
							Clicker.ProfitsAccumulated += MultiplyForCollect;
							Clicker.ProfitsAccumulatedLifeTime += MultiplyForCollect;
							AddMoney( MultiplyForCollect );
							
							// Analytics
							MoneyLifeTimeThisSeasson += MultiplyForCollect;
							MoneyLifeTimeTotal += MultiplyForCollect;

							Clicker.TimeForCollect -= ( Clicker.Calculated_Speed * QtyShouldCollect );
						}
					}
				}
			}
		}


		// Calculate Achievements
		AchievementsManager.Instance.RegisterValue (EAchievementType.UPGRADES_QTY_ONEGAME, TotalLvlOfClickers);
		// Registered on every call, including each offline chunk.
		AchievementsManager.Instance.RegisterValue (EAchievementType.UPGRADES_QTY_TOTAL, TotalLvlOfClickers_LifeTime);
		AchievementsManager.Instance.RegisterValue (EAchievementType.PROFITS_PER_SEC, TotalEarningsPerSecond);
	}

	/// <summary>
	/// Writes economy, level, multiplier and manager state to storage and stamps LastSavedTime,
	/// which the next startup uses to measure time away. ForcedByInit lets the first-run save
	/// bypass STOPSAVING and hands the clicker and minion saves to DelayedFirstSaving.
	/// </summary>
	public void QuickSaveGame( bool ForcedByInit = false )
	{
		if (STOPSAVING && !ForcedByInit)
			return;

		// A user cant play and close ( or receive a call ) at the same time
		// so its safe to save the game
		if (UI_Manager.MINIGAME_OPENED)
			return;

		AchievementsManager.Instance.RegisterValue (EAchievementType.PRESTIGES_QTY, PrestigeManager.Instance.PrestigesQty);

		var elapsedSpanNow = new TimeSpan(System.DateTime.Now.Ticks);
		// Floored seconds from DateTime ticks; the offline calculation subtracts this value from
		// the same clock.
		LastSavedTime = Math.Floor(elapsedSpanNow.TotalSeconds);

		TotSaver.SaveDouble ("LastSavedTime", LastSavedTime);
		TotSaver.SaveDouble ("TotalTimeOnline", TotalTimeOnline);

		TotSaver.SaveDouble ("MyMoney", CurrentMoney);
		TotSaver.SaveDouble ("MoneySession", MoneyLifeTimeThisSeasson);
		TotSaver.SaveDouble ("MoneyLifeTime", MoneyLifeTimeTotal);
		TotSaver.SaveDouble ("MaxMoneyThisSeasson", MaxMoneyThisSeasson);
		TotSaver.SaveDouble ("MaxMoneyReachedEver", MaxMoneyReachedEver);

		TotPlayerPref.SetInt ("BuyMultiplier", BuyMultiplier);

		//Globals
		TotSaver.SaveDouble ("GlobalMultiplierVolatile_Profits", GlobalMultiplierVolatile_Profits);
		// Only the Volatile and Persistent families are stored; UntilClose and CalculateOnInit
		// start at 1 on every init.
		TotSaver.SaveDouble ("GlobalMultiplierVolatile_Costs", GlobalMultiplierVolatile_Costs);
		TotSaver.SaveDouble ("GlobalMultiplierVolatile_Speed", GlobalMultiplierVolatile_Speed);
		TotSaver.SaveDouble ("GlobalMultiplierPersistent_Profits", GlobalMultiplierPersistent_Profits);
		TotSaver.SaveDouble ("GlobalMultiplierPersistent_Costs", GlobalMultiplierPersistent_Costs);
		TotSaver.SaveDouble ("GlobalMultiplierPersistent_Speed", GlobalMultiplierPersistent_Speed);

		// TapPower
		TapManager.Instance.Save ();

		// Cristals
		TotSaver.SaveDouble ("QtyDiamonds", _QtyDiamonds);

		// Player Lvl
		TotSaver.SaveInt ("PlayerLvl", PlayerLvl);
		TotSaver.SaveDouble ("PlayerSubLevel", PlayerSubLevel);
		TotSaver.SaveInt ("MaxLvlReached", Player_MaxLevelReached);
		TotSaver.SaveDouble ("CurrentLevel_RemainingXP", CurrentLevel_RemainingXP);
		TotSaver.SaveDouble ("CurrentSubLevel_RemainingXP", CurrentSubLevel_RemainingXP);

		// Clickers Levels
		TotSaver.SaveDouble ("TotalLvlOfClickers", TotalLvlOfClickers);
		TotSaver.SaveDouble ("TotalLvlOfClickers_LifeTime", TotalLvlOfClickers_LifeTime);

		TotSaver.SaveDouble ("QtyUnlockedMinions", QtyUnlockedMinions);
		TotSaver.SaveDouble ("QtyUnlockedMinionsLifeTime", QtyUnlockedMinionsLifeTime);

		PrestigeManager.Instance.SaveData ();

		// Manager Rewards
		ManagerRewards.SaveData();

		// Power Cards
		PowerCardsManager.Instance.SaveData ();

		// A normal save writes every clicker and minion in this frame.
		if( ! ForcedByInit )
		{
			//---------------------
			//   ALL CLICKERS
			//---------------------
			int nCountClickers = AllClickers.Count;
			for( int i=0; i<nCountClickers ; i++)
			{
				AllClickers[i].SaveData();
			}
			
			//---------------------
			//   ALL Miniones
			//---------------------
			int nCountMinions = AllMinions.Count;
			for( int i=0; i<nCountMinions ; i++)
			{
				AllMinions[i].SaveData();
			}
		} else 
		{
			// A forced save hands these to a coroutine that writes them one at a time with short
			// waits and sets SaveDataCreated when done.
			StartCoroutine ("DelayedFirstSaving");
		}
		


		// Save Achievements
		AchievementsManager.Instance.SaveData ();
	}

	/// <summary>
	/// Saves each clicker and then each minion with a 0.01 s wait between saves, rereading the list
	/// counts on every pass, and then flags SaveDataCreated for the first-run wait in init.
	/// </summary>
	IEnumerator DelayedFirstSaving(){
		
		// Save Clickers
		for( int i=0; i<AllClickers.Count ; i++)
		{
			AllClickers[i].SaveData();
			yield return new WaitForSeconds( 0.01f );
		}
		
		// Save Minions
		for( int i=0; i<AllMinions.Count ; i++)
		{
			AllMinions[i].SaveData();
			yield return new WaitForSeconds( 0.01f );
		}

		SaveDataCreated = true;
	}

	/// <summary>
	/// Restores the state written by QuickSaveGame into fields, managers, clickers and minions; on
	/// a first run, with no GameInitialized key, it loads nothing. Either way it sets DataLoaded,
	/// which the init coroutine waits on, and it needs the clickers, minions and ManagerRewards to
	/// exist already.
	/// </summary>
	public void LoadGame()
	{
		// -----------
		// FIRST TIME
		// -----------
		if (TotPlayerPref.HasKey ("GameInitialized") == false) {
			Debug.Log ("---- LOAD GAME: NO, FIRST TIME PLAYING");
			DataLoaded = true;
			return; // FIRST TIME
		}
		Debug.Log ("---- LOAD GAME Will Init");
		// -----------
		// LOAD GAME
		// ----------	
		LastSavedTime = TotSaver.LoadDouble ("LastSavedTime", false, 0);
		TotalTimeOnline = TotSaver.LoadDouble ("TotalTimeOnline", true, 0);

		Debug.Log (TotSaver.LoadDouble ("MyMoney", false, 0));
		_CurrentMoney = TotSaver.LoadDouble ("MyMoney", false, 0);
		MoneyLifeTimeThisSeasson = TotSaver.LoadDouble ("MoneySession", false, 0);
		MoneyLifeTimeTotal = TotSaver.LoadDouble ("MoneyLifeTime", false, 0);
		MaxMoneyThisSeasson = TotSaver.LoadDouble ("MaxMoneyThisSeasson", false, 0);
		MaxMoneyReachedEver = TotSaver.LoadDouble ("MaxMoneyReachedEver", false, 0);

		// Read from TotPlayerPref, the same store QuickSaveGame writes it to.
		BuyMultiplier = TotPlayerPref.GetInt ("BuyMultiplier");

		GlobalMultiplierVolatile_Profits = TotSaver.LoadDouble ("GlobalMultiplierVolatile_Profits", false, 0);
		GlobalMultiplierVolatile_Costs = TotSaver.LoadDouble ("GlobalMultiplierVolatile_Costs", false, 0);
		GlobalMultiplierVolatile_Speed = TotSaver.LoadDouble ("GlobalMultiplierVolatile_Speed", false, 0);
		GlobalMultiplierPersistent_Profits = TotSaver.LoadDouble ("GlobalMultiplierPersistent_Profits", false, 0);
		GlobalMultiplierPersistent_Costs = TotSaver.LoadDouble ("GlobalMultiplierPersistent_Costs", false, 0);
		GlobalMultiplierPersistent_Speed = TotSaver.LoadDouble ("GlobalMultiplierPersistent_Speed", false, 0);

		// Tap Power
		TapManager.Instance.Load ();
		
		// Cristals
		_QtyDiamonds = TotSaver.LoadDouble ("QtyDiamonds", false, 0);
		
		// Player Lvl
		PlayerLvl = TotSaver.LoadInt ("PlayerLvl", false, 0);
		PlayerSubLevel = TotSaver.LoadDouble ("PlayerSubLevel", false, 0);
		Player_MaxLevelReached = TotSaver.LoadInt ("MaxLvlReached", false, 0);
		CurrentLevel_RemainingXP = TotSaver.LoadDouble ("CurrentLevel_RemainingXP", false, 0);
		// The saved remainder is capped at the bar size computed from the level and sublevel
		// loaded just above, so it never exceeds a full bar; those loads must stay ahead of this
		// line.
		CurrentSubLevel_RemainingXP = Math.Min( Calculate_SubLevelHP (PlayerSubLevel) , TotSaver.LoadDouble ("CurrentSubLevel_RemainingXP", false, 0));
		
		// Clickers Levels
		TotalLvlOfClickers = TotSaver.LoadDouble ("TotalLvlOfClickers", true, 0);
		TotalLvlOfClickers_LifeTime = TotSaver.LoadDouble ("TotalLvlOfClickers_LifeTime", true, 0);

		QtyUnlockedMinions = TotSaver.LoadDouble ("QtyUnlockedMinions", false, 0);
		QtyUnlockedMinionsLifeTime = TotSaver.LoadDouble ("QtyUnlockedMinionsLifeTime", false, 0);

		// Manager Rewards
		ManagerRewards.LoadData ();

		//---------------------
		//   ALL CLICKERS
		//---------------------
		int nCountClickers = AllClickers.Count;
		for( int i=0; i<nCountClickers ; i++)
		{
			AllClickers[i].LoadData();
		}
		
		//---------------------
		//   ALL Miniones
		//---------------------
		int nCountMinions = AllMinions.Count;
		for( int i=0; i<nCountMinions ; i++)
		{
			AllMinions[i].LoadData();
		}
		
		// Power Cards
		PowerCardsManager.Instance.LoadData ();
		
		// Achievements
		AchievementsManager.Instance.LoadData ();
		
		// Prestige
		PrestigeManager.Instance.LoadData ();

		DataLoaded = true;
	}
	
	/// <summary>
	/// Deletes the stored keys for the player, economy, tap power, levels and every manager,
	/// clicker and minion, but does not reset any fields in memory. Removing GameInitialized makes
	/// the next LoadGame and offline calculation treat the player as new.
	/// </summary>
	public void DeleteAllData()
	{
		// Player
		TotPlayerPref.DeleteKey ("GameInitialized");
		TotSaver.DeleteKey ("UserName");

		// Data
		TotSaver.DeleteKey ("LastSavedTime");
		TotSaver.DeleteKey ("TotalTimeOnline");

		TotSaver.DeleteKey ("MyMoney");
		TotSaver.DeleteKey ("MoneySession");
		TotSaver.DeleteKey ("MoneyLifeTime");
		TotSaver.DeleteKey ("MaxMoneyThisSeasson");
		TotSaver.DeleteKey ("MaxMoneyReachedEver");

		TotPlayerPref.DeleteKey ("BuyMultiplier");

		//Globals
		TotSaver.DeleteKey ("GlobalMultiplierVolatile_Profits");
		TotSaver.DeleteKey ("GlobalMultiplierVolatile_Costs");
		TotSaver.DeleteKey ("GlobalMultiplierVolatile_Speed");
		TotSaver.DeleteKey ("GlobalMultiplierPersistent_Profits");
		TotSaver.DeleteKey ("GlobalMultiplierPersistent_Costs");
		TotSaver.DeleteKey ("GlobalMultiplierPersistent_Speed");

		// Tap Power
		TotSaver.DeleteKey ("TapPower_LevelUpgraded");
		TotSaver.DeleteKey ("TapPowerMultiplier_Volatile");
		TotSaver.DeleteKey ("TapPowerMultiplier_Persistent");
		TotSaver.DeleteKey ("TapsTotalQty");

		// TimeMultiplier is removed too, so the next init falls back to 1.
		TotSaver.DeleteKey ("TimeMultiplier");
		
		// Fragments
		TotSaver.DeleteKey("Fragments");
		TotSaver.DeleteKey("FragmentsLifeTime");
		
		// DIAMONDS
		TotSaver.DeleteKey("QtyDiamonds");
		
		// Player Lvl
		TotSaver.DeleteKey("PlayerLvl");
		TotSaver.DeleteKey("PlayerSubLevel");
		TotSaver.DeleteKey("CurrentLevel_RemainingXP");
		TotSaver.DeleteKey("CurrentSubLevel_RemainingXP");

		// Clickers Levels
		TotSaver.DeleteKey ("TotalLvlOfClickers");
		TotSaver.DeleteKey ("TotalLvlOfClickers_LifeTime");

		TotSaver.DeleteKey ("QtyUnlockedMinions");
		TotSaver.DeleteKey ("QtyUnlockedMinionsLifeTime");

		// Prestige
		PrestigeManager.Instance.DeleteData ();

		// Manager Rewards
		ManagerRewards.DeleteData ();

		// Power Cards
		PowerCardsManager.Instance.DeleteData ();

		// Delete All Clickers and Minions Inside
		//---------------------
		//   ALL CLICKERS
		//---------------------
		int nCountClickers = AllClickers.Count;
		for( int i=0; i<nCountClickers ; i++)
		{
			AllClickers[i].DeleteData();
		}
		
		//---------------------
		//   ALL Miniones
		//---------------------
		int nCountMinions = AllMinions.Count;
		for( int i=0; i<nCountMinions ; i++)
		{
			AllMinions[i].DeleteData();
		}

		// Thropies
		AchievementsManager.Instance.DeleteData ();
	}

	//-------------- UTILS FUNCTIONS & EVENTS -----
	public void ShowPopup_WhileYouAFK( TimeSpan AFKTime )
	{
		// The span is passed to the modal before the modal is shown.
		UI_Manager.Instance.ModalWhileAFK.AFKTime = AFKTime;
		UI_Manager.Instance.ModalWhileAFK.Show( true );


	}


	//----------------------------------------
	//   Events CAllBacks from Ads
	//----------------------------------------
	public void OnRewardAdFinished( bool Success, string Type )
	{
	}

	//----------------------------------------
	//   Prestige
	//----------------------------------------
	public void Prestige( double NewMultiplier, double PointToTeam = 0, int CardsCommon = 0, int CardsGold = 0 )
	{
		// Ticking stops before the reset, so no earnings are added while values are being cleared.
		STOP_UPDATING = true;

		// The prestige manager receives the new multiplier and the rewards before local values are
		// cleared.
		PrestigeManager.Instance.Prestige (NewMultiplier, PointToTeam, CardsCommon, CardsGold);

		// Reset Player Level
		PlayerLvl = 1;
		// Player_MaxLevelReached is kept, so replayed levels up to it are gained without a tap.
		PlayerSubLevel = 1;
		CurrentSubLevel_RemainingXP = Calculate_SubLevelHP( 1 );

		// Reset Economy
		_CurrentMoney = 0;
		// Along with the balance, the season totals restart, while lifetime money and the all-time
		// maximum are kept.
		MoneyLifeTimeThisSeasson = 0;
		MaxMoneyThisSeasson = 0;
		TotalLvlOfClickers = 0;

		// Volatile multipliers reset, while Persistent ones carry across prestiges.
		GlobalMultiplierVolatile_Costs = 1d;
		GlobalMultiplierVolatile_Profits = 1d;
		GlobalMultiplierVolatile_Speed = 1d;

		// Tap Power
		TapManager.Instance.TapPowerMultiplier_Volatile = 1d;
		TapManager.Instance.TapPower_LevelUpgraded = 1d;

		//---------------------
		//   ALL CLICKERS
		//---------------------
		for( int i=0; i<AllClickers.Count ; i++)
		{
			OneClickerGame Clicker = AllClickers[i];
			Clicker.ResetForPrestige();
		}

		//---------------------
		//   ALL Miniones
		//---------------------
		for( int i=0; i<AllMinions.Count ; i++)
		{
			// Minion save data is deleted, but QtyUnlockedMinionsLifeTime is kept.
			AllMinions[i].DeleteData();
		}

		QtyUnlockedMinions = 0;

		// The save runs before the flag is written, and the flag makes the next startup skip
		// offline earnings once.
		QuickSaveGame(false);
		TotSaver.SaveBoolean ("COMES_FROM_PRESTIGE", true);

		CutManager_Prestige.Instance.ShowEffect();
	}
}
