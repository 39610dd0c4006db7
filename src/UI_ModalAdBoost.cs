/*
 * Runs a modal that offers three ad-rewarded boosts (profits, collect speed and clicker costs) and
 * shows each boost's remaining time and strength. While the container is active, Update redraws
 * every value from the rewards manager each frame, unlocking the speed row from max level 8 and
 * the cost row from level 13. Each button stores the chosen boost in VideoToShowType, subscribes
 * FinishedRewardVideo to the rewarded-ad event and starts the ad. The callback unsubscribes and
 * grants whichever boost that field names.
 */
using GameAnalyticsSDK;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class UI_ModalAdBoost : UI_ModalWithContainer
{
    public TextMeshPro txtRemainingTime_boostx2;
    public BoxCollider CollBtn_BoostProfit;
    public tk2dSlicedSprite spBtn_BoostProfits;
    public TextMeshPro txtBTN_Boostx2;
    public TextMeshPro txt_Profits_Amount;
    public TextMeshPro txtRemainingTime_Timex2;
    public BoxCollider CollBtn_Timex2;
    public tk2dSlicedSprite spBtn_Timex2;
    public TextMeshPro txtBTN_Timex2;
    public TextMeshPro txt_Speed_Amount;

    public TextMeshPro txtRemainingTime_Cost085;
    public BoxCollider CollBtn_Cost085;
    public tk2dSlicedSprite spBtn_Cost085;
    public TextMeshPro txtBTN_Cost085;
    public TextMeshPro txt_Costs_Amount;

    public GameObject Container_Speed_Active;
    public GameObject Container_Speed_Blocked;
    public GameObject Container_Costs_Active;
    public GameObject Container_Costs_Blocked;

    public GameObject container_GoldenNats;
    public TextMeshPro txtGoldenNatsActivated;

    /// <summary>
    /// Holds the boost picked by the last button press. FinishedRewardVideo reads this field to
    /// choose the boost and does not use the Type argument of the event.
    /// </summary>
    string VideoToShowType;

    private void Awake()
    {
    }

    public override void Show(bool WithTween = true)
    {
        // The base is always called with false, so the modal opens without a tween whatever
        // WithTween says. Every opening also hides the banner and quick-saves the game.
        base.Show(false);
        AdsManager.Instance.ShowBanner(false);
        GameLogic.Instance.QuickSaveGame(false);
    }

    private void Update()
    {
        // Skips all redraw work while the modal's container is hidden.
        if (!Container.activeSelf) return;


        // The golden-nats block is visible only once it has been acquired, and its label shows the
        // activation flag separately.
        ToolBox.GameObject_SetActive(container_GoldenNats, InventoryManager.Instance.GoldenNats_IsAcquired);
        this.txtGoldenNatsActivated.text = InventoryManager.Instance.GoldenNats_Activated ? "Is Activated" : "Is NOT Activated";

        //Remaining time Profits
        TimeSpan remainingTime_ProfitsBoost = TimeSpan.FromSeconds(GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime);
        // Only the Hours, Minutes and Seconds parts are printed, so 3725 remaining seconds show as
        // 01:02:05 and any whole days in the span do not appear.
        txtRemainingTime_boostx2.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remainingTime_ProfitsBoost.Hours, remainingTime_ProfitsBoost.Minutes, remainingTime_ProfitsBoost.Seconds);
        // Any remaining time above zero means the boost is running, so the button offers a refresh
        // instead of a first grant.
        txtBTN_Boostx2.text = GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime > 0 ? "Refresh" : "Give Me!";

        // The larger of the configured and current ad multipliers is shown, so an active boost is
        // never displayed below the configured value.
        double profitsMultiplier = Math.Max(ConfigFile.NATS_PROFITS_MULT, GameLogic.Instance.ManagerRewards.CurrentAds_ProfitMultiplier);
        // A fractional part of 0.09 or less is floored, as in the speed display: 2.05 shows as x2,
        // while 2.5 stays 2.5.
        profitsMultiplier = Math.Abs(profitsMultiplier - Math.Floor(profitsMultiplier)) > 0.09 ? profitsMultiplier : Math.Floor(profitsMultiplier);
        txt_Profits_Amount.text = "Collects Profits x" + ToolBox.FormatTo_2Decimal_Or_Whole(profitsMultiplier);

        // The speed row unlocks at max level 8; below that level the blocked placeholder is shown
        // instead.
        if (GameLogic.Instance.Player_MaxLevelReached >= 8)
        {
            ToolBox.GameObject_SetActive(Container_Speed_Active, true);
            ToolBox.GameObject_SetActive(Container_Speed_Blocked, false);

            //Remaining time Speed
            TimeSpan remainingTime_TimeBoost = TimeSpan.FromSeconds(GameLogic.Instance.ManagerRewards.NatsBuff_Time_RemainingTime);
            txtRemainingTime_Timex2.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remainingTime_TimeBoost.Hours, remainingTime_TimeBoost.Minutes, remainingTime_TimeBoost.Seconds);
            txtBTN_Timex2.text = GameLogic.Instance.ManagerRewards.NatsBuff_Time_RemainingTime > 0 ? "Refresh" : "Give Me!";

            // A time multiplier below 1 means faster collection, so the smaller value is taken and
            // then inverted for display. For example, 0.5 gives 1/0.5 = 2 and shows x2, while 0.4
            // gives 2.5, whose fraction of 0.5 is above 0.09, so it stays 2.5.
            double timeSpeedBoost = Math.Min(ConfigFile.NATS_TIME_MULTIPLIER, GameLogic.Instance.ManagerRewards.CurrentAds_TimeMultiplier);
            timeSpeedBoost = 1 / timeSpeedBoost;
            // For positive values Truncate and Floor agree, so this applies the same 0.09 cut-off
            // as the profits line.
            timeSpeedBoost = timeSpeedBoost - Math.Truncate(timeSpeedBoost) > 0.09 ? timeSpeedBoost : Math.Floor(timeSpeedBoost);
            txt_Speed_Amount.text = "Collect Speed x" + ToolBox.FormatTo_2Decimal_Or_Whole(timeSpeedBoost);
        }
        else
        {
            ToolBox.GameObject_SetActive(Container_Speed_Active, false);
            ToolBox.GameObject_SetActive(Container_Speed_Blocked, true);
        }

        // The cost row unlocks at max level 13.
        if (GameLogic.Instance.Player_MaxLevelReached >= 13)
        {
            ToolBox.GameObject_SetActive(Container_Costs_Active, true);
            ToolBox.GameObject_SetActive(Container_Costs_Blocked, false);

            //Remaining time Costs
            TimeSpan remainingTime_CostBoost = TimeSpan.FromSeconds(GameLogic.Instance.ManagerRewards.NatsBuff_Costs_RemainingTime);
            txtRemainingTime_Cost085.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remainingTime_CostBoost.Hours, remainingTime_CostBoost.Minutes, remainingTime_CostBoost.Seconds);
            txtBTN_Cost085.text = GameLogic.Instance.ManagerRewards.NatsBuff_Costs_RemainingTime > 0 ? "Refresh" : "Give Me!";

            // A lower cost multiplier means cheaper clickers, so Math.Min picks the stronger of
            // the configured and current values. The result is shown as is, with no inversion or
            // flooring.
            double CostReductionAmount = Math.Min(ConfigFile.NATS_COSTS_MULTIPLIER, GameLogic.Instance.ManagerRewards.CurrentAds_CostMultiplier);
            txt_Costs_Amount.text = "Clickers Cost x" + ToolBox.FormatTo_2Decimal_Or_Whole(CostReductionAmount);
        }
        else
        {
            ToolBox.GameObject_SetActive(Container_Costs_Active, false);
            ToolBox.GameObject_SetActive(Container_Costs_Blocked, true);
        }
    }

    /// <summary>
    /// Each button stores its boost type before it subscribes and shows the ad, so the type is
    /// already in place when the finish event arrives. The string passed to ShowAdRewarded names
    /// the ad placement.
    /// </summary>
    public void OnClick_ViewProfitsx2()
    {
        VideoToShowType = "PROFITS";
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed += FinishedRewardVideo;
        AdsManager.Instance.ShowAdRewarded("AD_NATS_PROFITS");
    }

    public void OnClick_ViewTimex2()
    {
        VideoToShowType = "TIME";
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed += FinishedRewardVideo;
        AdsManager.Instance.ShowAdRewarded("AD_NATS_TIME");
    }

    public void OnClick_ViewCostsx085()
    {
        VideoToShowType = "COSTS";
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed += FinishedRewardVideo;
        AdsManager.Instance.ShowAdRewarded("AD_NATS_COSTS");
    }

    /// <summary>
    /// Unsubscribes before anything else, so each subscription grants at most one boost, and a
    /// failed ad grants nothing. Any type other than PROFITS or TIME falls through to the else
    /// branch, which grants the cost boost.
    /// </summary>
    public void FinishedRewardVideo(bool Success, string Type)
    {
        Debug.Log("->Nats Modal: Callback Received. Video watched: " + Success);
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed -= FinishedRewardVideo;
        if (Success)
        {
            if (VideoToShowType == "PROFITS")
            {
                GameLogic.Instance.ManagerRewards.AddBoost_Profits();
            }
            else if (VideoToShowType == "TIME")
            {
                GameLogic.Instance.ManagerRewards.AddBoost_Time();
            }
            else
            {
                GameLogic.Instance.ManagerRewards.AddBost_Costs();
            }
        }
    }
}
