/*
 * Singleton hub for game-wide events. Each event is a public delegate field that other code
 * subscribes to with +=, as the loader does for On_PlayfabLoggedIn. Senders call the matching
 * Dispatch_ method. Each Dispatch_ method checks for null before invoking, so raising an event
 * with no subscribers does nothing. The first instance survives scene loads, and later copies
 * destroy themselves. The fields are plain delegates rather than events, so any code holding
 * Instance can also assign or invoke them directly, and an assignment with = would drop every
 * earlier subscriber.
 */
using UnityEngine;

public class GlobalEventsDispatcher : MonoBehaviour
{
    public static GlobalEventsDispatcher Instance;

    public delegate void OnMainSceneLoaded_Dispatcher();
    public OnMainSceneLoaded_Dispatcher OnMainSceneLoaded;

    public delegate void On_GameLogicInitialized_Dispatcher();
    public On_GameLogicInitialized_Dispatcher On_GameLogicInitialized;

    public delegate void On_PlayfabLoggedIn_Dispatcher(bool Ok);
    public On_PlayfabLoggedIn_Dispatcher On_PlayfabLoggedIn;

    public delegate void On_FBLogged_Dispatcher(bool Ok);
    public On_FBLogged_Dispatcher On_FBLogged;

    public delegate void On_TutorialManagerInit_Dispatcher();
    public On_TutorialManagerInit_Dispatcher On_TutorialManagerInit;

    public delegate void On_StoryPopUpClosed_Delegate();
    public On_StoryPopUpClosed_Delegate On_StoryPopUpClosed;

    /// <summary>
    /// Type defaults to "none" in the delegate signature, so a caller may invoke it without a type.
    /// </summary>
    public delegate void On_RewardedVideoFinished_Delegate(bool Success, string Type="none");
    public On_RewardedVideoFinished_Delegate On_RewardedAd_Fisnihed;

    public delegate void On_SeagullTapped_Dispatcher();
    public OnMainSceneLoaded_Dispatcher On_SeagullTapped;

    public delegate void OnPlayerLevelUp_Dispatcher(int Level);
    public OnPlayerLevelUp_Dispatcher OnPlayerLevelUp;

    public delegate void OnPlayer_New_SubLevel_Dispatcher(double SubLevel);
    public OnPlayer_New_SubLevel_Dispatcher OnPlayer_New_SubLevel;

    public delegate void	On_SkinSelected_Dispatcher(string SkinName);
    public On_SkinSelected_Dispatcher On_SkinSelected;

    public delegate void	On_JustPrestiged_Dispatcher();
    public On_JustPrestiged_Dispatcher On_JustPrestiged;

    //---- Clicker:
    public delegate void	On_ClickerDiscovered_Dispatcher(OneClickerGame clicker);
    public On_ClickerDiscovered_Dispatcher	On_ClickerDiscovered;

    public delegate void	On_ClickerBoostDone_Dispatcher(OneClickerGame clicker, EBOOST_TYPE BoostType);
    public On_ClickerBoostDone_Dispatcher	On_ClickerBoostDone;

    public delegate void	On_EventFor_SpecialSkill_Dispatcher(OneClickerGame clicker);
    public On_EventFor_SpecialSkill_Dispatcher	On_EventFor_SpecialSkil;

    public delegate void	On_PlayfabItemConsumed_Dispatcher(bool Succeeded, string ItemId);
    public On_PlayfabItemConsumed_Dispatcher On_PlayfabItemConsumed;

    //-----------
    public delegate void	On_OnShareIntent_Dispatcher();
    public On_OnShareIntent_Dispatcher On_OnShareIntent;


    public delegate void OnInventory_Loaded_Dispatcher(bool Succeeded);
    public OnInventory_Loaded_Dispatcher OnInventory_Loaded;

    public delegate void On_IAP_Finished_Dispatcher(bool Succeeded, string ItemId);
    public On_IAP_Finished_Dispatcher On_IAP_Finished;

    /// <summary>
    /// The first instance to wake is kept. Any later one destroys its whole GameObject, including
    /// other components on it, and returns before DontDestroyOnLoad.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
            Instance = this;
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;

        // The kept instance outlives scene changes, so subscriptions made in one scene still fire
        // after the next scene loads.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Every Dispatch_ method follows this pattern. Handlers run synchronously in subscription
    /// order on the calling thread, and an exception in one handler stops the handlers after it.
    /// </summary>
    public void Dispatch_MainSceneLoaded()
    {
        if (null != OnMainSceneLoaded)
            OnMainSceneLoaded();
    }

    public void Dispatch_OnGameLogicInitialized()
    {
        if (null != On_GameLogicInitialized)
            On_GameLogicInitialized();
    }

    public void Dispatch_On_PlayfabLoggedIn(bool Ok)
    {
        if (null != On_PlayfabLoggedIn)
            On_PlayfabLoggedIn(Ok);
    }

    public void Dispatch_On_FBLogged(bool Ok)
    {
        if (null != On_FBLogged)
            On_FBLogged(Ok);
    }

    public void Dispatch_On_TutorialManagerInit()
    {
        if (null != On_TutorialManagerInit)
            On_TutorialManagerInit();
    }

    public void Dispatch_StoryPopUp_Closed()
    {
        if (null != On_StoryPopUpClosed)
            On_StoryPopUpClosed();
    }

    /// <summary>
    /// Logs either way, so a rewarded ad that finishes with no listener shows up in the log.
    /// </summary>
    public void Dispatch_OnRewadedVideo_Finished(bool Success, string Type="none")
    {
        if (null != On_RewardedAd_Fisnihed)
        {
            Debug.Log("Ads Manager: Will Callbacks of Success");
            On_RewardedAd_Fisnihed(Success, Type);
        }
        else
            Debug.Log("Ads Manager: No Callbacks?");
    }

    public void Dispatch_SeagullTapped()
    {
        if (null != On_SeagullTapped)
            On_SeagullTapped();
    }

    public void Dispatch_LevelUp(int Level)
    {
        if (null != OnPlayerLevelUp)
            OnPlayerLevelUp(Level);
    }

    /// <summary>
    /// Sub-levels are passed as double, unlike the int used for whole levels.
    /// </summary>
    public void Dispatch_New_SubLevel(double SubLevel)
    {
        if (null != OnPlayer_New_SubLevel)
            OnPlayer_New_SubLevel(SubLevel);
    }

    public void Dispatch_SkinSelected(string SkinName)
    {
        if (null != On_SkinSelected)
            On_SkinSelected(SkinName);
    }


    public void Dispatch_JustPrestiged(string SkinName)
    {
        if (null != On_JustPrestiged)
            On_JustPrestiged();
    }

    public void Dispatch_ClickerDiscovered(OneClickerGame clicker)
    {
        if (null != On_ClickerDiscovered)
            On_ClickerDiscovered(clicker);
    }

    public void Dispatch_ClickerBoostDone(OneClickerGame clicker, EBOOST_TYPE BoostType)
    {
        if (null != On_ClickerBoostDone)
            On_ClickerBoostDone(clicker, BoostType);
    }

    public void Dispatch_EventFor_SpecialSkill(OneClickerGame clicker)
    {
        if (null != On_EventFor_SpecialSkil)
            On_EventFor_SpecialSkil(clicker);
    }

    public void Dispatch_PlayfabItemConsumed(bool Succeeded, string ItemId)
    {
        if (null != On_PlayfabItemConsumed)
            On_PlayfabItemConsumed(Succeeded, ItemId);
    }

    public void Dispatch_OnShareIntent()
    {
        if (null != On_OnShareIntent)
            On_OnShareIntent();
    }

    public void Dispatch_OnInventory_Loaded(bool Succeeded)
    {
        if (null != OnInventory_Loaded)
            OnInventory_Loaded(Succeeded);
    }

    public void Dispatch_IAP_Finished(bool Succeeded, string ItemId)
    {
        if (null != On_IAP_Finished)
            On_IAP_Finished(Succeeded, ItemId);
    }

}
