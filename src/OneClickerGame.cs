/*
 * Runs one clicker entry in the list of clickers. It stores the clicker's progress under keys that
 * start with ID, computes cost, cycle time and profit from base values times several multiplier
 * layers, and shows one of three states: locked, discovered but not bought, or active. UpdateData
 * is the refresh entry point: it computes cost, then speed, then profit, checks discovery, and
 * then picks a visual routine by Locked and LevelOwned. Update runs every frame, switches
 * containers and blocks buying while the entry sits above a reference transform. Upgrade buys
 * levels up to the next boost level, and the boost at that level is bought separately through
 * Do_UpgradeBoost. Collect pays one cycle's profit once the timer has filled.
 */
using UnityEngine;
using TMPro;
using System;
using System.Collections.Generic;
using System.Linq;

public class OneClickerGame : MonoBehaviour {
    public bool IsTest = false;

    public OneFloatingPhone FloatingPhone;


    public GameObject Container_Locked;
    public GameObject Container_BuyFirst;
    public GameObject Container_ActiveUpgrading;


    public tk2dSprite sp_Avatar;
    public tk2dSprite sp_Avatar_Gold;
    public tkUI_ButtonExtended btn_Avatar;

    public TextMeshPro txt_ClickerName;
    public TextMeshPro txt_ClickerName_BuyFirst;
    public TextMeshPro txt_ClickerName_Locked;
    public TextMeshPro txt_SpecialSkillInfo;

    public TextMeshPro txt_CollectTime;
    public TextMeshPro txt_Level;
    public Currency ForPrint_Profit;
    public TextMeshPro txt_Profits;
    public Currency ForPrint_Cost;
    public TextMeshPro txt_CostsBuy;
    public TextMeshPro txt_CostsUpgrade;
    public TextMeshPro txt_QtyUpgrade;
    public TextMeshPro txt_CostsBoost;
    public TextMeshPro txt_BoostDetail;
    public TextMeshPro txt_LockedRequirement;

    public tk2dUIProgressBar progress_BoostLevel;
    BoxCollider ColliderAvatarButton;

    public tkUI_ButtonExtended btn_BuyFirstTime;
    public tkUI_ButtonExtended btn_Upgrade;
    public tkUI_ButtonExtended btn_BoostUp;
    public tkUI_ButtonExtended btn_Ascension;

    /// <summary>
    /// Returns true whatever the clicker's state.
    /// </summary>
    public bool Show_Locked {
        get {
            return true;
        }
    }

    /// <summary>
    /// True for a discovered clicker with no levels bought, the same test Update uses for
    /// Container_BuyFirst.
    /// </summary>
    public bool Show_FirstBuy {
        get {
            return !Locked && LevelOwned == 0;
        }
    }

    public bool Show_ActiveUpgrading {
        get {
            return !Locked && LevelOwned > 0;
        }
    }

    public GameObject Signal_OnSale;

    public tk2dUIProgressBar progress_Collecting;

    public tk2dSprite[] MinionSpots;
    public One_ClickerBoost_Line[] All_BoostInfo_Lines;

    public GameObject goBtnUpgrade;

    public tk2dSprite spBackground;
    /// <summary>
    /// Any collider that enters or leaves this object's trigger flips visibleOnList; the other
    /// collider is not checked.
    /// </summary>
    private void OnTriggerEnter(Collider coll) {        
        visibleOnList = true;
    }

    private void OnTriggerExit(Collider coll) {     
        visibleOnList = false;  
    }

    #region Save
    /// <summary>
    /// Removes the per-clicker keys under the ID prefix. Some keys have an underscore after the ID
    /// and some do not, so each string must match SaveData and LoadData exactly. The ClickerLocked
    /// and FirstTimeBuyingAClickerEver keys are not removed here.
    /// </summary>
    public void DeleteData() {
        TotSaver.DeleteKey(ID.ToString() + "_Lvl");
        TotSaver.DeleteKey(ID.ToString() + "_LvlEver");
        TotSaver.DeleteKey(ID.ToString() + "_AccPrfts");
        TotSaver.DeleteKey(ID.ToString() + "_AccPrftsEver");
        TotSaver.DeleteKey(ID.ToString() + "_QtyCllcts");
        TotSaver.DeleteKey(ID.ToString() + "_QtyCllctsEver");
        TotSaver.DeleteKey(ID.ToString() + "_QtyCllctsDone");
        TotSaver.DeleteKey(ID.ToString() + "_MinionsEver");
        TotSaver.DeleteKey(ID.ToString() + "_TimeToCllct");
        TotSaver.DeleteKey(ID.ToString() + "MultVol_Speed");
        TotSaver.DeleteKey(ID.ToString() + "MultVol_Cost");
        TotSaver.DeleteKey(ID.ToString() + "MultVol_Prfts");
        TotSaver.DeleteKey(ID.ToString() + "QtBoosts");
        TotSaver.DeleteKey(ID.ToString() + "Ascend");
        TotSaver.DeleteKey(ID.ToString() + "MultPers_Speed");
        TotSaver.DeleteKey(ID.ToString() + "MultPers_Cost");
        TotSaver.DeleteKey(ID.ToString() + "MultPers_Prfts");
        TotSaver.DeleteKey(ID.ToString() + "NxtLvlToBoost");
        TotSaver.DeleteKey(ID.ToString() + "PrevLvlBoosted");
        TotSaver.DeleteKey(ID.ToString() + "_ActiveMinions");
    }
    /// <summary>
    /// Writes counters, multipliers, boost count, ascension flag and active minions under
    /// ID-prefixed keys that LoadData reads back. The UntilClose and CalculateOnInit multipliers
    /// are not written and start at 1 again through Initialize.
    /// </summary>
    public void SaveData() {
        TotSaver.SaveInt(ID.ToString() + "_Lvl", LevelOwned);
        TotSaver.SaveDouble(ID.ToString() + "_LvlEver", LevelsLifeTime);
        TotSaver.SaveDouble(ID.ToString() + "_AccPrfts", ProfitsAccumulated);
        TotSaver.SaveDouble(ID.ToString() + "_AccPrftsEver", ProfitsAccumulatedLifeTime);
        TotSaver.SaveDouble(ID.ToString() + "_QtyCllcts", QtyCollectedProfit);
        TotSaver.SaveDouble(ID.ToString() + "_QtyCllctsEver", QtyCollectedProfitLifeTime);
        TotSaver.SaveDouble(ID.ToString() + "_QtyCllctsDone", QtyCollectsDone);
        TotSaver.SaveDouble(ID.ToString() + "_MinionsEver", QtyMinionsLifeTime);

        // A clicker cycling faster than 0.15 s stores no partial timer. Otherwise the elapsed time
        // is rounded up to whole seconds, e.g. 3.2 is stored as 4.
        if (GoingTooFast) {
            TotSaver.SaveDouble(ID.ToString() + "_TimeToCllct", 0);
        }
        else {
            TotSaver.SaveDouble(ID.ToString() + "_TimeToCllct", Math.Ceiling(TimeForCollect));
        }
        

        TotSaver.SaveDouble(ID.ToString() + "MultVol_Speed", MultiplierVolatile_Speed);
        TotSaver.SaveDouble(ID.ToString() + "MultVol_Cost", MultiplierVolatile_Cost);
        TotSaver.SaveDouble(ID.ToString() + "MultVol_Prfts", MultiplierVolatile_Profits);

        TotSaver.SaveDouble(ID.ToString() + "MultPers_Speed", MultiplierPersistent_Speed);
        TotSaver.SaveDouble(ID.ToString() + "MultPers_Cost", MultiplierPersistent_Cost);
        TotSaver.SaveDouble(ID.ToString() + "MultPers_Prfts", MultiplierPersistent_Profits);

        TotSaver.SaveInt(ID.ToString() + "QtBoosts", Qty_Boosts_Done);
        TotSaver.SaveBoolean(ID.ToString() + "Ascend", IsAscended);

        // Active minions become one string that starts with "NON" and adds "*" plus each IDNumber,
        // e.g. IDs 3 and 7 give "NON*3*7", and an empty list gives "NON". LoadData splits on '*'
        // and skips the "NON" token.
        String SaveForActiveMinions = "NON";
        for (int i = 0; i < ActiveMinions.Count; i++) {
            OneMinionGame game = ActiveMinions[i];
            SaveForActiveMinions += "*" + game.IDNumber.ToString();
        }
        TotSaver.SaveString(ID.ToString() + "_ActiveMinions", SaveForActiveMinions);
    }
    /// <summary>
    /// Reads back what SaveData wrote, then fixes the boost window and clamps LevelOwned into it
    /// before the initial boost values are computed.
    /// </summary>
    public void LoadData() {
        LevelOwned = TotSaver.LoadInt(ID.ToString() + "_Lvl");
        LevelsLifeTime = TotSaver.LoadDouble(ID.ToString() + "_LvlEver",false);
        ProfitsAccumulated = TotSaver.LoadDouble(ID.ToString() + "_AccPrfts",false);
        ProfitsAccumulatedLifeTime = TotSaver.LoadDouble(ID.ToString() + "_AccPrftsEver",false);
        QtyCollectedProfit = TotSaver.LoadDouble(ID.ToString() + "_QtyCllcts",false);
        QtyCollectedProfitLifeTime = TotSaver.LoadDouble(ID.ToString() + "_QtyCllctsEver",false);
        QtyCollectsDone = TotSaver.LoadDouble(ID.ToString() + "_QtyCllctsDone", false);
        QtyMinionsLifeTime = TotSaver.LoadDouble(ID.ToString() + "_MinionsEver",false);

        TimeForCollect = TotSaver.LoadDouble(ID.ToString() + "_TimeToCllct", true, Base_Speed);

        MultiplierVolatile_Speed = TotSaver.LoadDouble(ID.ToString() + "MultVol_Speed", false);
        MultiplierVolatile_Cost = TotSaver.LoadDouble(ID.ToString() + "MultVol_Cost", false);
        MultiplierVolatile_Profits = TotSaver.LoadDouble(ID.ToString() + "MultVol_Prfts", false);

        MultiplierPersistent_Speed = TotSaver.LoadDouble(ID.ToString() + "MultPers_Speed", false);
        MultiplierPersistent_Cost = TotSaver.LoadDouble(ID.ToString() + "MultPers_Cost", false);
        MultiplierPersistent_Profits = TotSaver.LoadDouble(ID.ToString() + "MultPers_Prfts", false);

        // Without a saved key, Qty_Boosts_Done keeps the value it already holds.
        if (TotSaver.HasKey(ID.ToString() + "QtBoosts")) {
            Qty_Boosts_Done = TotSaver.LoadInt(ID.ToString() + "QtBoosts");
        }
        
        IsAscended = TotSaver.LoadBoolean(ID.ToString() + "Ascend");


        // For a clicker that has not ascended, the boost window comes from the boost count. With
        // no boosts, the window is LevelBoosts[0]..LevelBoosts[1] and LevelOwned is capped at
        // LevelBoosts[1]. With k boosts below ASCENSION_BOOST_NUMBER, e.g. k = 2, the window is
        // LevelBoosts[2]..LevelBoosts[3] and a lower LevelOwned is raised to LevelBoosts[2]. At or
        // past the ascension boost count the window is fixed at the last pair and LevelOwned is
        // not clamped.
        if (!IsAscended) {
            if (Qty_Boosts_Done == 0) {
                NextPreviousToBoost = ClickersBoost_Data.LevelBoosts[0];
                NextLevelToBoost = ClickersBoost_Data.LevelBoosts[1];

                if (LevelOwned > NextLevelToBoost) {
                    LevelOwned = NextLevelToBoost;
                }
            }
            else if (Qty_Boosts_Done >= ClickersBoost_Data.ASCENSION_BOOST_NUMBER) {
                NextPreviousToBoost = ClickersBoost_Data.LevelBoosts[ClickersBoost_Data.ASCENSION_BOOST_NUMBER - 1];
                NextLevelToBoost = ClickersBoost_Data.LevelBoosts[ClickersBoost_Data.ASCENSION_BOOST_NUMBER];
            }
            else {
                NextPreviousToBoost = ClickersBoost_Data.LevelBoosts[Qty_Boosts_Done];
                NextLevelToBoost = ClickersBoost_Data.LevelBoosts[Qty_Boosts_Done + 1];

                if (LevelOwned < NextPreviousToBoost) {
                    LevelOwned = NextPreviousToBoost;
                }
            }
        }
        // Called after boost count, ascension flag and multipliers are loaded, so it receives this
        // clicker with its loaded state.
        ClickersBoost_Data.Instance.CalculateInitialValuesFor(this);

        String ActiveMinions_IDs = TotSaver.LoadString(ID.ToString() + "_ActiveMinions", true, "NON");
        // Splits on the '*' character and trims each token; "NON*3*7" gives "NON", "3", "7".
        String[] loadMinionsArray = ActiveMinions_IDs.Split("*"[0]).Select(str => str.Trim()).ToArray();
        // ActiveMinions starts as a new empty list. Each saved ID is matched against AllMinions by
        // IDNumber and Unlock is called on every match. int.Parse throws on a token that is not a
        // number.
        ActiveMinions = new List<OneMinionGame>();
        for (int i = 0; i < loadMinionsArray.Length; i++) {
            String savedID = loadMinionsArray[i];
            if (savedID == "NON") {
                continue;
            }
            int numID = int.Parse(savedID);
            for (int j = 0; j < AllMinions.Count; j++) {
                OneMinionGame game = AllMinions[j];
                if (game.IDNumber == numID) {
                    game.Unlock();
                }
            }
        }
        // The first-purchase tutorial flag is loaded only for the clicker with ID "1".
        if (ID == "1") {
            FirstTimeBuyingAClickerEver = TotSaver.LoadBoolean("FirstTimeBuyingAClickerEver", true, true);
        }

        // The locked state has its own key, "ClickerLocked" plus ID, which CheckIfDiscovered
        // writes when the clicker is discovered.
        Locked = TotSaver.LoadBoolean("ClickerLocked" + ID, true, true);

    }
    /// <summary>
    /// Every clicker loses its levels, accumulated profits and collect count for the season. A
    /// clicker that has not ascended also loses its volatile multipliers, its boosts and its active
    /// minions, and its boost window goes back to 0..10. Persistent multipliers and lifetime
    /// counters are kept in both cases.
    /// </summary>
    public void ResetForPrestige() {
        LevelOwned = 0;
        ProfitsAccumulated = 0;

        if (!IsAscended) {
            MultiplierVolatile_Cost = 1;
            MultiplierVolatile_Profits = 1;
            MultiplierVolatile_Speed = 1;

            Qty_Boosts_Done = 0;
            int count = ActiveMinions.Count;
            // Counted before the list is emptied; an ascended clicker keeps its minions and adds
            // them below.
            QtyMinionsLifeTime += count;
            for (int i = 0; i < count; i++) {
                ActiveMinions.RemoveAt(0);
            }

            NextLevelToBoost = 10;
            NextPreviousToBoost = 0;

            CurrentSpeed = Base_Speed;
            
        }
        

        QtyCollectedProfit = 0;
        // For an ascended clicker this adds its kept minions. For one that has not ascended the
        // list is already empty, so this adds 0.
        QtyMinionsLifeTime += ActiveMinions.Count;
    }
    #endregion






    /// <summary>
    /// Position 0 is discovered by player level, and every later position by money reaching
    /// Base_Cost.
    /// </summary>
    public int PositionInlist;
    public String ID;
    public String ClickerName;
    public String Description;
    public double Base_Cost;
    /// <summary>
    /// Ratio by which the price grows per level; GetCost_For_Qty and GetMaxPurchasable divide by
    /// its logarithm and by (Cost_Incremental - 1).
    /// </summary>
    public double Cost_Incremental;
    Currency BaseCostToPrint;
    public double ProfitCost_Ratio;

    public double Base_Profits;
    public double Base_ProfitMultiplierPerLevel;
    /// <summary>
    /// Seconds per collect cycle before multipliers; a smaller Calculated_Speed means a faster
    /// clicker.
    /// </summary>
    public double Base_Speed;
    public String AvatarImage;
    public Color StyleColor;
    public Color FontStyleColor;

    public int LevelOwned;
    public double LevelsLifeTime;
    /// <summary>
    /// Lower and upper bounds of the current boost window. Upgrade never buys past NextLevelToBoost
    /// until the boost at that level is done.
    /// </summary>
    public int NextPreviousToBoost;
    public int NextLevelToBoost;
    /// <summary>
    /// Seconds elapsed in the current cycle. Progress is TimeForCollect / Calculated_Speed, and the
    /// time left is Calculated_Speed - TimeForCollect.
    /// </summary>
    public double TimeForCollect;

    public double ProfitsAccumulated;
    public double ProfitsAccumulatedLifeTime;
    public double QtyMinionsLifeTime;

    public double QtyCollectedProfit;
    public double QtyCollectedProfitLifeTime;
    public double QtyCollectsDone;

    /// <summary>
    /// Set once the cycle has filled on a clicker with no minions; Collect only pays while it is
    /// set.
    /// </summary>
    public bool MustTapCollect = false;
    /// <summary>
    /// Number of levels the next Upgrade buys, set by CalculateCurrentCost from the buy mode.
    /// </summary>
    public double CurrentBuyQty;
    public double DigitsOfValue;

    public double CurrentSpeed;

    public double TOTAL_ALL_MULTIPLIER = 1;
    public double TOTAL_TAP_MULTIPLIER = 1;

    public double MultiplierUntilClose_Speed;
    public double MultiplierUntilClose_Profits;
    public double MultiplierUntilClose_Costs;

    /// <summary>
    /// Four multiplier layers are multiplied together in speed, cost and profit. Volatile is reset
    /// on prestige unless the clicker has ascended, Persistent survives prestige, and both are
    /// saved. UntilClose and CalculateOnInit are not saved.
    /// </summary>
    public double MultiplierVolatile_Speed;
    public double MultiplierVolatile_Cost;
    public double MultiplierVolatile_Profits;

    public double MultiplierPersistent_Speed;
    public double MultiplierPersistent_Cost;
    public double MultiplierPersistent_Profits;

    public double Multiplier_CalculateOnInit_Speed;
    public double Multiplier_CalculateOnInit_Cost;
    public double Multiplier_CalculateOnInit_Profits;

    public double Calculated_Profits;
    public double Calculated_Speed;
    public double Calculated_Cost;
    public double Calculated_Cost_UpToBoost;
    public double Calculated_ProfitPerSec;
    /// <summary>
    /// Most levels the current money can buy, from GetMaxPurchasable; used in max buy mode.
    /// </summary>
    public double Calculated_CurrentMax;

    /// <summary>
    /// True when the cycle is shorter than 0.15 s; profit is then shown per second and the collect
    /// bar stays full.
    /// </summary>
    public bool GoingTooFast;

    public int QtyCollectionsInWait;
    public int Qty_Boosts_Done = 0;
    public double Qty_Max_ToBoost = 0;
    public bool IsAscended = false;
    public double Cost_Proportion_From_Previous = 0;

    public List<OneMinionGame> AllMinions;
    public List<OneMinionGame> ActiveMinions;
    



    public bool visibleOnList;

    public bool Locked;

    public bool This_lvl_Is_Boost;

    public String SpecialSkillName;
    public String SpecialSkillDescription;
    

    /// <summary>
    /// Sets every multiplier to 1, clears counters, sets the boost window to 0..10, creates the
    /// Currency objects and minion lists that later methods write into, and reads the global
    /// multipliers. Locked starts true, and LoadData replaces it with the saved value.
    /// </summary>
    public void Initialize() {
        Signal_OnSale.SetActive(false);

        String img = "Avatar_" + AvatarImage;
        sp_Avatar.SetSprite(img);
        sp_Avatar_Gold.SetSprite(img + "_Gold");

        MultiplierUntilClose_Speed = 1;
        MultiplierUntilClose_Profits = 1;
        MultiplierUntilClose_Costs = 1;

        MultiplierVolatile_Speed = 1;
        MultiplierVolatile_Cost = 1;
        MultiplierVolatile_Profits = 1;

        MultiplierPersistent_Speed = 1;
        MultiplierPersistent_Cost = 1;
        MultiplierPersistent_Profits = 1;

        Multiplier_CalculateOnInit_Cost = 1;
        Multiplier_CalculateOnInit_Profits = 1;
        Multiplier_CalculateOnInit_Speed = 1;

        LevelsLifeTime = 0;
        ProfitsAccumulated = 0;
        ProfitsAccumulatedLifeTime = 0;
        QtyMinionsLifeTime = 0;
        QtyCollectedProfit = 0;
        QtyCollectedProfitLifeTime = 0;

        BaseCostToPrint = new Currency();
        BaseCostToPrint.Value = Base_Cost;
        // The locked requirement text uses this value, built once from Base_Cost.
        BaseCostToPrint.Rebase();

        LevelOwned = 0;
        NextLevelToBoost = 10;
        NextPreviousToBoost = 0;
        CurrentSpeed = Base_Speed;

        ActiveMinions = new List<OneMinionGame>();
        AllMinions = new List<OneMinionGame>();

        ForPrint_Profit = new Currency();
        ForPrint_Cost = new Currency();

        TOTAL_ALL_MULTIPLIER = ClickersBoost_Data.Instance.GetTotal_AllProfits_Multiplier(this);
        TOTAL_TAP_MULTIPLIER = ClickersBoost_Data.Instance.GetTotalTapMultiplier(this);

        Locked = true;
        if (ID == "1") {
            FirstTimeBuyingAClickerEver = TotSaver.LoadBoolean("FirstTimeBuyingAClickerEver", true, true);
        }
    }

    /// <summary>
    /// Per-frame state. Buttons are enabled here only to be overridden by the position test below,
    /// whose value stands for the frame.
    /// </summary>
    private void Update() {
        btn_Avatar.Interactable = !Locked;
        
        ToolBox.GameObject_SetActive(Container_Locked, Locked);
        ToolBox.GameObject_SetActive(Container_BuyFirst, !Locked && LevelOwned == 0);
        // Shown for any owned level, without checking Locked.
        ToolBox.GameObject_SetActive(Container_ActiveUpgrading, LevelOwned > 0);        

        // Also refreshes the boost window and CurrentEffect_String every frame as a side effect.
        This_lvl_Is_Boost = Check_IfItsBoostUpgrade();

        // Above the reference transform every button is disabled. Below it only the avatar button
        // is re-enabled, and the other buttons keep whatever the visual routines set.
        if (transform.position.y > UI_ListOfClickers.Instance.t_ReferenceToBlockBuys.transform.position.y) {
            btn_Avatar.Interactable = false;
            btn_BoostUp.Interactable = false;
            btn_BuyFirstTime.Interactable = false;
            btn_Upgrade.Interactable = false;
        }
        else {
            btn_Avatar.Interactable = true;
        }
    }

    /// <summary>
    /// Discovery is one-way: a clicker that is already unlocked returns at once. On discovery the
    /// unlocked state is saved, an analytics event is logged, the discovery event is dispatched, a
    /// popup is shown and the clicker's skill hook runs.
    /// </summary>
    private void CheckIfDiscovered() {
        if (!Locked) {
            return;
        }

        bool discovered = false;
        if (PositionInlist > 0) {
            discovered = GameLogic.Instance.CurrentMoney >= Base_Cost || LevelOwned > 0;
        }
        else {
            discovered = GameLogic.Instance.Player_MaxLevelReached >= 2;
        }

        if (discovered) {
            Locked = false;
            TotSaver.SaveBoolean("ClickerLocked" + ID, Locked);


            Dictionary<string, object> ClickerData = new Dictionary<String, object>();
            ClickerData.Add("Clicker Name", ClickerName);
            PlayFabManager.Instance.LogEvent("CLICKER_DISCOVERED", ClickerData, false);

            


            GlobalEventsDispatcher.Instance.Dispatch_ClickerDiscovered(this);

            UI_PopUp_ClickerDiscovered.Instance.ShowClicker(this);

            ClickerSkillsManager.Instance.SkillsByClicker[this].DoWhenClickerDiscovered();
        }
    }

    public Boolean FirstTimeBuyingAClickerEver;

    /// <summary>
    /// The requirement text follows the rule in CheckIfDiscovered: player level 2 for position 0,
    /// and Base_Cost for the others.
    /// </summary>
    private void UpdateVisuals_Locked() {
        sp_Avatar.SetSprite("Avatar_Locked");
        spBackground.color = GlobalFunctions.HexToColor("9FBBDDFF");
        txt_ClickerName_Locked.text = ClickerName;

        ToolBox.GameObject_SetActive(sp_Avatar_Gold.gameObject, false);

        if (PositionInlist == 0) {
            txt_LockedRequirement.text = "Reach Level 2 to Discover";
        }
        else {
            txt_LockedRequirement.text = "Reach " + BaseCostToPrint.GetString() + " to Discover.";
        }
        

    }

    /// <summary>
    /// The buy button depends on MoneyIsEnoughToUpgrade, and since CalculateCurrentCost leaves the
    /// cost at 0 outside the reference band, an entry there stays unbuyable.
    /// </summary>
    private void UpdateVisuals_DiscoveredButNotBuyed() {
        String img = "Avatar_" + AvatarImage;
        sp_Avatar.SetSprite(img);

        spBackground.color = ToolBox.HexToColor("#404040");
        ToolBox.GameObject_SetActive(sp_Avatar.gameObject, !IsAscended);
        ToolBox.GameObject_SetActive(sp_Avatar_Gold.gameObject, IsAscended);

        txt_ClickerName_BuyFirst.text = ClickerName;
        txt_CostsBuy.text = ForPrint_Cost.GetString();

        if (MoneyIsEnoughToUpgrade()) {
            btn_BuyFirstTime.Interactable = true;
        }
        else {
            btn_BuyFirstTime.Interactable = false;
        }
    }

    /// <summary>
    /// Skipped while a minigame is open, which leaves the texts as they were.
    /// </summary>
    private void UpdateVisuals_DiscoveredAndActive() {

        if (UI_Manager.MINIGAME_OPENED) {
            return;
        }

        
        txt_Level.text = "Lvl " + LevelOwned.ToString();

        if (IsAscension_Level() && !IsAscended) {
            txt_Level.text = "Ascension";
        }

        // Fraction of the boost window passed. For example, with the window 10..25 and level 16,
        // this gives 6 / 15 = 0.4.
        progress_BoostLevel.Value = (LevelOwned - NextPreviousToBoost) / (float)(NextLevelToBoost - NextPreviousToBoost);

        


        txt_ClickerName.text = ClickerName;

        spBackground.color = ToolBox.HexToColor("#404040");

        String img = "Avatar_" + AvatarImage;
        sp_Avatar.SetSprite(img);

        ToolBox.GameObject_SetActive(sp_Avatar.gameObject, !IsAscended);
        ToolBox.GameObject_SetActive(sp_Avatar_Gold.gameObject, IsAscended);

        ToolBox.GameObject_SetActive(Signal_OnSale, ClickerSkill_Magnate.Instance.bIsSaleOn);

        if (GoingTooFast) {
            progress_Collecting.Value = 1;
            txt_CollectTime.text = "Collecting at Speed of Light";
        }
        else {
            // Under a minute the remaining time is shown in seconds, e.g. speed 5 and elapsed 1.25
            // give "3.75sec". Longer cycles use hh:mm:ss with a days prefix, so 90061 seconds
            // shows as "1days 01:01:01".
            if (Calculated_Speed < 60) {
                txt_CollectTime.text = (Calculated_Speed - TimeForCollect).ToString("F2") + "sec";
            }
            else {

                TimeSpan t = TimeSpan.FromSeconds(Calculated_Speed - TimeForCollect);
                String answer = string.Format("{0:D2}:{1:D2}:{2:D2}",
                                t.Hours,
                                t.Minutes,
                                t.Seconds);

                if (t.TotalSeconds >= TimeSpan.FromDays(1).TotalSeconds) {
                    answer = Math.Floor(t.TotalDays).ToString() + "days " + answer;
                }

                txt_CollectTime.text = answer;
            }

            progress_Collecting.Value = (float)(TimeForCollect / Calculated_Speed);   
        }


        
         
        

        if (ActiveMinions.Count == 0) {
            // Without minions the timer keeps running past the cycle time. Once it has passed, the
            // flag stays set until Collect clears it.
            MustTapCollect = (TimeForCollect > Calculated_Speed) || MustTapCollect;
            if (MustTapCollect) {
                txt_CollectTime.text = "Tap Clicker Phone to Collect";
                progress_Collecting.Value = 1;
            }
            
        }

        // Mode 0 is max buy and shows Calculated_CurrentMax, at least 1. Modes 1, 2 and 3 are the
        // fixed x1, x10 and x100 quantities that CalculateCurrentCost uses.
        switch (GameLogic.Instance.BuyMultiplier) {
            case 0:
            txt_QtyUpgrade.text = "LvlUp x" + Math.Max(1, Calculated_CurrentMax).ToString();
            break;
            case 1:
            txt_QtyUpgrade.text = "LvlUp x1";
            break;
            case 2:
            txt_QtyUpgrade.text = "LvlUp x10";
            break;
            case 3:
            txt_QtyUpgrade.text = "LvlUp x100";
            break;
            default:
            break;
        }

        // Only one of the upgrade and boost buttons shows, chosen by This_lvl_Is_Boost. At the
        // ascension level, on a clicker that has not ascended, the ascension button replaces both.
        ToolBox.GameObject_SetActive(btn_Upgrade.gameObject, !This_lvl_Is_Boost);
        ToolBox.GameObject_SetActive(btn_BoostUp.gameObject, This_lvl_Is_Boost);
        ToolBox.GameObject_SetActive(btn_Ascension.gameObject, false);

        if (!IsAscended) {
            if (IsAscension_Level()) {
                ToolBox.GameObject_SetActive(btn_BoostUp.gameObject, false);
                ToolBox.GameObject_SetActive(btn_Upgrade.gameObject, false);
                ToolBox.GameObject_SetActive(btn_Ascension.gameObject, true);
            }
            else if (This_lvl_Is_Boost) {
                btn_BoostUp.Interactable = MoneyIsEnoughToUpgrade() || IsAscension_Level();
                
                txt_BoostDetail.text = CurrentEffect_String;
                txt_CostsBoost.text = ForPrint_Cost.GetString();
            }
            else {
                txt_CostsUpgrade.text = ForPrint_Cost.GetString();
                // The tutorial hand "2" points at clicker "1" until its first purchase, when
                // Upgrade hides it and shows hand "3".
                if (ID == "1" && FirstTimeBuyingAClickerEver) {
                    TutorialManager.Instance.ShowHand("2");
                }


                btn_Upgrade.Interactable = MoneyIsEnoughToUpgrade();
            }
        }
        else {
            // An ascended clicker has no boost levels, so only the normal upgrade button is set
            // up.
            txt_CostsUpgrade.text = ForPrint_Cost.GetString();
            btn_Upgrade.Interactable = MoneyIsEnoughToUpgrade();
        }

        




        // Scans minions that are still locked and stops at the first one whose own
        // MoneyIsEnoughToUpgrade is true.
        bool AnyMinionUpgradeAvailable = false;
        for (int i = 0; i < AllMinions.Count; i++) {
            OneMinionGame oMinion = AllMinions[i];

            if (!oMinion.Unlocked) {
                AnyMinionUpgradeAvailable = AnyMinionUpgradeAvailable || oMinion.MoneyIsEnoughToUpgrade();

                if (AnyMinionUpgradeAvailable) {
                    break;
                }
            }
        }

    }

    /// <summary>
    /// The order matters. Profit divides by Calculated_Speed and reads GoingTooFast, so speed has
    /// to be computed first in the same pass. Discovery reads money only, and the visual routine
    /// runs last so it shows the fresh values.
    /// </summary>
    public void UpdateData() {
        if (UI_Manager.MINIGAME_OPENED) {
            return;
        }
        CalculateCurrentCost();
        CalculateCurrentSpeed();
        CalculateCurrentProfit();
        CheckIfDiscovered();

        if (Locked) {
            UpdateVisuals_Locked();
        }
        else {
            if (LevelOwned == 0) {
                UpdateVisuals_DiscoveredButNotBuyed();
            }
            else {
                UpdateVisuals_DiscoveredAndActive();
            }
        }


        

    }


    /// <summary>
    /// Builds the short label for boost index i from the type's short text and the value with two
    /// decimals or none. ASCENSION and SKILL_MULTIPLIER replace that label with a fixed word or the
    /// boost's short description.
    /// </summary>
    public String Get_String_For_Boost(int i) {
        OneBoost_Data boostData = ClickersBoost_Data.Instance.GetBoostData_ForClicker(this, i);
        EBOOST_TYPE Type = boostData.Type;
        double Value = boostData.Value;

        String finalText = ClickersBoost_Data.Short_Text_ByType[Type] + ToolBox.FormatTo_2Decimal_Or_Whole(Value);

        if (Type == EBOOST_TYPE.ASCENSION) {
            finalText = "ASCENSION";
        }

        if (Type == EBOOST_TYPE.SKILL_MULTIPLIER) {
            finalText = boostData.DescriptionShort;
        }

        
        return finalText;
    }

    String CurrentEffect_String;


    /// <summary>
    /// Recomputes the boost window from Qty_Boosts_Done and the current effect text on every call,
    /// even when it returns false. It is true only when LevelOwned equals NextLevelToBoost exactly,
    /// e.g. with 2 boosts done, at level LevelBoosts[3]. Level 0 and ascended clickers never count;
    /// an ascended clicker leaves the window as it was.
    /// </summary>
    public bool Check_IfItsBoostUpgrade() {
        if (IsAscended) {
            return false;
        }

        if (Qty_Boosts_Done == 0) {
            NextPreviousToBoost = 0;
            NextLevelToBoost = ClickersBoost_Data.LevelBoosts[1];
        }
        else {
            NextPreviousToBoost = ClickersBoost_Data.LevelBoosts[(int)(Qty_Boosts_Done)];
            NextLevelToBoost = ClickersBoost_Data.LevelBoosts[(int)(Qty_Boosts_Done + 1)];
        }

        CurrentEffect_String = Get_String_For_Boost(Qty_Boosts_Done);

        if (LevelOwned == 0) {
            return false;
        }
        return LevelOwned == NextLevelToBoost;
    }






    /// <summary>
    /// Reads the boost data and label for the current index before applying it, shows a
    /// notification by type and then increments Qty_Boosts_Done. The next Check_IfItsBoostUpgrade
    /// then moves the window to the next pair. An ASCENSION-type boost has no case and shows no
    /// notification.
    /// </summary>
    private void Do_UpgradeBoost() {
        OneBoost_Data boostData = ClickersBoost_Data.Instance.GetBoostData_ForClicker(this, Qty_Boosts_Done);
        String boostText = Get_String_For_Boost(Qty_Boosts_Done);

        ClickersBoost_Data.Instance.Do_Boost_IndexFor(this, Qty_Boosts_Done);

        switch (boostData.Type) {
            case EBOOST_TYPE.TAP_POWER:
                NotificationPopUp.Instance.ShowForTap(boostText);
                break;
            case EBOOST_TYPE.THIS_CLICKER_PROFITS:
                NotificationPopUp.Instance.ShowClickerOnly(this, boostText);
                break;
            case EBOOST_TYPE.THIS_CLICKER_SPEED:
                NotificationPopUp.Instance.ShowClickerOnly(this, boostText);
                break;
            case EBOOST_TYPE.ALL_CLICKERS_PROFITS:
                NotificationPopUp.Instance.ShowForAll(boostText);
                break;
            case EBOOST_TYPE.ALL_CLICKERS_SPEED:
                NotificationPopUp.Instance.ShowForAll(boostText);
                break;

            case EBOOST_TYPE.SKILL_MULTIPLIER:
                NotificationPopUp.Instance.ShowSpecificSkill(this, boostData.DescriptionShort);
                break;

        }
        Qty_Boosts_Done++;
        GlobalEventsDispatcher.Instance.Dispatch_ClickerBoostDone(this, boostData.Type);

    }

    /// <summary>
    /// True at or above the level threshold for the ascension boost, whatever the boost count.
    /// </summary>
    public Boolean IsAscension_Level() {
        return LevelOwned >= ClickersBoost_Data.LevelBoosts[ClickersBoost_Data.ASCENSION_BOOST_NUMBER];
    }

    /// <summary>
    /// One-way; the flag is saved at once with the rest of the clicker's data.
    /// </summary>
    public void DoAscension() {
        if (IsAscended) {
            return;
        }

        IsAscended = true;

        SaveData();
    }

    /// <summary>
    /// The purchase flow. It stops above the reference transform, sends a clicker that has not
    /// ascended at the ascension level to the ascension popup, checks money against Calculated_Cost
    /// and then buys either a boost or a set of levels.
    /// </summary>
    public void Upgrade() {

        if (transform.position.y > UI_ListOfClickers.Instance.t_ReferenceToBlockBuys.transform.position.y) {
            return;
        }

        // Comes before the money check, so the popup opens however much money the player has.
        if (!IsAscended && IsAscension_Level()) {
            PopUp_ClickerAscension.Instance.Open_For(this);
            return;
        }


        if (Calculated_Cost > GameLogic.Instance.CurrentMoney) {
            return;
        }

        // A boost charges the boost price and leaves LevelOwned unchanged, since it is raised and
        // lowered again. Do_UpgradeBoost then moves the boost count forward.
        if (This_lvl_Is_Boost) {
            GameLogic.Instance.AddMoney(-Calculated_Cost);
            LevelOwned++;
            SoundManager.Instance.PlaySFX_Clash01();
            CurrentBuyQty = 1;
            LevelOwned--;

            Do_UpgradeBoost();
            return;
        }


        // The first purchase of clicker "1" also ends the tutorial step and saves at once.
        if (LevelOwned == 0) {
            SoundManager.Instance.PlaySFX_Clash01();
            if (FirstTimeBuyingAClickerEver) {
               
                TutorialManager.Instance.HideHand("2");
                FirstTimeBuyingAClickerEver = false;
                TotSaver.SaveBoolean("FirstTimeBuyingAClickerEver", FirstTimeBuyingAClickerEver);
                TotSaver.SaveKeys();
                SaveData();

                TutorialManager.Instance.ShowHand("3");
            }
        }

        SoundManager.Instance.PlaySFX_SimpleClick();



        // Before ascension the purchase is capped at the boost level, and the cost is recomputed
        // for the smaller quantity. For example, at level 8 with the next boost at 10, a x100
        // purchase buys 2 levels at GetCost_For_Qty(2). Without a cap, the price is
        // ForPrint_Cost.Value from the last CalculateCurrentCost.
        double FinalBuyQty = CurrentBuyQty;
        double CostConsumed = ForPrint_Cost.Value;
        
        if (!IsAscended) {
            double DistanceToLevelUp = NextLevelToBoost - LevelOwned;
            if (FinalBuyQty > DistanceToLevelUp) {
                FinalBuyQty = DistanceToLevelUp;
                CostConsumed = GetCost_For_Qty(FinalBuyQty);
            }
        }


        GameLogic.Instance.TotalLvlOfClickers += FinalBuyQty;
        GameLogic.Instance.TotalLvlOfClickers_LifeTime += FinalBuyQty;
        LevelsLifeTime += FinalBuyQty;
        LevelOwned += (int)FinalBuyQty;
        
        GameLogic.Instance.AddMoney(-CostConsumed);
        // Reprices at once so the next affordability check uses the new level.
        CalculateCurrentCost();
    }

    /// <summary>
    /// A zero cost counts as unaffordable. CalculateCurrentCost leaves 0 for entries outside the
    /// reference band.
    /// </summary>
    public bool MoneyIsEnoughToUpgrade() {
        if (Calculated_Cost == 0) {
            return false;
        }

        if (Calculated_Cost > GameLogic.Instance.CurrentMoney) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Pays one cycle only while MustTapCollect is set, adds to the game-wide and per-clicker
    /// totals and restarts the timer at zero.
    /// </summary>
    public void Collect() {
        if (!MustTapCollect) {
            return;
        }

        MustTapCollect = false;

        GameLogic.Instance.AddMoney(Calculated_Profits);
        GameLogic.Instance.MoneyLifeTimeThisSeasson += Calculated_Profits;
        GameLogic.Instance.MoneyLifeTimeTotal += Calculated_Profits;

        ProfitsAccumulated += Calculated_Profits;
        ProfitsAccumulatedLifeTime += Calculated_Profits;

        QtyCollectedProfit++;
        QtyCollectedProfitLifeTime++;
        QtyCollectsDone++;

        TimeForCollect = 0.00;
    }

    /// <summary>
    /// Profit per collect is Base_Profits times LevelOwned times the four local multipliers times
    /// the global multiplier, times ASCENSION_MULTIPLIER once ascended. For example, 2 × 5 levels
    /// with every multiplier at 1 and a global 3 gives 30 per collect. Per second it is that value
    /// divided by Calculated_Speed.
    /// </summary>
    private void CalculateCurrentProfit() {
        if (LevelOwned == 0) {
            Calculated_Profits = 0;
            return;
        }

        double Primary = Base_Profits * LevelOwned;
        double Multipliers = MultiplierVolatile_Profits * MultiplierPersistent_Profits * MultiplierUntilClose_Profits * Multiplier_CalculateOnInit_Profits;

        Calculated_Profits = Primary * Multipliers;
        Calculated_Profits *= GameLogic.Instance.GlobalMultiplierCalculated_Profits;
        if (IsAscended) {
            Calculated_Profits *= ClickersBoost_Data.ASCENSION_MULTIPLIER;
        }
        
        Calculated_ProfitPerSec = Calculated_Profits / Calculated_Speed;

        double prev_value = ForPrint_Profit.Value;

        if (GoingTooFast) {
            ForPrint_Profit.Value = Calculated_ProfitPerSec;
            txt_Profits.text = ForPrint_Profit.GetString() + "/sec";
        }
        else {
            ForPrint_Profit.Value = Calculated_Profits;
            txt_Profits.text = ForPrint_Profit.GetString() + "/collect";
        }

        // The currency is rebased only when the shown value has changed.
        if (ForPrint_Profit.Value != prev_value) {
            ForPrint_Profit.Rebase();
        }
        
    }
    /// <summary>
    /// Cycle time is Base_Speed times the four local speed multipliers and the global one. Below
    /// 0.15 s, e.g. Base_Speed 1 times 0.1, the clicker counts as going too fast.
    /// </summary>
    private void CalculateCurrentSpeed() {
        Calculated_Speed = Base_Speed;


        Calculated_Speed *= MultiplierVolatile_Speed * MultiplierPersistent_Speed * MultiplierUntilClose_Speed * Multiplier_CalculateOnInit_Speed;
        Calculated_Speed *= GameLogic.Instance.GlobalMultiplierCalculated_Speed;

        GoingTooFast = Calculated_Speed < 0.15F;
    }

    /// <summary>
    /// Level 1 costs Base_Cost, and any other level costs Base_Cost × Cost_Incremental^Level. So
    /// level 0 also costs Base_Cost, while level 2 with base 4 and ratio 1.07 costs 4 × 1.1449 =
    /// 4.5796.
    /// </summary>
    public double GetCostForLevel(double Level) {
        double Result = 0;

        if (Level == 1) {
            Result = Base_Cost;
        }
        else {
            Result = Base_Cost * Math.Pow(Cost_Incremental, Level);
        }

        return Result;
    }
    /// <summary>
    /// Price of the next level, with the global and local cost multipliers, for Qty = 1. For more
    /// it is the sum of a geometric series: first × (r^Qty − 1)/(r − 1). For example, a first price
    /// of 100, r = 1.1 and Qty 3 give 100 × 0.331/0.1 = 331, which is 100 + 110 + 121.
    /// </summary>
    public double GetCost_For_Qty(double Qty) {
        double result = 1;


        result *= GameLogic.Instance.GlobalMultiplierCalculated_Costs;

        result *= MultiplierUntilClose_Costs * MultiplierVolatile_Cost * MultiplierPersistent_Cost *  Multiplier_CalculateOnInit_Cost;
        result *= GetCostForLevel(LevelOwned);


        if (Qty == 1) {
            return result;
        }

        double preResult = result * ((Math.Pow(Cost_Incremental, Qty) - 1) / (Cost_Incremental - 1));

        return preResult;
    }

    /// <summary>
    /// Inverts the series sum to n = floor(log(1 + (r − 1)·M/c)/log r). For example, c = 100, r =
    /// 1.1 and M = 350 give log 1.35/log 1.1 ≈ 3.15, so 3 levels cost 331. It returns 0 when even
    /// one level is unaffordable.
    /// </summary>
    public double GetMaxPurchasable() {
        double BaseCostBeofore11Upgrades = GetCost_For_Qty(1);

        if (BaseCostBeofore11Upgrades > GameLogic.Instance.CurrentMoney) {
            return 0;
        }

        double result = Math.Log(1 + (Cost_Incremental - 1) * GameLogic.Instance.CurrentMoney / BaseCostBeofore11Upgrades) / Math.Log(Cost_Incremental);
        result = Math.Floor(result);

        return result;
    }
    /// <summary>
    /// Outside the band between the two reference transforms the cost stays 0. It returns before
    /// ForPrint_Cost is touched, so the printed cost keeps its last value.
    /// </summary>
    private void CalculateCurrentCost() {
        Calculated_Cost = 0;
        Calculated_Cost_UpToBoost = 0;


        if (transform.position.y > UI_ListOfClickers.Instance.t_ReferenceToBlockBuys.transform.position.y) {
            return;
        }
        if (transform.position.y < UI_ListOfClickers.Instance.t_ReferenceToBlockBuys_Bottom.transform.position.y) {
            return;
        }

        Calculated_CurrentMax = GetMaxPurchasable();

        if (GameLogic.Instance.BuyMultiplier == 1) {
            CurrentBuyQty = 1;
        }
        else if (GameLogic.Instance.BuyMultiplier == 2) {
            CurrentBuyQty = 10;
        }
        else if (GameLogic.Instance.BuyMultiplier == 3) {
            CurrentBuyQty = 100;
        }
        else if (GameLogic.Instance.BuyMultiplier == 0) {
            CurrentBuyQty = Math.Max(1, Calculated_CurrentMax);
        }

        // The first purchase and a boost are always single steps, whatever the buy mode.
        // This_lvl_Is_Boost here is the value Update set most recently.
        if (LevelOwned == 0) {
            CurrentBuyQty = 1;
        }

        if (This_lvl_Is_Boost) {
            CurrentBuyQty = 1;
        }

        Calculated_Cost = GetCost_For_Qty(CurrentBuyQty);
        if (This_lvl_Is_Boost) {
            // A boost replaces the level price with its own price.
            Calculated_Cost = Update_Cost_For_Boost();
        }
        // Until the clicker ascends, the ascension price replaces any earlier cost: 500 times the
        // cost formula at the ascension threshold level, with no multipliers applied.
        if (!IsAscended && IsAscension_Level()) {
            Calculated_Cost = GetCostForLevel(ClickersBoost_Data.LevelBoosts[ClickersBoost_Data.ASCENSION_BOOST_NUMBER])* 500;
        }

        ForPrint_Cost.Value = Calculated_Cost;

        ForPrint_Cost.Rebase();

    }

    /// <summary>
    /// Boost price is (10 + 3 × boosts done) times the next single-level price, so after 2 boosts
    /// it is 16 × GetCost_For_Qty(1).
    /// </summary>
    private Double Update_Cost_For_Boost() {
        return (10 + Qty_Boosts_Done*3) * GetCost_For_Qty(1);
    }

    /// <summary>
    /// Opens the detail modal only when the entry is not above the reference transform, the same
    /// test Update and Upgrade use.
    /// </summary>
    public void ViewDetails() {

        if (transform.position.y > UI_ListOfClickers.Instance.t_ReferenceToBlockBuys.transform.position.y) {
            return;
        }

        UI_Manager.Instance.ModalOneClickerGameDetails.ShowClickerGame(this);
    }
    
}
