/*
 * Runs a perk button that buys a 24-hour profit multiplier for diamonds. Start picks the cost and
 * texts for the x2, x4 or x7 type. Each frame Update lets inventory data replace the cost,
 * duration and texts, and shows either the buy view or a countdown from the matching remaining
 * time in the rewards manager. Confirming through the shared dialog spends the diamonds, applies
 * the perk for CooldownTotal seconds and saves at once.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class btnPerk_MultiplyProfit : MonoBehaviour
{
    public EPerkType Type;
    public GameObject ContainerButton;
    public GameObject ContainerCooldown;
    public TMPro.TextMeshPro txtMyTitle;
    public TMPro.TextMeshPro txtMyDescription;
    public TMPro.TextMeshPro txtMyCooldown;
    public TMPro.TextMeshPro txtMyCost;
    
    public tkUI_ButtonExtended btn_Buy;
    
    public int
        DiamondCost_OnStart,
        DiamondCost;

    /// <summary>
    /// CooldownTotal is the duration in seconds handed to ApplyPerk; the _OnStart value is the
    /// built-in one.
    /// </summary>
    double
        CooldownValue,
        CooldownTotal_OnStart,
        CooldownTotal;
    
    public GameObject Confirm_Dialog;

    void Start()
    {
        switch (Type)
        {
            case EPerkType.PROFITS24HS_X2:
                DiamondCost_OnStart = 150;
                // 3600 * 24 = 86,400 seconds, so each type lasts a day unless inventory data says
                // otherwise.
                CooldownTotal_OnStart = (3600 * 24); //24;
                txtMyTitle.text = "Collects x2";
                txtMyDescription.text = "Multiply Collects x2 during 24hs";
                break;
            case EPerkType.PROFITS24HS_X4:
                DiamondCost_OnStart = 350;
                CooldownTotal_OnStart = (3600 * 24); //24;
                txtMyTitle.text = "Collects x4";
                txtMyDescription.text = "Multiply Collects x4 during 24hs";
                break;
            case EPerkType.PROFITS24HS_X7:
                DiamondCost_OnStart = 700;
                CooldownTotal_OnStart = (3600 * 24); //24;
                txtMyTitle.text = "Collects x7";
                txtMyDescription.text = "Multiply Collects x7 during 24hs";
                break;
        }
        
        DiamondCost = DiamondCost_OnStart;
        txtMyCost.text = DiamondCost.ToString();
        
        CooldownTotal = CooldownTotal_OnStart;
        Confirm_Dialog.SetActive(false);
    }

    /// <summary>
    /// Hides whichever perk dialog UIPanel_Perks has recorded, so that only this one is open, then
    /// records and shows it.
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

    /// <summary>
    /// Hides the dialog, spends the cost as a negative AddDiamonds amount, applies the perk, logs
    /// an event named after the type, then saves.
    /// </summary>
    void On_Confirm()
    {
        Confirm_Dialog.SetActive(false);
        GameLogic.Instance.AddDiamonds(-DiamondCost, false);
        GameLogic.Instance.ManagerRewards.ApplyPerk(Type, CooldownTotal);
        
        PlayFabManager.Instance.LogEvent("Perk_" + Type.ToString(), null, false);
        GameLogic.Instance.QuickSaveGame(false);

    }

    void On_Cancel()
    {
        Confirm_Dialog.SetActive(false);
    }
    
    /// <summary>
    /// Only the first '|' field is read here, as the duration in seconds: "43200|5" gives 43,200 s.
    /// If info is "NONE" the last duration is kept, not reset to the start value; a cost of 0 or
    /// less falls back to the start cost.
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
    /// Inventory values are re-read every frame once GameLogic is inited, then the perk type picks
    /// which remaining time to show.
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
            case EPerkType.PROFITS24HS_X2:
                tim = GameLogic.Instance.ManagerRewards.Perk_24hs_x2_RemainTime;
                break;
            case EPerkType.PROFITS24HS_X4:
                tim = GameLogic.Instance.ManagerRewards.Perk_24hs_x4_RemainTime;
                break;
            case EPerkType.PROFITS24HS_X7:
                tim = GameLogic.Instance.ManagerRewards.Perk_24hs_x7_RemainTime;
                break;
        }

        if (tim <= 0)
        {
            // The buy button is enabled only when the held diamonds reach the cost.
            bool isEnabled = (DiamondCost <= GameLogic.Instance.QtyDiamonds);
            
            ContainerCooldown.SetActive(false);
            ContainerButton.SetActive(true);
        
            btn_Buy.Interactable = isEnabled;
        }
        else
        {
            ContainerCooldown.SetActive(true);
            ContainerButton.SetActive(false);
            
            // Days are not in the format; 86,399 s left shows as 23:59:59.
            TimeSpan t = TimeSpan.FromSeconds( tim );
            txtMyCooldown.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                t.Hours, 
                t.Minutes, 
                t.Seconds);
            
        }
       
    }
}
