/*
 * Runs one perk button that trades diamonds for an instant payout of several hours' earnings, then
 * goes on cooldown. Start sets the built-in cost, cooldown and payout hours per perk type. Each
 * frame Update replaces them with inventory values when present and shows either the buy view or a
 * countdown from the rewards manager. FixedUpdate keeps the payout label in step with current
 * earnings per second. A confirmed purchase spends the diamonds, applies the perk and adds the
 * money.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class btnPerk_MakeItRain : MonoBehaviour
{
    public EPerkType Type;
    public GameObject ContainerBuy;
    public GameObject ContainerCooldown;
    public tkUI_ButtonExtended btn_Buy;
    public TMPro.TextMeshPro txtMyTitle;
    public TMPro.TextMeshPro txtMyDescription;
    public TMPro.TextMeshPro txtMyCooldown;
    public TMPro.TextMeshPro txtMyCost;
    public TMPro.TextMeshPro txtMoneyToEarn;
    
    Currency toPrint;
    
    public int
        DiamondCost_OnStart,
        DiamondCost;

    /// <summary>
    /// MoneyToEarn counts seconds of earnings, not money; the payout is TotalEarningsPerSecond
    /// times it. MoneyToEarn_lastframe holds the last computed payout so the label is only rebuilt
    /// on change.
    /// </summary>
    double
        CooldownTotal_OnStart,
        CooldownTotal,
        MoneyToEarn_OnStart,
        MoneyToEarn,
        MoneyToEarn_lastframe;

    public GameObject Confirm_Dialog;
    
    void Start()
    {
        switch (Type)
        {
            case EPerkType.MAKEITRAIN_12HS:
                DiamondCost_OnStart = 500;
                // 3600 * 12 = 43,200 seconds, twelve hours of earnings.
                MoneyToEarn_OnStart = (3600*12);
                CooldownTotal_OnStart = (300);
                txtMyCost.text = DiamondCost.ToString();
                break;
            case EPerkType.MAKEITRAIN_24HS:
                DiamondCost_OnStart = 950;
                CooldownTotal_OnStart = (600);
                MoneyToEarn_OnStart = (3600*24);
                break;
        }
        
        DiamondCost = DiamondCost_OnStart;
        MoneyToEarn = MoneyToEarn_OnStart;
        CooldownTotal = CooldownTotal_OnStart;

        txtMyCost.text = DiamondCost.ToString();

        MoneyToEarn_lastframe = 0;
        toPrint = new Currency();
        toPrint.Value = 0;
        toPrint.Rebase();

        txtMoneyToEarn.text = toPrint.GetIntStringFor10KOrLess();

        Confirm_Dialog.SetActive(false);
    }



    /// <summary>
    /// Keeps one perk confirmation open at a time: whichever dialog UIPanel_Perks recorded is
    /// hidden, then this one is stored and shown.
    /// </summary>
    public void OnClick()
    {
        if (null != UIPanel_Perks.Dialog_Confirmation_Perk_Current)
        {
            UIPanel_Perks.Dialog_Confirmation_Perk_Current.SetActive(false);
        }

        UIPanel_Perks.Dialog_Confirmation_Perk_Current = Confirm_Dialog;
        Confirm_Dialog.SetActive(true);

    }
    void On_Confirm()
    {
        Confirm_Dialog.SetActive(false);
        MakeItRain();
        
        PlayFabManager.Instance.LogEvent("Perk_" + Type.ToString(), null, false);
        GameLogic.Instance.QuickSaveGame(false);

    }

    void On_Cancel()
    {
        Confirm_Dialog.SetActive(false);
    }

    /// <summary>
    /// A cost of 0 or less from the inventory falls back to the start cost, and "NONE" keeps the
    /// current values and texts. Perk info is split on '|' as cooldown seconds then payout seconds:
    /// "600|86400" gives a 600 s cooldown and 24 hours of earnings.
    /// </summary>
    void Update_With_Server_Value()
    {
        int ototal = InventoryManager.Instance.GetPerk_DiamondsCost(Type.ToString());
        DiamondCost = (ototal > 0)  ?  ototal : DiamondCost_OnStart;
        txtMyCost.text = DiamondCost.ToString();

        string o = InventoryManager.Instance.GetPerk_Info(Type.ToString());
        if (o != "NONE")
        {
            CooldownTotal = Double.Parse(o.Split('|')[0]);
            MoneyToEarn = Double.Parse(o.Split('|')[1])  ;
        }

        string title = InventoryManager.Instance.GetPerk_Title(Type.ToString());
        string desc = InventoryManager.Instance.GetPerk_Description(Type.ToString());

        if (title != "NONE")
        {
            txtMyTitle.text = title;
        }

        if (desc != "NONE")
        {
            txtMyDescription.text = desc;
        }
    }
    

    /// <summary>
    /// Refreshes from the inventory every frame once GameLogic is inited. A remaining time of zero
    /// or less shows the buy view, with the button enabled only when diamonds cover the cost.
    /// </summary>
    void Update()
    {
        if (GameLogic.Instance.INITED == false)
        {
            return;
        }
        Update_With_Server_Value();

        double tim = 0;

        switch (Type)
        {
            case EPerkType.MAKEITRAIN_12HS:
                tim = GameLogic.Instance.ManagerRewards.Perk_Rain24hs_RemainTime;
                break;
            case EPerkType.MAKEITRAIN_24HS:
                tim = GameLogic.Instance.ManagerRewards.Perk_Rain72hs_RemainTime;
                break;
        }

        if (tim <= 0)
        {
            bool isEnabled = (DiamondCost <= GameLogic.Instance.QtyDiamonds);

            ContainerBuy.SetActive(true);
            ContainerCooldown.SetActive(false);

            btn_Buy.Interactable = isEnabled;
        }
        else
        {
            ContainerBuy.SetActive(false);
            ContainerCooldown.SetActive(true);

            // Days are not in the format: 90,000 s shows as 01:00:00.
            TimeSpan t = TimeSpan.FromSeconds( tim );
            txtMyCooldown.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                t.Hours,
                t.Minutes,
                t.Seconds);

        }
       
    }

    void FixedUpdate()
    {
        if(!gameObject.activeSelf)
        { 
            return;
        }
        
        // Example: 5 per second times 43,200 s gives a 216,000 payout label.
        double moneytoprint = GameLogic.Instance.TotalEarningsPerSecond * (double) MoneyToEarn;

        if (MoneyToEarn_lastframe != moneytoprint)
        {
            toPrint.Value = moneytoprint;
            toPrint.Rebase ();
            
            txtMoneyToEarn.text = toPrint.GetIntStringFor10KOrLess ();
        }
        
        MoneyToEarn_lastframe = moneytoprint;
        
    }
    
    void MakeItRain()
    {
        // Diamonds go out as a negative AddDiamonds amount. The payout is the same product the
        // label shows, taken at the moment of confirming.
        GameLogic.Instance.AddDiamonds(-DiamondCost, false);

        GameLogic.Instance.ManagerRewards.ApplyPerk(Type, CooldownTotal);

        double moneytoprint = GameLogic.Instance.TotalEarningsPerSecond * (double) MoneyToEarn;
        GameLogic.Instance.AddMoney((double)moneytoprint);

    }
}
