/*
 * Holds one minion's settings and owned flag, builds its description from its earnings, speed and
 * cost factors, and applies those factors when it is bought. Initialize fills the derived fields
 * and resets Unlocked, so LoadData must follow it to restore the saved flag. Buy checks
 * MoneyIsEnoughToUpgrade, charges money, raises GameLogic's minion counters, logs an event, and
 * scales either its own clicker's multipliers or the global ones.
 */
using en.leancode.core;
using System.Collections.Generic;
using UnityEngine;

public class OneMinionGame
{
    public OneClickerGame MyClickerGame;

    public int ID;
    public int IDNumber;

    public MinionType MyType;

    public MoneyType MyMoneyType;

    public bool BuyWithFragments;

    public string MinionName;
    public string Description;
    public string Quote;
    public string IDClickerGame;
    public Currency MoneyCost;

    public double PrestigesCost_Required;

    public double EarningsChange;
    public double SpeedChange;
    public double CostsChange;
    
    public bool Unlocked;

    public string Image;

    public enum MinionType
    {
        CLICKER_BASE,
        CLICKER_FREE,
        AFFECTS_ALL
    }
    public enum MoneyType
    {
        MONEY,
        FRAGMENTS
    }


    #region One method


    /// <summary>
    /// CLICKER_BASE minions are never written here, so these methods do not keep their Unlocked
    /// value across sessions.
    /// </summary>
    public void SaveData()
    {
        if (this.MyType == MinionType.CLICKER_BASE)
        {
            return;
        }
        TotSaver.SaveBoolean("MinionUnlkd" + ID, Unlocked);
    }

    public void LoadData()
    {
        if (this.MyType == MinionType.CLICKER_BASE)
        {
            return;
        }
        // Reads the same key SaveData writes, built from ID, so two minions with the same ID share
        // one saved flag.
        Unlocked = TotSaver.LoadBoolean("MinionUnlkd" + ID, true, false);
    }
    public void DeleteData()
    {
        if (this.MyType == MinionType.CLICKER_BASE)
        {
            return;
        }
        Unlocked = false;
        SaveData();
    }

    public void Initialize()
    {
        // A zero base money cost sets BuyWithFragments; this is separate from MyMoneyType, which
        // is chosen below from the prestige requirement.
        if (MoneyCost.Base == 0)
        {
            BuyWithFragments = true;
        }
        else
        {
            BuyWithFragments = false;
        }

        Unlocked = false;

        if (MyType == MinionType.CLICKER_BASE || MyType == MinionType.AFFECTS_ALL)
        {
            // Each positive factor overwrites Description, so when several are set the last one
            // wins: Earnings 2 with Costs 0.5 ends with the upgrade-costs text.
            if (EarningsChange > 0)
            {
                Description = "Profits x" + ToolBox.FormatTo_2Decimal_Or_Whole(EarningsChange);
            }
            if (SpeedChange > 0)
            {
                Description = "Speed x" + ToolBox.FormatTo_2Decimal_Or_Whole(SpeedChange);
            }

            if (CostsChange > 0)
            {
                Description = "Upgrade Costs x" + ToolBox.FormatTo_2Decimal_Or_Whole(CostsChange);
            }
        }


        if (this.PrestigesCost_Required > 0)
        {
            this.MyMoneyType = MoneyType.FRAGMENTS;
        }
        else
        {
            this.MyMoneyType = MoneyType.MONEY;
        }
    }

    public void Buy()
    {
        if (this.Unlocked == true)
        {
            return;
        }


        // On failure the minion stays locked and nothing is charged or counted.
        if (!MoneyIsEnoughToUpgrade())
        {
            return;
        }

        this.Unlocked = true;

        if (this.MyMoneyType == MoneyType.MONEY)
        {
            GameLogic.Instance.AddMoney(-this.MoneyCost.Value);
        }
        else if (this.MyMoneyType == MoneyType.FRAGMENTS)
        {
        }

        GameLogic.Instance.QtyUnlockedMinions++;
        GameLogic.Instance.QtyUnlockedMinionsLifeTime++;

        Dictionary<string, object> OpenResultsForPlayFab = new Dictionary<string, object>();
        OpenResultsForPlayFab.Add("MinionName", this.MinionName);
        OpenResultsForPlayFab.Add("MoneyType", this.MyMoneyType.ToString());
        PlayFabManager.Instance.LogEvent("MINION_ADQUIRED", OpenResultsForPlayFab);

        if (MyType == MinionType.CLICKER_BASE) {
            MyClickerGame.ActiveMinions.Add(this);
        }

        // Factors of zero or less are skipped, so an unset factor leaves the clicker's multiplier
        // unchanged.
        if (MyType == MinionType.CLICKER_BASE || MyType == MinionType.CLICKER_FREE)
        {
            if (CostsChange > 0)
            {
                MyClickerGame.MultiplierVolatile_Cost *= CostsChange;
            }
            if (EarningsChange > 0)
            {
                MyClickerGame.MultiplierVolatile_Profits *= EarningsChange;
            }
            if (SpeedChange > 0)
            {
                // Speed is applied inverted: a SpeedChange of 2 multiplies the speed multiplier by
                // 0.5.
                MyClickerGame.MultiplierVolatile_Speed *= 1.0f / SpeedChange;
            }
        }

        // Same factors, with speed inverted the same way, but applied to GameLogic's global
        // multipliers instead of one clicker's.
        if (MyType == MinionType.AFFECTS_ALL)
        {
            Debug.Log("MINION COMPRADO ");
            Debug.Log(EarningsChange);
            if (CostsChange > 0)
            {
                GameLogic.Instance.GlobalMultiplierVolatile_Costs *= CostsChange;
            }
            if (EarningsChange > 0)
            {
                GameLogic.Instance.GlobalMultiplierVolatile_Profits *= EarningsChange;
            }
            if (SpeedChange > 0)
            {
                GameLogic.Instance.GlobalMultiplierVolatile_Speed *= 1.0f / SpeedChange;
            }
        }

    }

    /// <summary>
    /// Marks the minion owned and adds it to the active list without charging, counting or applying
    /// any factor, whatever its type.
    /// </summary>
    public void Unlock()
    {
        this.Unlocked = true;
        MyClickerGame.ActiveMinions.Add(this);
    }

    public bool MoneyIsEnoughToUpgrade()
    {
        // A requirement or cost of zero or less passes; PrestigesCost_Required 3 with PrestigesQty
        // 2 fails, while a MoneyCost.Value of 0 passes with no money.
        if (PrestigesCost_Required > 0 && PrestigesCost_Required > PrestigeManager.Instance.PrestigesQty)
        {
            return false;
        }
        if (MoneyCost.Value > 0 && MoneyCost.Value > GameLogic.Instance.CurrentMoney)
        {
            return false;
        }
        return true;
    }

    #endregion
}
