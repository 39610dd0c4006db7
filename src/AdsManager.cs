/*
 * Keeps one ad controller alive across scenes and sends every ad request through it. Banners and
 * interstitials go to AdMob. A rewarded request falls through a chain: Heyzap incentivized, then
 * Heyzap interstitial, then AdBuddiz rewarded video, then OnErrorAllVideos, which shows an AdMob
 * interstitial as a substitute or reports failure. ShowingVideo ties the chain together:
 * ShowAdRewarded sets it, and OnFinalSuccess or OnErrorAllVideos clears it, so a late duplicate
 * callback is ignored (outside ISTTEST). Initialize must run before rewarded requests, because it
 * starts the SDKs, attaches their listeners and loads the persisted counters.
 */
using UnityEngine;
using System.Collections.Generic;
using Heyzap;


public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// When true, OnErrorAllVideos reports success through ForcedByTest instead of failing, and it
    /// does so before checking whether a video is pending.
    /// </summary>
    public static bool ISTTEST = false;



    /// <summary>
    /// True while a rewarded request is unresolved, and ShowAdRewarded refuses new requests while
    /// it is set.
    /// </summary>
    public static bool ShowingVideo;
    public static bool IsDoingMediation_Supersonic;
    public static bool Initialized;
    public static AdsManager Instance;
    private string[] UnitsIds = { "YOUR_APPODEAL_APP_KEY" };
    public string AdColony_appId = "YOUR_ADCOLONY_APP_ID";
    private string AddBuddizID = "YOUR_ADBUDDIZ_PUBLISHER_KEY";

    //-------------ADMOB
    private admob.Admob AdMobInstance;
    //-------------

    private string CallOrderDetail = string.Empty;
    /// <summary>
    /// Placement tag from the latest ShowAdRewarded call, attached to the failure event and passed
    /// with every rewarded-finished dispatch.
    /// </summary>
    public string TYPE_OF_AD_FOR_LOG;
    /// <summary>
    /// Number of TryInterstitial calls left before an interstitial is attempted: 50 after Awake,
    /// 15–24 after Initialize, 50–74 after each shown interstitial (Random.Range excludes its int
    /// maximum).
    /// </summary>
    private int NextInterstitial_In;

    /// <summary>
    /// Counts OnErrorAllVideos calls since the last reset and prefixes the failure event name, e.g.
    /// one failure logs "1ADS_FAILED".
    /// </summary>
    private int Steps;

    /// <summary>
    /// These three counters are persisted under keys matching their names and reloaded in
    /// Initialize.
    /// </summary>
    public int AdsOK;
    public int AdsFailed;
    public int QtyInterstitials;



    //---Events
    void Awake()
    {
        // Instance is overwritten by whichever copy awakes last.
        DontDestroyOnLoad(gameObject);
        Instance = this;
        Initialized = false;
        IsDoingMediation_Supersonic = false;
        Steps = 0;
        NextInterstitial_In = 50;
    }


    /// <summary>
    /// Call this once, because the AdBuddiz += subscriptions stack and a second call would run each
    /// handler twice per event.
    /// </summary>
    public void Initialize()
    {
        AdsOK = TotPlayerPref.GetInt("AdsOK", 0);
        AdsFailed = TotPlayerPref.GetInt("AdsFailed", 0);
        QtyInterstitials = TotPlayerPref.GetInt("QtyInterstitials", 0);



        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZIncentivizedAd.Fetch();
        HZInterstitialAd.Fetch();

        ShowingVideo = false;
        Steps = 0;

        AdBuddizBinding.SetAndroidPublisherKey(AddBuddizID);
        AdBuddizBinding.CacheAds();

        AdBuddizRewardedVideoManager.didFail += AdBuddiz_DidFail;
        AdBuddizRewardedVideoManager.didNotComplete += AdBuddiz_DidNotComplete;
        AdBuddizRewardedVideoManager.didComplete += AdBuddiz_DidFinish;

        Debug.Log("--Ads Manager: Init Adbbudiz");

        // Random.Range(15, 25) yields 15 to 24, so the first interstitial comes after that many
        // TryInterstitial calls.
        NextInterstitial_In = Random.Range(15, 25);
        Try_Admob_Init();
        Initialized = true;

        HZIncentivizedAd.SetDisplayListener(On_HZ_RewardedVideoListener);
        HZInterstitialAd.SetDisplayListener(On_HZ_InterstitialVideoListener);
        Debug.Log("--Ads Manager: Initialized");
    }

    /// <summary>
    /// Creates the AdMob wrapper lazily. If Instance() throws, the exception is swallowed and the
    /// field stays null, so the next banner call retries.
    /// </summary>
    private void Try_Admob_Init()
    {
        if (AdMobInstance == null)
        {
            try
            {
                AdMobInstance = admob.Admob.Instance();
                AdMobInstance.initAdmob("YOUR_ADMOB_BANNER_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
                Debug.Log("admob inited -------------");
            }
            catch
            {
                Debug.Log("admob init failed -------------");
            }
        }
    }

    private string bannerBottom_DarkGrey_Unit_ID = "YOUR_ADMOB_DARKGREY_BANNER_UNIT_ID";
    private GoogleMobileAdBanner bannerBottom;
    /// <summary>
    /// The init attempt comes before the purchase and server checks, so AdMob is prepared even when
    /// no banner is shown. The banner is tagged "defaultBanner", the tag HideBanner removes.
    /// </summary>
    public void ShowBanner(bool Refresh = false)
    {
        if (AdMobInstance == null)
        {
            Try_Admob_Init();
        }

        if (InventoryManager.Instance.GoldenNats_IsAcquired)
        {
            return;
        }

        if (!PlayFabDataManager.AdMob_Server_Enabled)
        {
            return;
        }

        Debug.Log("Show Banner");
        admob.Admob.Instance().showBannerRelative(
            admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
    }
    /// <summary>
    /// Same gating as ShowBanner, but with the Leaderboard size and the dark grey unit ID as the
    /// fourth argument.
    /// </summary>
    public void ShowBanner_DarkGrey()
    {
        if (AdMobInstance == null)
        {
            Try_Admob_Init();
        }
        if (InventoryManager.Instance.GoldenNats_IsAcquired)
        {
            return;
        }
        if (!PlayFabDataManager.AdMob_Server_Enabled)
        {
            return;
        }

        Debug.Log("Show Banner DarkGrey");
        admob.Admob.Instance().showBannerRelative(
            admob.AdSize.Leaderboard, admob.AdPosition.BOTTOM_CENTER, 0, bannerBottom_DarkGrey_Unit_ID);
    }

    public void HideBanner()
    {
        if (AdMobInstance == null)
        {
            Try_Admob_Init();
        }
        Debug.Log("Hide Banner");
        admob.Admob.Instance().removeBanner("defaultBanner");
    }

    private void OnInterstisialsClosed()
    {
        PlayFabManager.Instance.LogEvent("Ad_Insterstitial");
        QtyInterstitials++;
        TotPlayerPref.SetInt("QtyInterstitials", QtyInterstitials);
    }

    /// <summary>
    /// Unlike TryInterstitial, this has no countdown and no server-flag check. It always requests
    /// the next load, so a call made when nothing is ready just preloads.
    /// </summary>
    public void Show_StaticInsterstitial()
    {
        if (InventoryManager.Instance.GoldenNats_IsAcquired)
        {
            return;
        }
        if (AdMobInstance == null)
        {
            return;
        }

        if (AdMobInstance.isInterstitialReady())
        {
            PlayFabManager.Instance.LogEvent("STATIC_AD");
            AdMobInstance.showInterstitial();
        }
        AdMobInstance.loadInterstitial();
    }

    /// <summary>
    /// Once the countdown reaches zero it stays at or below zero, so each later call tries again
    /// until an ad is ready; only a shown ad resets it. Example: at 1, a call drops it to 0 and, if
    /// nothing is ready, only loads; the next call drops it to -1 and tries again.
    /// </summary>
    public void TryInterstitial()
    {
        if (InventoryManager.Instance.GoldenNats_IsAcquired)
        {
            return;
        }
        if (AdMobInstance == null)
        {
            return;
        }


        NextInterstitial_In--;
        if (NextInterstitial_In > 0)
        {
            return;
        }

        if (!PlayFabDataManager.AdMob_Server_Enabled)
        {
            return;
        }


        PlayFabManager.Instance.LogEvent("Try_Insterstitial");

        if (AdMobInstance.isInterstitialReady())
        {
            NextInterstitial_In = Random.Range(50, 75);
            Debug.Log("-- Ads Manager: Show Interstitial");
            AdMobInstance.showInterstitial();
        }
        AdMobInstance.loadInterstitial();
    }

    /// <summary>
    /// Steps is incremented before any guard, so it also counts calls that arrive with no pending
    /// video.
    /// </summary>
    void OnErrorAllVideos()
    {
        Steps++;

        if (ISTTEST)
        {
            ShowingVideo = false;
            ForcedByTest();
            return;
        }

        if (!ShowingVideo)
        {
            return;
        }

        // ShowingVideo is cleared before either outcome, so only the first failure callback for a
        // request gets past the guard above.
        ShowingVideo = false;
        // A ready AdMob interstitial stands in for the missing video and is reported as a success
        // through ForcedByTest.
        if (AdMobInstance.isInterstitialReady())
        {
            Debug.Log("-- Ads Manager: Show Interstitial");
            AdMobInstance.showInterstitial();
            ForcedByTest();
            return;
        }

        Debug.Log("--Ads Manager: Error All Videos");
        Debug.Log(CallOrderDetail);

        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("type_of_ad", TYPE_OF_AD_FOR_LOG);

        PlayFabManager.Instance.LogEvent(Steps.ToString() + "ADS_FAILED", eventData);

        AdsFailed++;
        TotPlayerPref.SetInt("AdsFailed", AdsFailed);

        Steps = 0;


        AndroidMessage.Create("Oops..", "Seems like we are short of Ads... Please try again later", "Boo!");
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
        GlobalEventsDispatcher.Instance.Dispatch_OnRewadedVideo_Finished(false, TYPE_OF_AD_FOR_LOG);
    }

    /// <summary>
    /// The ShowingVideo guard makes this credit a request only once, for example when the Heyzap
    /// interstitial reports both "show" and "hide".
    /// </summary>
    public void OnFinalSuccess()
    {
        Debug.Log("--Ads Manager: Final Success Callback");
        if (!ShowingVideo)
        {
            return;
        }

        Debug.Log("--Ads Manager: Ads Worked");
        ShowingVideo = false;
        IsDoingMediation_Supersonic = false;



        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);

        // Rewards granted by the Golden Nats skip are not counted in AdsOK.
        if (!(InventoryManager.Instance.GoldenNats_IsAcquired &&
            InventoryManager.Instance.GoldenNats_Activated))
        {
            AdsOK++;
            TotPlayerPref.SetInt("AdsOK", AdsOK);
        }
        GlobalEventsDispatcher.Instance.Dispatch_OnRewadedVideo_Finished(true, TYPE_OF_AD_FOR_LOG);

        // Checked on every success, so once AdsOK reaches 200 the unlock call repeats on each
        // later success.
        if (AdsOK >= 200)
        {
            SkinsManager.Instance.UnlockSecretSkin(SkinsManager.ESecretSkinName.Panda);
        }


        Dictionary<string, object> eventData = new Dictionary<string, object>();
        PlayFabManager.Instance.LogEvent("ADS_WORKED", eventData);
    }

    /// <summary>
    /// Reports success without checking ShowingVideo and without counting AdsOK.
    /// </summary>
    private void ForcedByTest()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("Placement", "none");

        PlayFabManager.Instance.LogEvent("ADS_FORCED_INTERSTITIAL", eventData);
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
        GlobalEventsDispatcher.Instance.Dispatch_OnRewadedVideo_Finished(true, TYPE_OF_AD_FOR_LOG);
    }

    public void ShowAdRewarded(string TypeOfAd)
    {
        Debug.Log(AdsOK);
        if (ShowingVideo)
        {
            return;
        }
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
        // Set before the Golden Nats skip too, whose success is dispatched with it.
        TYPE_OF_AD_FOR_LOG = TypeOfAd;

        // With Golden Nats active, no ad is shown. ShowingVideo is set only so that OnFinalSuccess
        // passes its guard and dispatches the reward.
        if (InventoryManager.Instance.GoldenNats_IsAcquired &&
            InventoryManager.Instance.GoldenNats_Activated)
        {
            PlayFabManager.Instance.LogEvent("GOLDEN_NATS_ACTIVATED");

            // The popup is shown unless the "SupStatueActive" preference has been saved as false;
            // the default is true.
            if (TotPlayerPref.GetBoolean("SupStatueActive", true))
            {
                UI_Manager.Instance.UI_Popup_GoldenNats_Activated.SetActive(true);
            }


            ShowingVideo = true;
            OnFinalSuccess();
            return;
        }

        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
        // Failure counting and call detail start fresh for each real ad request.
        Steps = 0;
        CallOrderDetail = string.Empty;

        Debug.Log("--Ads Manager: Will Show Rewarded for   " + TYPE_OF_AD_FOR_LOG);

        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);

        ShowingVideo = true;
        GameLogic.Instance.QuickSaveGame(false);
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        else
        {
            Try_HeyZap_VideoInterstitial();
        }
    }

    /// <summary>
    /// A complete result rewards the player. An incomplete one falls through to the Heyzap
    /// interstitial, which can still end in success. Other states are ignored.
    /// </summary>
    private void On_HZ_RewardedVideoListener(string adState, string adTag)
    {
        if (adState.Equals("incentivized_result_complete"))
        {
            OnFinalSuccess();
        }

        if (adState.Equals("incentivized_result_incomplete"))
        {
            Try_HeyZap_VideoInterstitial();
        }
    }

    void Try_HeyZap_VideoInterstitial()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else
        {
            Show_AdBuddizRewarded();
        }
    }

    /// <summary>
    /// Both "show" and "hide" call OnFinalSuccess, and the first call clears ShowingVideo, which
    /// makes the second one do nothing. "failed" continues the chain with AdBuddiz.
    /// </summary>
    private void On_HZ_InterstitialVideoListener(string adState, string adTag)
    {
        if (adState.Equals("show"))
        {
            OnFinalSuccess();
        }

        if (adState.Equals("hide"))
        {
            OnFinalSuccess();
        }

        if (adState.Equals("failed"))
        {
            Show_AdBuddizRewarded();
        }
    }

    /// <summary>
    /// The fetch handler is subscribed before the fetch so the callback cannot be missed, and it
    /// removes itself when it runs.
    /// </summary>
    public void Show_AdBuddizRewarded()
    {
        AdBuddizRewardedVideoManager.didFetch += AdBuddiz_OnFetched;
        AdBuddizBinding.RewardedVideo.Fetch();
    }

    void AdBuddiz_OnFetched()
    {
        AdBuddizRewardedVideoManager.didFetch -= AdBuddiz_OnFetched;

        // If no video is ready after the fetch, the chain ends in OnErrorAllVideos.
        if (AdBuddizBinding.RewardedVideo.IsReadyToShow())
        {
            AdBuddizBinding.ShowAd();
            AdBuddizBinding.RewardedVideo.Show();
        }
        else
        {
            OnErrorAllVideos();
        }
    }
    void AdBuddiz_DidFail(string Error)
    {
        // Also unsubscribes the fetch handler, because a failed fetch may never call
        // AdBuddiz_OnFetched to remove it.
        AdBuddizRewardedVideoManager.didFetch -= AdBuddiz_OnFetched;
        OnErrorAllVideos();
    }

    void AdBuddiz_DidNotComplete()
    {
        OnErrorAllVideos();
    }

    void AdBuddiz_DidFinish()
    {
        PlayFabManager.Instance.LogEvent("ADS_ADBUDDIZ");
        OnFinalSuccess();
    }
}
