/*
 * Statistics popup that rewrites every label each frame from GameLogic, PrestigeManager and
 * TapManager. Money values all go through one reused Currency, which sets Value and calls Rebase
 * before each GetString. Counts are printed as plain numbers.
 */
using GameAnalyticsSDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_ModalStatistics : UI_PopupModal
{
    public TextMeshPro txtCurrentMoney;
    public TextMeshPro txtMaxMoneySession;
    public TextMeshPro txtProfitPerSec;
    public TextMeshPro txtTotalClickerUpgrades;
    public TextMeshPro txtPlayerLevel;
    public TextMeshPro txtPrestigesDone;
    public TextMeshPro txtTapsDone;

    public TextMeshPro txtMoneyLifeTime;
    public TextMeshPro txtUpradesLifeTime;
    public TextMeshPro txtFragments;
    public TextMeshPro txtFragmentsLifeTime;


    /// <summary>
    /// Created in Awake. Show also creates it if it is still null, so it exists before the popup
    /// starts formatting.
    /// </summary>
    Currency ToPrint;

    private void Awake()
    {
        ToPrint = new Currency();
    }

    public void Update()
    {
        ToPrint.Value = GameLogic.Instance.CurrentMoney;
        ToPrint.Rebase();
        txtCurrentMoney.text = ToPrint.GetString();

        ToPrint.Value = GameLogic.Instance.MoneyLifeTimeThisSeasson;
        ToPrint.Rebase();
        txtMaxMoneySession.text = ToPrint.GetString();

        ToPrint.Value = GameLogic.Instance.TotalEarningsPerSecond;
        ToPrint.Rebase();
        txtProfitPerSec.text = ToPrint.GetString();

        txtTotalClickerUpgrades.text = GameLogic.Instance.TotalLvlOfClickers.ToString();
        txtPlayerLevel.text = GameLogic.Instance.Player_MaxLevelReached.ToString();
        txtPrestigesDone.text = PrestigeManager.Instance.PrestigesQty.ToString();
        txtTapsDone.text = TapManager.Instance.TapsTotalQty.ToString();



        ToPrint.Value = GameLogic.Instance.MoneyLifeTimeTotal;
        ToPrint.Rebase();
        txtMoneyLifeTime.text = ToPrint.GetString();
        txtUpradesLifeTime.text = GameLogic.Instance.TotalLvlOfClickers_LifeTime.ToString();
    }

    public override void Show(bool WithTween = true)
    {
        if (null == ToPrint) ToPrint = new Currency();
        // Always passes true, so the popup opens with the tween whatever WithTween says.
        base.Show(true);
    }
}
