/*
 * Tracks prestige progress (the profit multiplier, the prestige count, and the money, level and
 * time of the last prestige) and persists it through TotSaver and TotPlayerPref. Initialize loads
 * the saved state and subscribes to level-up and prestige events. The calculation methods read
 * live GameLogic values to get the money threshold, the new multiplier, team points and card
 * rewards. A caller passes those results into Prestige, which stores the new baseline, hands out
 * rewards and bumps the count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrestigeManager
{
    /// <summary>
    /// Created on first access to Instance; there is no locking, so the getter assumes a single
    /// thread.
    /// </summary>
    private static PrestigeManager _Instance;

    public double MoneyOn_LastPrestige;
    public double PrestigesQty;
    public double Multiplier_Profit;
    public double LastTimePrestiged;
    public double MaxLevel_On_LastPrestige;
    public int PrestigesOnThisLevel;
    public PrestigeManager()
    {

    }

    public static PrestigeManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new PrestigeManager();
            }
            return _Instance;
        }
    }

    public bool IsReadyToGo()
    {
        // Compares against the season's peak money, whereas OnPlayer_LevelUP checks current money.
        return GameLogic.Instance.MaxMoneyThisSeasson >= Get_MoneyRequired_ForPrestige();
    }

    public void Initialize()
    {
        MoneyOn_LastPrestige = TotSaver.LoadDouble("LastPrestMoney", true, ConfigFile.FLOOR_FOR_FIRST_PRESTIGE);
        Multiplier_Profit = 1;
        PrestigesQty = 0;
        // LoadData replaces every value set above it; when a key is missing, its own defaults
        // apply.
        LoadData();
        MaxLevel_On_LastPrestige = 1;

        if (PrestigesQty == 9)
        {
            SkinsManager.Instance.UnlockSecretSkin(SkinsManager.ESecretSkinName.Mommy);
        }


        // Registered here, so no level-up reaches OnPlayer_LevelUP until Initialize has run.
        GlobalEventsDispatcher.Instance.OnPlayer_New_SubLevel += new GlobalEventsDispatcher.OnPlayer_New_SubLevel_Dispatcher(OnPlayer_LevelUP);
        GameLogic.Instance.OnJustPrestiged += () => GlobalEventsDispatcher.Instance.Dispatch_JustPrestiged(SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName);

    }

    public void OnPlayer_LevelUP(double SubLevel)
    {
        // Runs on each new sub-level and shows the player panel while current money meets the
        // threshold, so the panel is shown again on every later level-up.
        if (GameLogic.Instance.CurrentMoney >= Instance.Get_MoneyRequired_ForPrestige())
        {
            GenericSignal.AllGameSignal[GenericSignal.TYPE.PANEL_PLAYER].Show();


        }

    }

    public void SaveData()
    {
        TotSaver.SaveDouble("PrestQty", PrestigesQty);
        TotSaver.SaveDouble("PrestMultProfit", Multiplier_Profit);
        TotSaver.SaveDouble("LastPrestMoney", MoneyOn_LastPrestige);
        TotSaver.SaveDouble("LastTimePrestiged", LastTimePrestiged);
    }


    public void LoadData()
    {
        PrestigesQty = TotSaver.LoadDouble("PrestQty", true, 0);
        Multiplier_Profit = TotSaver.LoadDouble("PrestMultProfit", true, 1);
        MoneyOn_LastPrestige = TotSaver.LoadDouble("LastPrestMoney", true, 0);
        MaxLevel_On_LastPrestige = TotSaver.LoadInt("LvlLastPrestige", true, 1);
        PrestigesOnThisLevel = TotPlayerPref.GetInt("PrestigesOnThisLevel", 0);
        // Ticks counted from year 1 in local time give an absolute seconds value; the same
        // conversion is used in all timing code here.
        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
        LastTimePrestiged = TotSaver.LoadDouble("LastTimePrestiged", true, ts.TotalSeconds);
    }

    public void DeleteData()
    {
        TotSaver.DeleteKey("PrestQty");
        TotSaver.DeleteKey("PrestMultProfit");
        TotSaver.DeleteKey("LastPrestMoney");
        TotSaver.DeleteKey("LvlLastPrestige");
        TotSaver.DeleteKey("LastTimePrestiged");
    }


    /// <summary>
    /// From the second prestige onward, the requirement scales the money held at the last prestige
    /// by 10 plus 5 per prestige. For example, with 2 prestiges and 1000 last time: 1000 × (10 +
    /// 10) = 20000, raised to the floor if it falls below it.
    /// </summary>
    public double Get_MoneyRequired_ForPrestige()
    {
        if (PrestigesQty <= 0)
        {
            return ConfigFile.FLOOR_FOR_FIRST_PRESTIGE;
        }
        return Math.Max(ConfigFile.FLOOR_FOR_FIRST_PRESTIGE, MoneyOn_LastPrestige * (10 + (PrestigesQty * 5)));
    }

    public double CalculatePrestige_PointsForTeam()
    {
        // Product of max level, player level and unlocked minions; an overflow to infinity or a
        // NaN falls back to the plain sub-level.
        double value = GameLogic.Instance.Player_MaxLevelReached * GameLogic.Instance.PlayerLvl * GameLogic.Instance.QtyUnlockedMinions;
        if (double.IsNaN(value) || double.IsInfinity(value))
        {
            value = GameLogic.Instance.PlayerSubLevel;
        }
        return value;
    }


    public double CalculateNewPrestigeMultiplier(bool AdBoostedValue)
    {
        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);

        double SecondsPassed = ts.TotalSeconds - LastTimePrestiged;
        double HoursPassed = SecondsPassed / (60 * 60);//3600
        // Starts from a third of the current multiplier and grows it by percentage bonuses. With a
        // multiplier of 2 and one prestige, 0.66 × 1.2 = 0.792 before the clicker, minion and
        // level factors.
        double Mult = Multiplier_Profit * .33;


        Mult *= 1 + (PrestigesQty * .20);
        Mult *= 1 + (GameLogic.Instance.QtyClickersUnlocked * .05);
        Mult *= 1 + (GameLogic.Instance.QtyUnlockedMinions * .005);
        Mult *= 1 + (GameLogic.Instance.PlayerLvl * .01);



        foreach (OnePowerCard OneCard in PowerCardsManager.Instance.PowerCards_ByType[EPowerCardType.PRESTIGE_MULTIPLIER])
        {
            if (OneCard.QtyAdquired <= 0)
            {
                continue;
            }
            // The first copy of a card applies its full factor, and each extra copy applies a
            // tenth of the bonus. A 1.5 card held 3 times gives 1.5 × 1.05 × 1.05.
            Mult *= OneCard.AffectsToValues[0];

            double ExtraCardLevels = OneCard.QtyAdquired - 1;
            if (ExtraCardLevels > 0)
            {
                double FinalPrestigesBoost = OneCard.AffectsToValues[0] - 1;
                FinalPrestigesBoost /= 10;
                FinalPrestigesBoost += 1;
                for (int i = 0; i < ExtraCardLevels; i++)
                {
                    Mult *= FinalPrestigesBoost;
                }
            }
        }


        if (AdBoostedValue)
        {
            Mult += (Mult * .33333);
        }

        // The computed gain is added to the existing multiplier rather than replacing it.
        double FinalPrestigesMult = Multiplier_Profit + Mult;


        return FinalPrestigesMult;
    }

    public void CalculateEarningCards(ref int QtyCommon, ref int QtyGold)
    {

        double PrestigeReached = CalculatePrestige_PointsForTeam();

        QtyCommon = 0;
        QtyGold = 0;

        // No cards are granted on the very first prestige.
        if (PrestigesQty == 0)
        {
            return;
        }
        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);

        double SecondsPassed = ts.TotalSeconds - LastTimePrestiged;
        // Seconds divided by 3600, so the time thresholds below are compared in hours.
        double MinsPassed = SecondsPassed / (60 * 60);

        double LifeTimeMoneyThisSeasson = GameLogic.Instance.MaxMoneyThisSeasson;
        double MoneyRequiredToPrestige = Get_MoneyRequired_ForPrestige();


        // Tiers are checked in rising order and each one that passes overwrites the counts. With
        // 200000× the requirement and 15 hours elapsed, the first three tiers pass and the result
        // is 0 common and 1 gold.
        if (LifeTimeMoneyThisSeasson >= MoneyRequiredToPrestige * 1000 && MinsPassed >= 3)
        {
            QtyCommon = 1;
        }


        if (LifeTimeMoneyThisSeasson >= MoneyRequiredToPrestige * 25000 && MinsPassed >= 6)
        {
            QtyCommon = 2;
        }


        if (LifeTimeMoneyThisSeasson >= MoneyRequiredToPrestige * 100000 && MinsPassed >= 12)
        {
            QtyGold = 1;
            QtyCommon = 0;
        }

        if (LifeTimeMoneyThisSeasson >= MoneyRequiredToPrestige * 100000000 && MinsPassed >= 32)
        {
            QtyGold = 1;
            QtyCommon = 1;
        }
        if (LifeTimeMoneyThisSeasson >= MoneyRequiredToPrestige * 100000000000 && MinsPassed >= 72)
        {
            QtyGold = 1;
            QtyCommon = 2;
        }



    }

    public void Prestige(double NewMultiplier, double PointToTeam = 0, int CardsCommon = 0, int CardsGold = 0)
    {
        Multiplier_Profit = NewMultiplier;

        // Compared before MaxLevel_On_LastPrestige is overwritten, so a streak at the same level
        // counts up and any level change resets it to 0.
        if (MaxLevel_On_LastPrestige == GameLogic.Instance.PlayerLvl)
        {
            TotPlayerPref.SetInt("PrestigesOnThisLevel", PrestigesOnThisLevel + 1);
        }
        else
        {
            TotPlayerPref.SetInt("PrestigesOnThisLevel", 0);
        }
        MaxLevel_On_LastPrestige = GameLogic.Instance.PlayerLvl;

        TotSaver.SaveInt("LvlLastPrestige", GameLogic.Instance.PlayerLvl);

        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
        LastTimePrestiged = ts.TotalSeconds;
        TotSaver.SaveDouble("LastTimePrestiged", ts.TotalSeconds);

        // The season peak becomes the new baseline for Get_MoneyRequired_ForPrestige.
        MoneyOn_LastPrestige = GameLogic.Instance.MaxMoneyThisSeasson;
        TotSaver.SaveDouble("LastPrestMoney", GameLogic.Instance.MaxMoneyThisSeasson);

        TeamsManager.Instance.SendPointsToTeam(PointToTeam);

        for (int i = 0; i < CardsCommon; i++)
        {
            // Each call asks PowerCardsManager to grant one random card of the given rarity; the
            // returned card is not used here.
            OnePowerCard NewCard = PowerCardsManager.Instance.GetNewRandomCard(EPowerCardRarity.COMMON);
        }

        for (int i = 0; i < CardsGold; i++)
        {
            OnePowerCard NewCard = PowerCardsManager.Instance.GetNewRandomCard(EPowerCardRarity.RARE);
        }





        // Incremented after the rewards so the logged PrestigeNumber is the new count. The count
        // itself is written only by SaveData.
        PrestigesQty += 1;

        //LogEvents:
        Dictionary<string, object> PlayFabEventProperties = new Dictionary<string, object>();
        PlayFabEventProperties.Add("PrestigeNumber", PrestigesQty.ToString());
        PlayFabEventProperties.Add("MoneyLifeTimeThisSeasson", GameLogic.Instance.MoneyLifeTimeThisSeasson.ToString());
        PlayFabEventProperties.Add("PointsForTeam", PointToTeam.ToString());
        PlayFabEventProperties.Add("NewProfitMult", NewMultiplier.ToString());
        PlayFabManager.Instance.LogEvent("PRESTIGE_DONE", PlayFabEventProperties, false);





    }



}
