/*
 * Holds tap power state in a lazily created singleton, turns taps and held presses into money, and
 * prices and applies tap level upgrades. Update must run each frame: it ticks the hold power-up
 * (which may fire automatic taps), recomputes TapPower_Calculated from the level and every
 * multiplier, refreshes the hold-card multiplier, and periodically reports tap counts to
 * achievements. Because the card multiplier is refreshed after UpdateValues, each frame's tap
 * power uses the previous frame's card multiplier. Initialize sets defaults, then Load overwrites
 * the four persisted values. UpdgradeTap relies on GetUpgradeTap_Cost both to charge money and to
 * decide how many levels are added.
 */
using UnityEngine;

public class TapManager
{
    
    private static TapManager _Instance;
    /// <summary>
    /// Created with new on first read; the getter never calls Initialize, so every field stays at
    /// its default zero until Initialize or Load runs.
    /// </summary>
    public static TapManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new TapManager();
            }
            return _Instance;
        }
    }

    public double TapPower_Calculated;
    public double TapPower_LevelUpgraded;
    public double TapsTotalQty;
    public double TapPowerMultiplier_UntilClose;
    public double TapPowerMultiplier_Volatile;
    public double TapPowerMultiplier_Persistent;
    public double TapPowerMultiplier_CalculateOnInit;
    public double TapMultiplier_OnAutoHolding;
    /// <summary>
    /// Percent threshold for critical taps. OnTapForMoney rolls 0.1 to 100, so 0 gives no critical
    /// taps and 5 gives roughly a 5% chance.
    /// </summary>
    public double TapCriticalChange;
    public bool PowerUp_Holding_Enabled;
    /// <summary>
    /// Seconds left; Update_HoldingPowerUp subtracts Time.deltaTime every frame, whether or not the
    /// power-up is active.
    /// </summary>
    public double PowerUp_Holding_RemainingTime;

    public bool IsHoldingDown;
    /// <summary>
    /// Countdown in seconds until the next automatic tap while the button is held.
    /// </summary>
    public double TimeForNext_HoldTap;


    public float TapsPerSecond;
    private tk2dUIItem holdingTapItem;
    
    public void Initialize()
    {
        TapPower_LevelUpgraded = 1;
        TapPower_Calculated = 1;
        TapPowerMultiplier_UntilClose = 1;
        TapPowerMultiplier_Volatile = 1;
        TapPowerMultiplier_Persistent = 1;
        TapMultiplier_OnAutoHolding = 1;
        TapPowerMultiplier_CalculateOnInit = 1;
        TapsTotalQty = 0;
        TapCriticalChange = 0;

        PowerUp_Holding_RemainingTime = 0;
        TimeForNext_HoldTap = 0.05d;

        IsHoldingDown = false;
        TapsPerSecond = 0;
        // Random 1.0 to 2.2 second delay before the first tap-count report to achievements.
        Time_For_Check_Taps_Achievement = UnityEngine.Random.Range(1.0f, 2.2f);
    }

    /// <summary>
    /// Only these four values are persisted; the other multipliers keep what Initialize gave them
    /// each session.
    /// </summary>
    public void Save()
    {
        TotSaver.SaveDouble("TapPower_LevelUpgraded",TapPower_LevelUpgraded);        
        TotSaver.SaveDouble("TapPowerMultiplier_Volatile", TapPowerMultiplier_Volatile);
        TotSaver.SaveDouble("TapPowerMultiplier_Persistent", TapPowerMultiplier_Persistent);
        TotSaver.SaveDouble("TapsTotalQty", TapsTotalQty);
    }

    public void Load()
    {
        TapPower_LevelUpgraded = TotSaver.LoadDouble("TapPower_LevelUpgraded", false, 0d);        
        TapPowerMultiplier_Volatile = TotSaver.LoadDouble("TapPowerMultiplier_Volatile", false, 0d);
        TapPowerMultiplier_Persistent = TotSaver.LoadDouble("TapPowerMultiplier_Persistent", false, 0d);
        TapsTotalQty = TotSaver.LoadDouble("TapsTotalQty", false, 0d);

        // Sets the baseline to the loaded total, so the first achievement report counts only taps
        // made after loading.
        TapsTotalQty_LastCheck = TapsTotalQty;
    }

    public void Apply_HoldPowerup(double Duration)
    {
        PowerUp_Holding_Enabled = true;
        PowerUp_Holding_RemainingTime = Duration;
        // The first automatic tap waits 0.10 s; after that Update_HoldingPowerUp resets the wait
        // to 0.05 s.
        TimeForNext_HoldTap = 0.10d;
    }

    public void Update()
    {
        Update_HoldingPowerUp();
        UpdateValues();
        UpdatePowerCardsMultiplier();

        Time_For_Check_Taps_Achievement -= Time.deltaTime;
        if (Time_For_Check_Taps_Achievement <= 0)
        {
            Time_For_Check_Taps_Achievement = UnityEngine.Random.Range(1.0f, 2.2f);
            // Reports only the taps since the last check. Example: baseline 100 and total 130
            // report 30, and the baseline becomes 130.
            double TapsDone = TapsTotalQty - TapsTotalQty_LastCheck;
            TapsTotalQty_LastCheck = TapsTotalQty;

            if (TapsTotalQty_LastCheck > 0)
            {
                AchievementsManager.Instance.RegisterValue(EAchievementType.TAPS_DONE, TapsDone, true);
            }
        }
    }

    /// <summary>
    /// Resets the multiplier to 1 each frame. While hold is active, the first copy of each card
    /// multiplies by its AffectsToValues[0], and each extra copy adds 15% of that value. Example:
    /// one card with value 2 and QtyAdquired 3 gives 1×2 = 2, then +0.3 and +0.3, so 2.6. With
    /// several cards, a later card's multiply also scales earlier additions.
    /// </summary>
    private void UpdatePowerCardsMultiplier()
    {
        // TapMultiplier_OnAutoHolding
        TapMultiplier_OnAutoHolding = 1;
        if (PowerUp_Holding_Enabled == false)
            return;

        System.Collections.Generic.List<OnePowerCard> cardsList = 
            PowerCardsManager.Instance.PowerCards_ByType[EPowerCardType.HOLD_AUTOTAP_POWER];

        if (cardsList == null)
            return;

        double CardMultipler = 1;
        for (int i = 0; i < cardsList.Count; i++)
        {
            for (int q = 0; q < cardsList[i].QtyAdquired; q++)
            {
                if (q == 0)
                {
                    CardMultipler *= cardsList[i].AffectsToValues[0];
                }
                else
                {
                    CardMultipler += cardsList[i].AffectsToValues[0] * 0.15d;
                }
            }            
        }

        TapMultiplier_OnAutoHolding = CardMultipler;
    }

    private void Update_HoldingPowerUp()
    {
        PowerUp_Holding_RemainingTime -= Time.deltaTime;
        // The timer alone decides the state, but an active reward perk below forces it on
        // regardless of the timer.
        PowerUp_Holding_Enabled = PowerUp_Holding_RemainingTime > 0;

        if (GameLogic.Instance.ManagerRewards.Perk_Hold_TapPower_1hs_Time > 0)
        {
            PowerUp_Holding_Enabled = true;
        }

        if (PowerUp_Holding_Enabled == false)
            return;

        if (IsHoldingDown == false)
            return;

        // Fires at most one automatic tap per frame, because the countdown is reset to 0.05 rather
        // than carrying the overshoot. The tap uses the item stored by the last OnDownTap.
        TimeForNext_HoldTap -= Time.deltaTime;
        if (TimeForNext_HoldTap < 0)
        {
            OnTapForMoney(holdingTapItem);
            TimeForNext_HoldTap = 0.05d;
        }
    }

    private void UpdateValues()
    {
        // The order matters: the base and player-level scaling, then the hold multiplier, then the
        // flat overrides for levels 1 and 2, then the stored multipliers, prestige, ascended
        // clickers, a floor of 1, rewards and skins.
        TapPower_Calculated = ConfigFile.TAP_BASE_PROFIT * TapPower_LevelUpgraded;        
        TapPower_Calculated *= (1 + GameLogic.Instance.PlayerLvl / 10);

        TapPower_Calculated *= TapMultiplier_OnAutoHolding;

        // At levels 1 and 2 these assignments replace everything computed so far, including the
        // hold multiplier.
        if (TapPower_LevelUpgraded == 1)
            TapPower_Calculated = 1;
        if (TapPower_LevelUpgraded == 2)
            TapPower_Calculated = 2;

        TapPower_Calculated *= TapPowerMultiplier_Volatile
                             * TapPowerMultiplier_Persistent
                             * TapPowerMultiplier_UntilClose
                             * TapPowerMultiplier_CalculateOnInit;

        TapPower_Calculated *= PrestigeManager.Instance.Multiplier_Profit;

        for (int y = 0; y < GameLogic.Instance.AllClickers.Count; y++)
        {
            // Each ascended clicker multiplies in both its tap multiplier and its all multiplier.
            if (GameLogic.Instance.AllClickers[y].IsAscended == true)
            {
                TapPower_Calculated *= GameLogic.Instance.AllClickers[y].TOTAL_TAP_MULTIPLIER;
                TapPower_Calculated *= GameLogic.Instance.AllClickers[y].TOTAL_ALL_MULTIPLIER;
            }
        }

        // The floor of 1 applies before the reward and skin multipliers, so those two can still
        // bring the value below 1.
        TapPower_Calculated = TapPower_Calculated < 1 ? 1 : TapPower_Calculated;

        TapPower_Calculated *= GameLogic.Instance.ManagerRewards.GetTapMultiplier();

        SkinAbities_Manager.ApplyTapMultiplier(ref TapPower_Calculated);

        if (TapPower_Calculated < 0)
        {
            // A negative result becomes positive at half its size. Example: −10 becomes 5.
            TapPower_Calculated *= -0.50d;
        }

        // Checked every frame once the total passes 25000 taps.
        if (TapsTotalQty > 25000)
            SkinsManager.Instance.UnlockSecretSkin(SkinsManager.ESecretSkinName.Pistolero);
    }

    public void OnDownTap(tk2dUIItem thingThatCalledMe)
    {
        // Keeps the item so that automatic hold taps can place their effects at its touch
        // position. OnReleaseTap clears only the flag.
        this.holdingTapItem = thingThatCalledMe;
        IsHoldingDown = true;
        TimeForNext_HoldTap = 0.05d;

    }

    public void OnReleaseTap()
    {
        IsHoldingDown = false;
    }

    public void OnTapForMoney(tk2dUIItem thingThatCalledMe)
    {
        // The tutorial hand is stopped before the STOP_UPDATING check, so it stops even when the
        // tap earns nothing.
        TutorialManager.Instance.StopHand_Hello();

        if (GameLogic.Instance.STOP_UPDATING == true)
            return;

        double CriticalChange = UnityEngine.Random.Range(0.1f, 100);
        bool isCritical = CriticalChange <= TapCriticalChange;

        if (isCritical == true)
        {
            // The integer overload of Random.Range excludes its maximum, so a critical tap pays 10
            // to 24 times the tap power.
            double CriticalValue = TapPower_Calculated * UnityEngine.Random.Range(10, 25);
            GameLogic.Instance.AddMoney(CriticalValue);

            if (null != thingThatCalledMe && !UI_Manager.MINIGAME_OPENED)
            {
                EffectsManager.Instance.ShowCriticalTapEffect(thingThatCalledMe.Touch.position, CriticalValue);
            }
            
            // CHECK ACHIEVEMENT
            AchievementsManager.Instance.RegisterValue(EAchievementType.CRITICAL_TAP, 1, true);
        }
        else
        {
            GameLogic.Instance.AddMoney(TapPower_Calculated);
            // Only the normal path adds to MoneyLifeTimeThisSeasson.
            GameLogic.Instance.MoneyLifeTimeThisSeasson += TapPower_Calculated;

            if (null != thingThatCalledMe)
            {
                Vector3 TempPos = new Vector3();
                TempPos.x = thingThatCalledMe.Touch.position.x;
                TempPos.y = thingThatCalledMe.Touch.position.y;
                TempPos.z = 0;

                if (!UI_Manager.MINIGAME_OPENED)
                {
                    EffectsManager.Instance.ShowTapEffectOn(TempPos, TapPower_Calculated, true, 19.1f);
                }
            }
        }

        // Counts both critical and normal taps. Taps ignored under STOP_UPDATING are not counted.
        TapsTotalQty ++;
        
    }

    public void UpdgradeTap(int QtyBuy, double QtyBuyTimes)
    {
        // The cost call overwrites QtyBuyTimes with the real quantity, so the value the caller
        // passes in is discarded.
        GameLogic.Instance.AddMoney(-GetUpgradeTap_Cost(QtyBuy, ref QtyBuyTimes));

        double PrevTapLevel = TapPower_LevelUpgraded;
        TapPower_LevelUpgraded += QtyBuyTimes;
        double CurrTapLevel = TapPower_LevelUpgraded;

        double PrevMultiplierLevel = System.Math.Floor(PrevTapLevel / 50);
        double CurrMultiplierLevel = System.Math.Floor(CurrTapLevel / 50);

        double PrevMultiplierLevel_10x = System.Math.Floor(PrevTapLevel / 1000);
        double CurrMultiplierLevel_10x = System.Math.Floor(CurrTapLevel / 1000);

        double PrevMultiplierLevel_3x =  System.Math.Floor(PrevTapLevel / 500);
        double CurrMultiplierLevel_3x =  System.Math.Floor(CurrTapLevel / 500);

        // Calculate Tap Multiplier
        double MultiplierVolatileAdded = 1;

        // Each multiple of 50 crossed multiplies by 2 or 3, depending on the parity of the
        // milestone index. Example: level 49 to 101 crosses indexes 0 (×2) and 1 (×3), giving ×6.
        for (; PrevMultiplierLevel < CurrMultiplierLevel; PrevMultiplierLevel++)
        {
            bool isEven = PrevMultiplierLevel % 2 == 0;
            double MultiplierIteration = isEven ? 2 : 3;

            MultiplierVolatileAdded *= MultiplierIteration;
        }

        // Each multiple of 500 turns one ×3 into ×5. Example: level 499 to 500 gives ×3 from index
        // 9, then ×5/3, so ×5.
        while (PrevMultiplierLevel_3x < CurrMultiplierLevel_3x)
        {
            MultiplierVolatileAdded /= 3;
            MultiplierVolatileAdded *= 5;
            PrevMultiplierLevel_3x ++;
        }

        // Each multiple of 1000 turns a ×5 into ×10. Example: level 999 to 1000 gives ×3, then
        // ×5/3, then ×10/5, so ×10.
        for (; PrevMultiplierLevel_10x < CurrMultiplierLevel_10x; PrevMultiplierLevel_10x++)
        {
            MultiplierVolatileAdded /= 5;
            MultiplierVolatileAdded *= 10;
        }

        // Greater than 1 only when at least one milestone of 50 was crossed.
        if (MultiplierVolatileAdded > 1)
        {
            SoundManager.Instance.PlaySFX_Clash01();

            // We get a Tap Volatile Multiplier!
            Instance.TapPowerMultiplier_Volatile *= MultiplierVolatileAdded;

            Currency Cu = new Currency();
            Cu.Value = MultiplierVolatileAdded;
            Cu.Rebase();

            NotificationPopUp.Instance.ShowForTap("Tap Power x" + ToolBox.FormatTo_2Decimal_Or_Whole(Cu.Value));
        }
        
    }

    
    
    private double GetTapCostForLevel(double Level)
    {
        double BaseCost = 50 * GameLogic.Instance.GlobalMultiplierCalculated_Costs;
        double GrowingIncrease = 1.09d;

        // The cost grows 9% per level. Example: with a cost multiplier of 1, level 2 costs 50 and
        // level 3 costs 54.5.
        return BaseCost * System.Math.Pow(GrowingIncrease, Level-2);
    }

    public double GetUpgradeTap_Cost(int BuyQtyOption, ref double Real_TapBuyQty)
    {
        double TotalCostSoFar = 0;
        Real_TapBuyQty = 0;

        // Option 0 buys as many levels as money allows, option 2 buys 10, option 3 buys 100, and
        // any other value buys 1.
        if (BuyQtyOption == 0)
        {
            // MAX!
            double TotalBought = 0;
            double Moneyleft = GameLogic.Instance.CurrentMoney;

            double CostForLevel = GetTapCostForLevel(TapPower_LevelUpgraded + 1);

            TotalCostSoFar = 0;

            // The comparison is strict, so a level whose cost equals the remaining money is not
            // bought.
            while (Moneyleft > CostForLevel)
            {
                TotalBought++;
                TotalCostSoFar += CostForLevel;
                Moneyleft -= CostForLevel;
                CostForLevel = GetTapCostForLevel(TapPower_LevelUpgraded + TotalBought + 1);
            }

            Real_TapBuyQty = TotalBought;

            // If you can't pay 1, ask for 1 (so you can see the popup to buy with gems)
            if (Real_TapBuyQty == 0)
            {
                // The returned cost can then exceed the current money.
                Real_TapBuyQty = 1;
                TotalCostSoFar = GetTapCostForLevel(TapPower_LevelUpgraded + 1); ;
            }
        }
        else
        {
            // Bonded value
            Real_TapBuyQty = 1;

            if (BuyQtyOption == 2)
                Real_TapBuyQty = 10;
            else if (BuyQtyOption == 3)
                Real_TapBuyQty = 100;

            // Add up the cost of each level to buy
            TotalCostSoFar = 0;
            // Sums the costs of levels current+1 through current+N.
            for (int q = 0; q < Real_TapBuyQty; q++)
            {
                TotalCostSoFar += GetTapCostForLevel(TapPower_LevelUpgraded + q+1);
            }
        }

        return TotalCostSoFar;
    }

    public float Time_For_Check_Taps_Achievement;
    /// <summary>
    /// Tap total recorded at the last achievement report; Load sets it to the loaded total, and
    /// Update moves it on each report.
    /// </summary>
    private double TapsTotalQty_LastCheck;
}
