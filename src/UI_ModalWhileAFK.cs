/*
 * Shows the results of time spent away from the game: the boosted away time, the money earned
 * meanwhile, and a button that offers to raise that money by watching a rewarded ad. Show fills
 * the texts and pops in a small sprite. DuplicateWithAd subscribes to the ad-finished event and
 * starts the ad. OnAdShown then unsubscribes, adds the reward and runs a counting animation on the
 * money text.
 */
using UnityEngine;
using System;
using System.Collections;

public class UI_ModalWhileAFK : UI_PopupModal
{
    public tk2dTextMesh txtAFKTime;
    public tk2dTextMesh txtAFKTimeBoosted;
    public TMPro.TextMeshPro txtAFKMoney;
    public GameObject goBtnAdDuplicate;
    public tk2dSlicedSprite spBTNDuplicateBG;

    public BoxCollider CollBtnDuplicate;
    public tk2dTextMesh txtAvailableDuplicateIn;
    public double CooldownTime;

    public TimeSpan AFKTime;
    public GameObject spTipito;

    /// <summary>
    /// Five hours in seconds, 18000.
    /// </summary>
    public static double COOLDOWN_TOTAL = 5 * 3600;

    void Awake()
    {

    }

    public override void Show(bool WithTween = true)
    {
        AdsManager.Instance.ShowBanner(false);

        // Time Passed
        TimeSpan MyTimeSpan = TimeSpan.FromSeconds(GameLogic.Instance.TimeFromLastPlay);
        txtAFKTime.text = string.Empty;

        // Whole hours, whole days included, then minutes and seconds: 26 hours reads 26:00:00.
        TimeSpan MyTimeSpanBoosted = TimeSpan.FromSeconds(GameLogic.Instance.BoostedTimeFromLastPlay);
        string BoostedText = "(Ad Boosted: ";
        BoostedText += string.Format("{0:D2}:{1:D2}:{2:D2}", (int)MyTimeSpanBoosted.TotalHours, MyTimeSpanBoosted.Minutes, MyTimeSpanBoosted.Seconds);
        BoostedText += ")";

        txtAFKTimeBoosted.text = BoostedText;

        // Available Again?
        if (this.AFKTime.TotalSeconds < 30)
            this.goBtnAdDuplicate.SetActive(false);

        // Caclculate Money
        txtAFKMoney.text = GameLogic.Instance.MoneyGeneratedAFK.GetString(false);
        
        // Actually Show
        this.gameObject.SetActive(true);
        // The sprite is collapsed to zero first so the tween grows it to full size after a 0.5 s
        // delay, over 0.8 s.
        this.spTipito.transform.localScale = new Vector3(0, 0, 1f);
        iTween.ScaleTo(this.spTipito, iTween.Hash("x", 1, "y", 1, "islocal", true, "delay", .5f, "time", .8f, "easetype", iTween.EaseType.easeOutBack));
    }

    public void DuplicateWithAd()
    {
        // Link Event
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed += OnAdShown;

        AdsManager.Instance.ShowAdRewarded("AFK_MULTIPLIER");
    }

    public void OnAdShown(bool result, string Type)
    {
        // UnLink
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed -= OnAdShown;

        // Check
        if (result == true)
        {
            // Give Reward
            GameLogic.Instance.AddMoney(GameLogic.Instance.MoneyGeneratedAFK.Value / 2);

            // Effect
            this.StartCoroutine("DoubleValueEffect");

            // Next time
            this.goBtnAdDuplicate.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Counts the text up from BaseValue/40 to BaseValue in 40 steps of 0.025 s (about one second),
    /// then jumps to 1.5 times the base. For 1000 the text reads 25, 50, … 1000, then 1500.
    /// </summary>
    private IEnumerator DoubleValueEffect()
    {
        Currency ToPrintDuplicate = new Currency();
        double BaseValue = GameLogic.Instance.MoneyGeneratedAFK.Value;
        double Intervals = BaseValue / 40;

        for (int i = 1; i <= 40; ++i)
        {
            ToPrintDuplicate.Value = Intervals * i;
            ToPrintDuplicate.Rebase();
            txtAFKMoney.text = ToPrintDuplicate.GetString(false);

            yield return new WaitForSeconds(.025f);
        }

        ToPrintDuplicate.Value = BaseValue * 1.5;
        ToPrintDuplicate.Rebase();
        txtAFKMoney.text = ToPrintDuplicate.GetString(false);
    }
}
