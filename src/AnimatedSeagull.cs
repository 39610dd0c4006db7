/*
 * Runs a recurring flying reward. Once money reaches 10000, FixedUpdate counts TimeForNextFly down
 * and StartFly sends the seagull out on patrol. A tap in OnClick takes the next reward type from a
 * queue and has SeagullBountyItem drop a bounty. Tapping that bounty calls back into
 * ClickedBounty, which either pays money or diamonds at once or opens OfferPopup with a
 * rewarded-ad offer. AcceptOffer plays the ad, and OnAdWatched applies the reward and shows
 * OfferPopupCollect. SelectedType, ValueToOffer and ValueToOfferTime carry the chosen reward
 * between these steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimatedSeagull : MonoBehaviour 
{

    /// <summary>
    /// Set in Awake, and SeagullBountyItem and both popups reach the seagull through it; if several
    /// exist, the last to wake wins.
    /// </summary>
    public static AnimatedSeagull Instance;

    public AudioClip sfxOnHit;

    public enum REWARDTYPE { MONEY, DIAMONDS, ADFORBOOST, ADFORDIAMONDS, ADFORTAPPOWER, HOLD_TAP_POWERUP };
    /// <summary>
    /// Reward of the current round, set in OnClick and read later by SeagullBountyItem.Launch,
    /// ClickedBounty, AcceptOffer and OnAdWatched.
    /// </summary>
    public REWARDTYPE SelectedType;
    /// <summary>
    /// OnClick pops this from the front and refills it once empty, so reward types come in batches
    /// of 36 to 45 entries rather than as independent rolls.
    /// </summary>
    public List<REWARDTYPE> TypesByRandom; 

    /// <summary>
    /// Loaded from the SeagullEnabled pref, which defaults to 1. When false, FixedUpdate hides a
    /// flying seagull and does nothing else.
    /// </summary>
    public bool IsPlayerEnabled = false;

    /// <summary>
    /// Seconds until the next flight, reduced by deltaTime times GameLogic.TimeMultiplier; a
    /// negative value makes FixedUpdate call StartFly.
    /// </summary>
    public double TimeForNextFly;
    /// <summary>
    /// Set to 30 by StartFly and counted down during flight; once it drops below zero, the seagull
    /// climbs away instead of patrolling.
    /// </summary>
    public double TimeSinceFlying;
    /// <summary>
    /// Window for tapping the dropped bounty. SeagullBountyItem.Launch sets it to 90, and it counts
    /// down only while WaitingForLoot is true.
    /// </summary>
    public double BountyTimeWaiting;
    /// <summary>
    /// Persisted under SeagullAdsWatched and increased only after a successful ad in OnAdWatched.
    /// </summary>
    public double TotalAdWatched;

    private tk2dSpriteAnimator MyAnim;
    public Seagull_OfferPopUp OfferPopup;
    public Seagull_OfferPopUpCollect OfferPopupCollect;

    /// <summary>
    /// Captured in Initialize. Its x is the left patrol bound and its y is the baseline for the
    /// climb-away exit.
    /// </summary>
    private Vector3 InitialPos;
    /// <summary>
    /// The sign gives the direction of travel; StartFly and the patrol bounds flip it, while the
    /// magnitude stays as set.
    /// </summary>
    public float xSpeed;
    public float ySpeed;
    private BoxCollider Coll;
    public TapEffect_DiamondsGot prefabOnClickBounty;

    public bool Flying;

    /// <summary>
    /// Amount of the current reward (money, diamonds or a multiplier), shared by the Win_ methods,
    /// the tap effect, the popups and the analytics events.
    /// </summary>
    private double ValueToOffer = 0;
    /// <summary>
    /// Duration in seconds for timed offers; it is shown in the popups and handed to ManagerRewards
    /// or TapManager on success.
    /// </summary>
    private double ValueToOfferTime;

    /// <summary>
    /// True while a dropped bounty waits to be tapped; FixedUpdate then runs only the
    /// BountyTimeWaiting countdown.
    /// </summary>
    private bool WaitingForLoot = false;

    /// <summary>
    /// Where the bounty was tapped; Win_RandomDiamonds starts its flying diamond from here.
    /// </summary>
    public Vector3 CollectedTapPosition;
    public double QtySeagullsTapped;

    void Awake()
    {
        Instance = this;
    }


    public void Initialize()
    {
        // Any stored value other than 1 disables the seagull.
        IsPlayerEnabled = PlayerPrefs.GetInt("SeagullEnabled", 1) == 1 ? true : false;

        TotalAdWatched = TotPlayerPref.GetDouble("SeagullAdsWatched", 0);
        QtySeagullsTapped = TotPlayerPref.GetDouble("QtySeagullsTapped", 0);

        // The first delay depends on max level: below 3 it is 20-29 seconds, at 3-4 it is 10-29,
        // otherwise 20-29, because the int overload of Random.Range excludes its upper bound.
        if (GameLogic.Instance.Player_MaxLevelReached < 3)
        { TimeForNextFly = UnityEngine.Random.Range(20, 30); }
        else if (GameLogic.Instance.Player_MaxLevelReached < 5)
        {  TimeForNextFly = UnityEngine.Random.Range(10, 30);  }
        else
        { TimeForNextFly = UnityEngine.Random.Range(20, 30); }
        WaitingForLoot = false;


        // Collider, animator and InitialPos are cached here, so Initialize must run before
        // FixedUpdate reaches the flying code or StartFly.
        Coll = GetComponent<BoxCollider>();
        MyAnim = GetComponent<tk2dSpriteAnimator>();

        InitialPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        // A fresh list discards whatever remained of the old queue.
        TypesByRandom = new List<REWARDTYPE>();

        CreateQueueOfRandomTypes();


    }

    /// <summary>
    /// Appends 24 MONEY, 5 DIAMONDS, 2 ADFORBOOST, 2 ADFORDIAMONDS, 2 HOLD_TAP_POWERUP and 1
    /// ADFORTAPPOWER, 36 in all. Below max level 15 it adds 2 ADFORTAPPOWER and 7 HOLD_TAP_POWERUP,
    /// for 45 in all. From level 15 to 19 it adds 3 HOLD_TAP_POWERUP, for 39 in all.
    /// </summary>
    private void CreateQueueOfRandomTypes()
    {
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.MONEY);
        TypesByRandom.Add(REWARDTYPE.DIAMONDS);
        TypesByRandom.Add(REWARDTYPE.DIAMONDS);
        TypesByRandom.Add(REWARDTYPE.DIAMONDS);
        TypesByRandom.Add(REWARDTYPE.DIAMONDS);
        TypesByRandom.Add(REWARDTYPE.DIAMONDS);
        TypesByRandom.Add(REWARDTYPE.ADFORBOOST);
        TypesByRandom.Add(REWARDTYPE.ADFORBOOST);
        TypesByRandom.Add(REWARDTYPE.ADFORDIAMONDS);
        TypesByRandom.Add(REWARDTYPE.ADFORDIAMONDS);
        TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
        TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
        TypesByRandom.Add(REWARDTYPE.ADFORTAPPOWER);
        if (GameLogic.Instance.Player_MaxLevelReached < 15)
        {
            TypesByRandom.Add(REWARDTYPE.ADFORTAPPOWER);
            TypesByRandom.Add(REWARDTYPE.ADFORTAPPOWER);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
        }
        else if (GameLogic.Instance.Player_MaxLevelReached < 20)
        {
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
            TypesByRandom.Add(REWARDTYPE.HOLD_TAP_POWERUP);
        }
        
        // The list is passed by ref to TotBox.Shuffle before use, and OnClick then reads it from
        // index 0.
        TotBox.Instance.Shuffle<REWARDTYPE>(ref TypesByRandom);

    }

    /// <summary>
    /// Each step handles one phase and returns, in this order: money gate, disabled, bounty wait,
    /// launch, ground countdown, then patrol.
    /// </summary>
    void FixedUpdate()
    {
        // Below 10000 money nothing runs, not even the countdowns.
        if (GameLogic.Instance.CurrentMoney < 10000)
        { return; }

        if (IsPlayerEnabled == false)
        {
            // Hides the seagull and disables tapping only if it was mid-flight; all timers stay
            // frozen while it is disabled.
            if (Flying == true)
            {
                Flying = false;
                Coll.enabled = false;
                GetComponent<MeshRenderer>().enabled = false;
            }
            return;
        }

        if (WaitingForLoot == true)
        {
            BountyTimeWaiting -= Time.deltaTime * GameLogic.Instance.TimeMultiplier;
            // When the window runs out, Skip moves the bounty aside and the next flight comes in
            // 25-49 seconds.
            if (BountyTimeWaiting < 0)
            {
                BountyTimeWaiting = 0;
                WaitingForLoot = false;
                TimeForNextFly = UnityEngine.Random.Range(25, 50);
                SeagullBountyItem.Instance.Skip();
            }
            return;
        }

        // This is checked before the Flying test. Resetting the timer to 0 keeps it from firing
        // again during the flight, since only negative values trigger.
        if (TimeForNextFly < 0)
        {
            TimeForNextFly = 0;
            StartFly();
            return;
        }

        if (Flying == false)
        {
            // The countdown runs only while the seagull is on the ground.
            TimeForNextFly -= Time.deltaTime * GameLogic.Instance.TimeMultiplier;
            return;
        }


        TimeSinceFlying -= Time.deltaTime * GameLogic.Instance.TimeMultiplier;

        // 1st Move "X" Always
        transform.position += new Vector3(xSpeed * Time.deltaTime, 0, 0);

        // After the 30-second patrol, each step raises the seagull by ySpeed. Once its local y is
        // more than 5 above InitialPos, StopFlyAndScheduleNext ends the round without a reward.
        if (TimeSinceFlying < 0)
        {
            transform.position += new Vector3(0, ySpeed, 0);

            if (transform.localPosition.y > (InitialPos.y + 5))
            {
                StopFlyAndScheduleNext();
                return;
            }
        }

        // Bobbing follows the sine of game time, so the vertical offset per step swings between
        // -ySpeed and +ySpeed.
        transform.position += new Vector3(0, ySpeed*Mathf.Sin(Time.time), 0);

        // The patrol runs between local x InitialPos.x and -20. Crossing either bound reverses
        // xSpeed and mirrors the sprite scale so the bird faces its new direction.
        if (xSpeed > 0)
        {
            if (transform.localPosition.x > -20)
            {
                xSpeed *= -1;
                MyAnim.Sprite.scale = new Vector3(MyAnim.Sprite.scale.x * -1, MyAnim.Sprite.scale.y, MyAnim.Sprite.scale.z);
            }

        }
        if (xSpeed < 0)
        {
            if (transform.localPosition.x < InitialPos.x)
            {
                xSpeed *= -1;
                MyAnim.Sprite.scale = new Vector3(MyAnim.Sprite.scale.x * -1, MyAnim.Sprite.scale.y, MyAnim.Sprite.scale.z);
            }

        }




    }

    /// <summary>
    /// Starts the next flight after 10 scaled seconds and drops any pending bounty wait; it neither
    /// hides nor moves the seagull.
    /// </summary>
    public void ForceComing()
    {
        Flying = false;
        WaitingForLoot = false;
        TimeForNextFly = 10;
    }

    /// <summary>
    /// Ends a flight and sets a new delay of 20-39 seconds.
    /// </summary>
    public void StopFlyAndScheduleNext()
    {
        Flying = false;
        WaitingForLoot = false;
        TimeForNextFly = UnityEngine.Random.Range(20, 40);
    }

    /// <summary>
    /// Forced skips the gate. Otherwise a player under 1300 money or below max level 3 gets a
    /// 10-second retry. When called from FixedUpdate, money is already at least 10000, so only the
    /// level check can defer the flight.
    /// </summary>
    public void StartFly(bool Forced = false)
    {
        if (!Forced)
        {
            if ((GameLogic.Instance.CurrentMoney < 1300) || (GameLogic.Instance.Player_MaxLevelReached < 3))
            {
                TimeForNextFly = 10;
                return;
            }
        }
        

        // The patrol lasts 30 scaled seconds before the climb-away phase.
        Flying = true;
        TimeSinceFlying = 30;

        // Random.Range(0, 2) yields 0 or 1. A 1 enters at local x -27.46 heading right, a 0 enters
        // at -20.5 heading left, and the sprite is mirrored to match.
        var rr = UnityEngine.Random.Range(0, 2);

        if (rr == 1)
        {
            transform.localPosition = new Vector3(-27.46f, InitialPos.y, transform.localPosition.z);
            xSpeed = Mathf.Abs(xSpeed);
            MyAnim.Sprite.scale = new Vector3(Mathf.Abs(MyAnim.Sprite.scale.x) * -1, MyAnim.Sprite.scale.y, MyAnim.Sprite.scale.z);
        }
        else
        {
            MyAnim.Sprite.scale = new Vector3(Mathf.Abs(MyAnim.Sprite.scale.x), MyAnim.Sprite.scale.y, MyAnim.Sprite.scale.z);
            transform.localPosition = new Vector3(-20.5f, InitialPos.y, transform.localPosition.z);
            xSpeed = Mathf.Abs(xSpeed) * -1;
        }

        // The seagull is visible and tappable from here until a tap or the disabled state hides
        // it.
        GetComponent<MeshRenderer>().enabled = true;
        Coll.enabled = true;
    }

    /// <summary>
    /// Handles a tap on the flying seagull: it records and persists the tap, hides the bird and
    /// pops the next reward type.
    /// </summary>
    public void OnClick()
    {
        GameObject fx = (GameObject)Instantiate(EffectsManager.Instance.prefab_FX_TapPowSeagull.gameObject, transform.position, new Quaternion());

        QtySeagullsTapped++;
        TotPlayerPref.SetDouble("QtySeagullsTapped", QtySeagullsTapped);
        GlobalEventsDispatcher.Instance.Dispatch_SeagullTapped();

        SoundManager.Instance.PlaySound(sfxOnHit, 15.0f);


        Flying = false;
        Coll.enabled = false;
        GetComponent<MeshRenderer>().enabled = false;

        // The queue is refilled as soon as it empties, so index 0 exists on the next tap.
        SelectedType = TypesByRandom[0];
        TypesByRandom.RemoveAt(0);

        if (TypesByRandom.Count <= 0)
        { CreateQueueOfRandomTypes(); }

        // Each branch that does not recurse drops the bounty and starts the 90-second wait. An ad
        // type whose reward is already active is skipped by calling OnClick again. That draws the
        // next type, but also repeats the effect spawn, the tap count, the event and the sound
        // above.
        switch (SelectedType)
        {
            case REWARDTYPE.MONEY:
                SeagullBountyItem.Instance.Launch();
                WaitingForLoot = true;
                break;
            case REWARDTYPE.DIAMONDS:
                SeagullBountyItem.Instance.Launch();
                WaitingForLoot = true;
                break;
            case REWARDTYPE.ADFORBOOST:
                if (GameLogic.Instance.ManagerRewards.AdSeagull_BoostProfitTime > 0)
                { OnClick(); return; }
                SeagullBountyItem.Instance.Launch();
                WaitingForLoot = true;
                break;
            case REWARDTYPE.ADFORDIAMONDS:
                SeagullBountyItem.Instance.Launch();
                WaitingForLoot = true;
                break;
            case REWARDTYPE.ADFORTAPPOWER:
                if (GameLogic.Instance.ManagerRewards.AdSeagull_TapPowerTime > 0)
                { OnClick(); return; }
                SeagullBountyItem.Instance.Launch();
                WaitingForLoot = true;
                break;
            case REWARDTYPE.HOLD_TAP_POWERUP:
                if (TapManager.Instance.PowerUp_Holding_Enabled == true)
                { OnClick(); return; }
                SeagullBountyItem.Instance.Launch();
                WaitingForLoot = true;
                break;



        }


    }

    /// <summary>
    /// Money is TapPower_Calculated times 15-24 times a factor between PlayerLvl and PlayerLvl+3.
    /// If that is below earnings per second, it becomes 10-26 times earnings per second. Example:
    /// power 100, roll 20 and factor 6 give 12000; with 20000 per second, that is raised to, say,
    /// 20000 x 15 = 300000.
    /// </summary>
    private void Win_RandomMoney()
    {
        var Value = TapManager.Instance.TapPower_Calculated * UnityEngine.Random.Range(15, 25);
        Value *= UnityEngine.Random.Range(GameLogic.Instance.PlayerLvl, GameLogic.Instance.PlayerLvl + 3);

        if (Value < GameLogic.Instance.TotalEarningsPerSecond)
        { Value = GameLogic.Instance.TotalEarningsPerSecond * UnityEngine.Random.Range(10f, 26f); }

        GameLogic.Instance.AddMoney(Value);

        Currency c = new Currency();
        c.Value = Value;
        // ValueToOffer takes the value after Rebase, and ClickedBounty passes it to the floating
        // tap effect.
        c.Rebase();
        ValueToOffer = c.Value;


        Debug.Log("Seagull gave you Money: " + c.GetString(false));

        // Next flight in 20-29 seconds.
        TimeForNextFly = UnityEngine.Random.Range(20, 30);

    }

    /// <summary>
    /// Grants exactly one diamond through PlayFabDataManager and flies an icon from the tapped spot
    /// to the top bar. The next flight comes in 25-39 seconds.
    /// </summary>
    private void Win_RandomDiamonds()
    {
        int DiamondsGot = 1;
       
        ValueToOffer = DiamondsGot;
        PlayFabDataManager.Instance.AddDiamonds(ValueToOffer);


        fxCurvedFlyingDiamond fx = (fxCurvedFlyingDiamond)Instantiate(EffectsManager.Instance.prefab_FXCurvedFlyingDiamond);
        fx.GoToDiamondsIcoOnTopBar(CollectedTapPosition);

        Debug.Log("Seagull gave you Diamonds: " + DiamondsGot.ToString());
        
        TimeForNextFly = UnityEngine.Random.Range(25, 40);

        PlayFabManager.Instance.LogEvent("SEAGULL_SMALLGIFT_GOT", null, false);

    }

    /// <summary>
    /// Offers a profit multiplier of 2 or 3 for 300-519 seconds; nothing is granted until
    /// OnAdWatched succeeds. The F2 format shows 2 as 2.00.
    /// </summary>
    private void Win_AdForBoost()
    {
        ValueToOffer = (double)UnityEngine.Random.Range(2, 4);
        ValueToOfferTime = (double)UnityEngine.Random.Range(300, 520);

        OfferPopup.Show(true);

        OfferPopup.icoReward.gameObject.SetActive(true);
        OfferPopup.icoReward.SetSprite("AllProfits_01");
        OfferPopup.txtReward.text = "Clickers Collects x" + ValueToOffer.ToString("F2");
        OfferPopup.cont_Duration_info.SetActive(true);
        OfferPopup.txtDuration.text = ValueToOfferTime.ToString("F2") + " secs";
    }

    /// <summary>
    /// Multiplier is 3 + maxLevel x 0.5 x a roll in 0.25..2, and anything above 5 is replaced by 5
    /// or 6. Example: max level 4 with roll 1 gives exactly 5 and stays; level 10 with roll 0.5
    /// gives 5.5, which becomes 5 or 6. Duration is 300-559 seconds.
    /// </summary>
    private void Wind_AdForTapPower()
    {
        ValueToOffer = 3d + ((double)GameLogic.Instance.Player_MaxLevelReached * 0.5d * UnityEngine.Random.Range(0.25f, 2f));
        if (ValueToOffer > 5d) { ValueToOffer = UnityEngine.Random.Range(5, 7); }
        ValueToOfferTime = (double)UnityEngine.Random.Range(300, 560);

        OfferPopup.Show(true);

        OfferPopup.icoReward.gameObject.SetActive(true);
        OfferPopup.icoReward.SetSprite("TapPower_Icon");
        OfferPopup.txtReward.text = "TapPower x" + ValueToOffer.ToString("F2");
        OfferPopup.cont_Duration_info.SetActive(true);
        OfferPopup.txtDuration.text = ValueToOfferTime.ToString("F2") + " secs";
    }

    /// <summary>
    /// Only a duration of 300-559 seconds is rolled here; the taps per second appear only as fixed
    /// text.
    /// </summary>
    private void Wind_HoldTap_PowerUp()
    {
        
        ValueToOfferTime = (double)UnityEngine.Random.Range(300, 560);

        OfferPopup.Show(true);

        OfferPopup.icoReward.gameObject.SetActive(true);
        OfferPopup.icoReward.SetSprite("TapHoldPower_Ico");
        OfferPopup.txtReward.text = "Hold Tap for 20 Auto Taps/Second";
        OfferPopup.cont_Duration_info.SetActive(true);
        OfferPopup.txtDuration.text = ValueToOfferTime.ToString("F2") + " secs";
    }

    /// <summary>
    /// Fixed at 5 diamonds. The rolled 120-239 seconds is not displayed because the duration row is
    /// hidden, but DeclineOffer logs it.
    /// </summary>
    private void Win_AdForDiamonds()
    {
        ValueToOffer = (double)5d;
        ValueToOfferTime = (double)UnityEngine.Random.Range(120, 240);

        OfferPopup.Show(true);

        OfferPopup.icoReward.gameObject.SetActive(true);
        OfferPopup.icoReward.SetSprite("Btn_BuyDiamons_01");
        OfferPopup.txtReward.text = ValueToOffer.ToString() + " Diamonds";
        OfferPopup.cont_Duration_info.SetActive(false);
    }


    /// <summary>
    /// Ignored while a video is already showing. The handler is subscribed before the ad is
    /// requested so that the finish event reaches OnAdWatched, which then unsubscribes itself.
    /// </summary>
    public void AcceptOffer()
    {
        if (AdsManager.ShowingVideo == true)
        { return; }


        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Qty", ValueToOffer);
        data.Add("Type", SelectedType.ToString());
        PlayFabManager.Instance.LogEvent("SEAGULL_ACCEPTED", data, false);

        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed += OnAdWatched;
        AdsManager.Instance.ShowAdRewarded("SEAGULL_ACCEPTED" + SelectedType.ToString());

    }

    /// <summary>
    /// Unsubscribes first, so one subscription handles one ad result. On failure it returns before
    /// hiding OfferPopup, so the offer stays open to accept again or decline.
    /// </summary>
    public void OnAdWatched(bool Succeed, string type)
    {
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed -= OnAdWatched;


        if (Succeed == false)
        { return; }

        TotalAdWatched++;
        TotPlayerPref.SetDouble("SeagullAdsWatched", TotalAdWatched);
        AchievementsManager.Instance.RegisterValue(EAchievementType.SEAGULLS_WATCHED, 1,  true);

        OfferPopup.Hide();
        OfferPopupCollect.Show(false);

        // Applies the reward for SelectedType. The timed boosts are written to ManagerRewards, and
        // their positive times also make OnClick skip those offers.
        switch (SelectedType )
        {
            case REWARDTYPE.ADFORBOOST:

                OfferPopupCollect.icoReward.gameObject.SetActive(true);
                OfferPopupCollect.icoReward.SetSprite("AllProfits_01");
                OfferPopupCollect.txtReward.text = "Clickers Collects x" + ValueToOffer.ToString("F2");
                OfferPopupCollect.cont_Duration_info.SetActive(true);
                OfferPopupCollect.txtDuration.text = ValueToOfferTime.ToString() + " secs";

                GameLogic.Instance.ManagerRewards.AdSeagull_BoostProfitMultiplier = ValueToOffer;
                GameLogic.Instance.ManagerRewards.AdSeagull_BoostProfitTime = ValueToOfferTime;
                break;

            case REWARDTYPE.ADFORDIAMONDS:

                OfferPopupCollect.icoReward.gameObject.SetActive(true);
                OfferPopupCollect.icoReward.SetSprite("Btn_BuyDiamons_01");
                OfferPopupCollect.txtReward.text = ValueToOffer.ToString() + " Diamonds";
                OfferPopupCollect.cont_Duration_info.SetActive(false);

                // The fixed 5 from Win_AdForDiamonds is cast to long here.
                GameLogic.Instance.AddDiamonds((long)ValueToOffer, false);
                break;

            case REWARDTYPE.ADFORTAPPOWER:

                OfferPopupCollect.icoReward.gameObject.SetActive(true);
                OfferPopupCollect.icoReward.SetSprite("TapPower_Icon");
                OfferPopupCollect.txtReward.text = "TapPower x" + ValueToOffer.ToString("F2");
                OfferPopupCollect.cont_Duration_info.SetActive(true);
                OfferPopupCollect.txtDuration.text = ValueToOfferTime.ToString("F2") + " secs";

                GameLogic.Instance.ManagerRewards.AdSeagull_TapPowerMultiplier = ValueToOffer;
                GameLogic.Instance.ManagerRewards.AdSeagull_TapPowerTime = ValueToOfferTime;
                break;

            case REWARDTYPE.HOLD_TAP_POWERUP:
                OfferPopupCollect.icoReward.gameObject.SetActive(true);
                OfferPopupCollect.icoReward.SetSprite("TapHoldPower_Ico");
                OfferPopupCollect.txtReward.text = "Hold Tap Power - 20 Taps/Second";
                OfferPopupCollect.cont_Duration_info.SetActive(true);
                OfferPopupCollect.txtDuration.text = ValueToOfferTime.ToString("F2") + " secs";

                TapManager.Instance.Apply_HoldPowerup(ValueToOfferTime);

                break;
        }



        // Next flight in 30-59 seconds after a successful ad.
        TimeForNextFly = UnityEngine.Random.Range(30, 60);

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Qty", ValueToOffer);
        data.Add("Time", ValueToOfferTime);
        data.Add("Type", SelectedType.ToString());
    }

    /// <summary>
    /// Logs the decline and schedules the next flight in 30-49 seconds.
    /// Seagull_OfferPopUp.OnClick_Decline hides the popup itself.
    /// </summary>
    public void DeclineOffer()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Qty", ValueToOffer);
        data.Add("Time", ValueToOfferTime);
        data.Add("Type", SelectedType.ToString());
        PlayFabManager.Instance.LogEvent("SEAGULL_DECLINED", data, false);

        TimeForNextFly = UnityEngine.Random.Range(30, 50);
    }


    /// <summary>
    /// Called by SeagullBountyItem.OnClick with the bounty's position. TimeForNextFly is parked at
    /// 99999 so no flight starts until a branch sets a real delay. Money and diamonds do that at
    /// once; the offers do it only in OnAdWatched on success or in DeclineOffer.
    /// </summary>
    public void ClickedBounty(Vector3 PositionToEffect)
    {
        WaitingForLoot = false;
        TimeForNextFly = 99999;
        // Stored before the switch because Win_RandomDiamonds reads it for its flying effect.
        CollectedTapPosition = new Vector3(PositionToEffect.x, PositionToEffect.y, PositionToEffect.z);

        switch (SelectedType)
        {
            case REWARDTYPE.MONEY:
                WaitingForLoot = false;

                Win_RandomMoney();

                // Money and diamonds show a floating amount where the bounty was tapped, while the
                // offer types open OfferPopup instead.
                TapEffect_DiamondsGot fxMoney;
                fxMoney = Instantiate(prefabOnClickBounty);
                fxMoney.Value = ValueToOffer;
                fxMoney.MyType = TapEffect_DiamondsGot.Type.MONEY;
                fxMoney.transform.position = new Vector3(PositionToEffect.x, PositionToEffect.y, PositionToEffect.z);

                fxMoney.Go();

                break;

            case REWARDTYPE.DIAMONDS:
                WaitingForLoot = false;

                Win_RandomDiamonds();

                TapEffect_DiamondsGot fxdiamond;
                fxdiamond = Instantiate(prefabOnClickBounty);
                fxdiamond.Value = ValueToOffer;
                fxdiamond.MyType = TapEffect_DiamondsGot.Type.DIAMONDS;
                fxdiamond.transform.position = new Vector3(PositionToEffect.x, PositionToEffect.y, PositionToEffect.z);

                fxdiamond.Go();
                break;

            case REWARDTYPE.ADFORBOOST:

                Win_AdForBoost();

                break;
            case REWARDTYPE.ADFORDIAMONDS:

                Win_AdForDiamonds();

                break;

            case REWARDTYPE.ADFORTAPPOWER:
                Wind_AdForTapPower();
                break;

            case REWARDTYPE.HOLD_TAP_POWERUP:
                Wind_HoldTap_PowerUp();
                break;
        }
    }
}
