/*
 * Runs the hold-tap power perk button: a one-hour perk bought for diamonds, whose cost, duration
 * and texts inventory data may replace. Each frame Update refreshes those values and shows either
 * the buy view or a countdown from the rewards manager. Confirming spends the diamonds, applies
 * HOLD_TAP_POWER and saves.
 */
using System;
using UnityEngine;

public class btn_Perk_HoldTapPower : MonoBehaviour
{
    public TMPro.TextMeshPro txtMyTitle;
    public TMPro.TextMeshPro txtMyDescription;
    public TMPro.TextMeshPro txtMyCooldown;
    public TMPro.TextMeshPro txtMyCost;
    
    public GameObject ContainerButton;
    public GameObject ContainerCooldown;
    public tkUI_ButtonExtended btn_Buy;
    
    /// <summary>
    /// Set to 250 in Start and then each frame from inventory data.
    /// </summary>
    int DiamondCost;

    double
        CooldownTotal_OnStart,
        CooldownTotal;
    
    public GameObject Confirm_Dialog;

    void Awake()
    {
        
    }

    void Start()
    {
        // 3600 seconds, one hour.
        CooldownTotal_OnStart = (3600); //1hrs;
        CooldownTotal = CooldownTotal_OnStart;
        
        DiamondCost = 250;
        txtMyCost.text = DiamondCost.ToString();
        
        Confirm_Dialog.SetActive(false);
        
    }

    /// <summary>
    /// Hides the previously recorded perk dialog before recording and showing this one, so only one
    /// is open.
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
    /// Logs under the fixed name Perk_HoldTap rather than an enum name.
    /// </summary>
    void On_Confirm()
    {
        Confirm_Dialog.SetActive(false);
        GameLogic.Instance.AddDiamonds(-DiamondCost, false);
        
        GameLogic.Instance.ManagerRewards.ApplyPerk(EPerkType.HOLD_TAP_POWER, CooldownTotal);
        
        PlayFabManager.Instance.LogEvent("Perk_HoldTap", null, false);
        GameLogic.Instance.QuickSaveGame(false);

    }

    void On_Cancel()
    {
        Confirm_Dialog.SetActive(false);
    }
    

    /// <summary>
    /// Unlike the other perk buttons, the duration is reset to the start value before the inventory
    /// override, so "NONE" gives 3600 again. The cost falls back to the literal 250 when the
    /// inventory gives 0 or less.
    /// </summary>
    void Update_With_Server_Value()
    {
        int ototal = InventoryManager.Instance.GetPerk_DiamondsCost(EPerkType.HOLD_TAP_POWER.ToString());
        DiamondCost = (ototal > 0)  ?  ototal : 250;
        txtMyCost.text = DiamondCost.ToString();

        string o = InventoryManager.Instance.GetPerk_Info(EPerkType.HOLD_TAP_POWER.ToString());
        CooldownTotal = CooldownTotal_OnStart;
        if (o != "NONE")
        {
            CooldownTotal = Double.Parse(o.Split('|')[0]);
        }

        string title = InventoryManager.Instance.GetPerk_Title(EPerkType.HOLD_TAP_POWER.ToString());
        string desc = InventoryManager.Instance.GetPerk_Description(EPerkType.HOLD_TAP_POWER.ToString());

        if (title != "NONE")
        {
            txtMyTitle.text = title;
        }
        
        if (desc != "NONE")
        {
            txtMyDescription.text = desc;
        }
    }

    void Update()
    {
        if (GameLogic.Instance.INITED == false)
        {
            return;
        }
        Update_With_Server_Value();
        
        double tim = 0;

        tim = GameLogic.Instance.ManagerRewards.Perk_Hold_TapPower_1hs_Time;

        // With no time left the buy view shows, enabled only when diamonds cover the cost;
        // otherwise the countdown shows.
        if (tim <= 0)
        {
            bool isEnabled = (DiamondCost <= GameLogic.Instance.QtyDiamonds);
            
            ContainerCooldown.SetActive(false);
            ContainerButton.SetActive(true);
        
            btn_Buy.Interactable = isEnabled;
        }
        else
        {
            ContainerCooldown.SetActive(true);
            ContainerButton.SetActive(false);
            
            // Days are not in the format, so a one-hour duration shows 01:00:00 at its start.
            TimeSpan t = TimeSpan.FromSeconds( tim );
            txtMyCooldown.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                t.Hours,
                t.Minutes,
                t.Seconds);
            
        }
       
    }
    
}
