/*
 * Runs the start-up loader. Start sets up saves, ads and notifications, then starts an additive
 * load of the main scene and holds it just before activation. When the load stalls at 0.9,
 * CallOnceLoaded either resumes a prestige restart directly or logs into PlayFab. After login,
 * title data and user data feed a three-stage version check: the update-required screen, a
 * server-side reset with a local data wipe and reload, or OnReadyToStart. SwitchToMainScene then
 * activates the scene and waits for GameLogic and the disclaimer before hiding the preloader.
 * Progress is a step counter with a short code, drawn by Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

using PlayFab.ClientModels;
using PlayFab;


using TextMeshPro = TMPro.TextMeshPro;

public class LoaderSceneManager : MonoBehaviour 
{
    public static LoaderSceneManager Instance;

    /// <summary>
    /// A short code for the last step reached, shown next to the step count.
    /// </summary>
    public static string StepCode;

    public static int LoadingSteps_Current;
    /// <summary>
    /// Progress is LoadingSteps_Current / 38. After the two steps in Start, for example, the bar
    /// reads 2/38 ≈ 0.053.
    /// </summary>
    public static int LoadingSteps_Total=38;

    /// <summary>
    /// This is static, so it keeps its value across scene loads and later loader passes.
    /// </summary>
    public static bool DisclaimerClosed;

    public tk2dUIProgressBar tkui_progress_Loading;

    public GameObject Container_PreloaderCam;

    /// <summary>
    /// Held so that later steps can release the main scene by setting allowSceneActivation.
    /// </summary>
    private AsyncOperation ao;

    public GameObject Canvas_Preloader;

    public GameObject Container_FirstTimeMessage;

    /// <summary>
    /// Set by DoPrestige before the loader is re-entered. It is read and cleared in CallOnceLoaded.
    /// </summary>
    public static bool ComingFromPrestige;

    public int EnforcedVersion_Local;
    public int EnforcedVersion_Server;

    public TextMeshPro txt_Steps;
    /// <summary>
    /// This guard makes CallOnceLoaded run only once per loader instance, even though the load loop
    /// keeps seeing 0.9 every frame.
    /// </summary>
    bool LoadedCalled;
    
    void Awake()
    {
        // The newest loader overwrites Instance, with no duplicate check.
        Instance = this;
    }

    void Start () 
	{
        // With logging disabled, the Debug.Log calls below produce no output.
        Debug.logger.logEnabled = false;

        LoadingSteps_Current = 0;
        StepCode = "0a";

        // The loader must be entered through the IntermediateSwitch scene, which sets YA_EMPEZO
        // and loads this scene again. A direct launch therefore bounces once through that scene.
        if ( false == ArregloMalo.YA_EMPEZO  )
        {
            SceneManager.LoadScene("IntermediateSwitch");
            return;
        }

        // The loader outlives the main-scene switch because SwitchToMainScene and Update keep
        // running on it afterwards.
        DontDestroyOnLoad(gameObject);


        Debug.Log("**************************************************");
        Debug.Log("****         PRELOADER            ****************");
        Debug.Log("**************************************************");

        TotSaver.Init();

        StepCode = "1a";
        LoadingSteps_Current++;

        //------- First Time Game: We'll show a mesage while game is loading --------
        if ( !TotPlayerPref.HasKey("GameInitialized") )
            Container_FirstTimeMessage.SetActive(true);
        else
            Container_FirstTimeMessage.SetActive(false);


        // The preloader camera also acts as the flag that Update checks. Update works only while
        // it is non-null.
        Container_PreloaderCam.SetActive(true);

     StepCode = "3a";

        Debug.Log("-- Preloader: Calling Ads Initialize  ----------------");
        AdsManager.Instance.Initialize();
       
        StepCode = "2a";

        StepCode = "4a";
        Debug.Log("-- Preloader: Notifications Manager Initialize  ----------------");
        NotificationManager.Instance.Initialize();

        LoadingSteps_Current++;

        StepCode = "b";
        // Any minigame scene left loaded from an earlier session is unloaded before the main scene
        // loads again.
        if (SceneManager.GetSceneByName("Flappy_Scene").isLoaded)
        {
            SceneManager.UnloadSceneAsync("Flappy_Scene");
        }
        if (SceneManager.GetSceneByName("Circus_Scene").isLoaded)
        {
            SceneManager.UnloadSceneAsync("Circus_Scene");
        }
        if (SceneManager.GetSceneByName("LoopyRoads_Scene").isLoaded)
        {
            SceneManager.UnloadSceneAsync("LoopyRoads_Scene");
        }

        // Cleared here so that SoundManager's sound effects, which are skipped while this flag is
        // set, work after the reload.
        UI_Manager.MINIGAME_OPENED= false;

        StepCode = "bbb";
        Debug.Log("-- Preloader: Start Loading Main Scene ----------------");


        // The coroutine is started by name, so StopCoroutine must use the same string.
        StartCoroutine("AsynchronousLoad");

    }

    IEnumerator AsynchronousLoad()
    {
        // Waits one frame so that the Start work above finishes before the load begins.
        yield return null;

        ao = SceneManager.LoadSceneAsync("GameMainScene", LoadSceneMode.Additive);
        // With activation off, Unity holds progress at 0.9 and isDone stays false until
        // SwitchToMainScene sets it true.
        ao.allowSceneActivation = false;

        LoadingSteps_Current++;
        StepCode = "b2";

        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            // The exact 0.9 comparison matches the value Unity holds at while activation is
            // blocked. The loop then keeps yielding until activation completes.
            if (ao.progress == 0.9f)
            {
                if (!LoadedCalled)
                    CallOnceLoaded();
            }

            yield return null;
        }
    }
   
    public void CallOnceLoaded()
    {
        // The method is public and also guarded here, so an outside call cannot run the chain
        // twice.
        if (LoadedCalled)
            return;

        LoadedCalled = true;

        LoadingSteps_Current++;
        StepCode = "c";
        Debug.Log("--Preloader:  End Loading Main Scene ---------");

        //---- We may be comming from a prestige event
        if (ComingFromPrestige)
        {
            // A prestige restart skips the login and version checks and goes straight to the
            // switch.
            ComingFromPrestige = false;
            StartCoroutine("SwitchToMainScene");
        }
        else
        {
            // The handler is subscribed before Initialize, so a login result raised during that
            // call is not missed.
            GlobalEventsDispatcher.Instance.On_PlayfabLoggedIn += OnPlayFab_LoggedIn;

            Debug.Log("---Preloader: Will Initialize PlayfabManager");
            PlayFabManager.Instance.Initialize();
        }
    }

    void OnPlayFab_LoggedIn(bool Ok)
    {
        // Unsubscribing first makes the handler a one-shot, so later login events do not restart
        // the version checks.
        GlobalEventsDispatcher.Instance.On_PlayfabLoggedIn -= OnPlayFab_LoggedIn;

        Debug.Log("---Preloader: PlayfabManager InitLogin Result: " + Ok);

        // On failure only a message is shown. Start-up stops here with no retry.
        if (!Ok)
        {
            // No Internet
            AndroidMessage.Create("Internet Required", "Oops... we coudln't connect to our servers... please check your connection and restart the game!");

            return;
        }

        LoadingSteps_Current++;
        StepCode = "d";

        //---- At first we'll check if they have a valid APK version
        GetTitleDataRequest TitleDataInfo = new GetTitleDataRequest();
        // Both the normal and the _Test minimums are requested, and the user's test status chooses
        // between them later.
        TitleDataInfo.Keys = new List<string>();

        TitleDataInfo.Keys.Add("MinAPKReset_Test");
        TitleDataInfo.Keys.Add("MinAPKReset");
        TitleDataInfo.Keys.Add("MinAPK_SoftUpdate");
        TitleDataInfo.Keys.Add("MinAPK_SoftUpdate_Test");

        // A failure only shows a message, so start-up stops at this step.
        PlayFabClientAPI.GetTitleData(TitleDataInfo, OnPlayfab_Get_AServerVersions, e => {
            AndroidMessage.Create("Error Initializing Game", "Are you connected to internet? Please try restarting the game");  return;
        });
    }

    string Min_APKVersion_Server;
    string Min_APKVersion_Server_Test;
    string MinAPK_SoftUpdate;
    string MinAPK_SoftUpdate_Test;
    string My_Server_APK_Version;
    string My_Version;

    void OnPlayfab_Get_AServerVersions(GetTitleDataResult result)
    {
        // All four keys must exist in result.Data, because the dictionary indexer throws on a
        // missing key.
        Min_APKVersion_Server = result.Data["MinAPKReset"];
        Min_APKVersion_Server_Test = result.Data["MinAPKReset_Test"];

        MinAPK_SoftUpdate = result.Data["MinAPK_SoftUpdate"];
        MinAPK_SoftUpdate_Test = result.Data["MinAPK_SoftUpdate_Test"];

        GetUserDataRequest UserDataInfo = new GetUserDataRequest();
        UserDataInfo.Keys = new List<string>();
        UserDataInfo.Keys.Add("APKVersion");
        UserDataInfo.Keys.Add("TEST_USER");

        // TEST_USER is read here for its presence only; its value is never used.
        PlayFabClientAPI.GetUserData(UserDataInfo, OnPlayfab_User_LastAPK_Got, e => {
            AndroidMessage.Create ("Error Initializing Game", "Are you connected to internet? Please try restarting the game");   return;
        } );
    }

    void OnPlayfab_User_LastAPK_Got(GetUserDataResult result)
    {
        // With no stored APKVersion, the stored version equals the binary's version, so the reset
        // check below cannot trigger unless the binary check already did.
        My_Server_APK_Version = Application.version;     //---- Initial situation

        if (result.Data.ContainsKey("APKVersion"))
        {
            My_Server_APK_Version = result.Data["APKVersion"].Value; 
        }

        PlayFabDataManager.IS_TEST_USER = false;
        // Any stored TEST_USER entry makes the user a test user, whatever its value.
        if (result.Data.ContainsKey("TEST_USER"))
        {
            PlayFabDataManager.IS_TEST_USER = true;
        }


        // A test user is held to the _Test minimums.
        string Effective_Min_SoftUpdate =  PlayFabDataManager.IS_TEST_USER ? MinAPK_SoftUpdate_Test : MinAPK_SoftUpdate;  
        string Effective_Min_APKVersion_Server =  PlayFabDataManager.IS_TEST_USER ? Min_APKVersion_Server_Test : Min_APKVersion_Server;  
        //------------
        My_Version = Application.version;   /// Version

        Debug.Log("******************* SERVER VERSIONS ***********************");
        Debug.Log("My binary APK Version: " + My_Version);
        Debug.Log("My Server APK Version: " + My_Server_APK_Version);
        Debug.Log("----------------------");
        Debug.Log("Sever Min APK Version: " + Min_APKVersion_Server);
        Debug.Log("Sever Min APK Version TEST: " + Min_APKVersion_Server_Test);

        Debug.Log("Sever Min MinAPK_SoftUpdate: " + MinAPK_SoftUpdate);
        Debug.Log("Sever Min MinAPK_SoftUpdate TEST: " + MinAPK_SoftUpdate_Test);
        Debug.Log("----------------------");

        // -- 2.1. Too Old? Versions are compared part by part as numbers, so 1.10.0 is above 1.9.0.
        bool UpdateMandatory = (new System.Version(My_Version).CompareTo(new System.Version(Effective_Min_APKVersion_Server)) < 0);
        // The first check compares the installed binary with the reset minimum. If it is older,
        // the player must update, and nothing else runs.
        if ( UpdateMandatory )
        {
            UI_AlphaDisclaimer.Instance.Container_UpdateRequired.SetActive(true);
            return;
        }

        // --2.2. Vieja Backwards
        UpdateMandatory = (new System.Version(My_Server_APK_Version).CompareTo(new System.Version(Effective_Min_APKVersion_Server)) < 0);

        // --- Update Version Reset simplified
        if (UpdateMandatory)
        {
            // The second check compares the version last stored on the server for this user. For
            // example, binary 1.4.2, stored 1.2.9 and minimum 1.3.0 pass the first check but
            // trigger the reset.
            DoVersionReset();
            return;
        }

        // --2.3. A little bit Old -- Soft Update
        string My_SubVersion = My_Version.Split('.')[2];
        // Both strings need at least three dot-separated parts, or the [2] index throws. The parts
        // are only logged.
        string SubVersion = Effective_Min_SoftUpdate.Split('.')[2];

        Debug.Log("Check Soft Update Subversion --  Min: " + SubVersion + "  Mine: " + My_SubVersion);

        // The whole version is compared, so a newer major or minor passes whatever its patch.
        UpdateMandatory = new System.Version(My_Version).CompareTo(new System.Version(Effective_Min_SoftUpdate)) < 0;
        // The third check sends a binary below the soft-update minimum to the same update-required
        // screen.
        if ( UpdateMandatory )
        {
            UI_AlphaDisclaimer.Instance.Container_UpdateRequired.SetActive(true);
            return;
        }

        OnReadyToStart();
    }

    /// <summary>
    /// The reset is asked for through a cloud script, and local data is wiped only after the server
    /// answers successfully.
    /// </summary>
    void DoVersionReset()
    {
        // Server Event
        //---- We'll send the APK_Version reset to the cloud script to avoid attacks...
        ExecuteCloudScriptRequest DoResetRequest = new ExecuteCloudScriptRequest();

        // The request carries only the function name, with no arguments.
        DoResetRequest.FunctionName = "OnResetVersion_Reward";   // Function name on Playfab

        //---- Request ResetOrder Info to server
        PlayFabClientAPI.ExecuteCloudScript(DoResetRequest, OnServer_ResetGranted, e =>
        {
            AndroidMessage.Create ("Error Initializing Game", "Are you connected to internet? Please try restarting the game");  
            Debug.Log(e.ErrorMessage);
            return;
        }
        , null);

    }

    void OnServer_ResetGranted(ExecuteCloudScriptResult result)
    {
        // Subscribing here means the wipe and reload run when the player closes the removal
        // notice.
        UI_AlphaDisclaimer.Instance.OnDisclaimersClosed += OnClosedDisclaimer_OldVersionRemoved;

        TotPlayerPref.DeleteKey ("WAIT_RESET");

        // Storing the binary's version as APKVersion lets the next start pass the stored-version
        // check, since this binary already passed the first one.
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { { "APKVersion", My_Version}, { "Store", ConfigFile.StoreName } } },
                    result3 => {
                        TotPlayerPref.DeleteKey("WAIT_RESET");
                        // The notice is shown only after the write succeeds. On failure only a
                        // message appears, so the wipe never runs.
                        UI_AlphaDisclaimer.Instance.Show_Version1_Removed();
                        Debug.Log("Updated APK Version on Server");
                    }, e => {
                        AndroidMessage.Create ("Error Initializing Game", "Are you connected to internet? Please try restarting the game");
                        Debug.Log("Updated APK Version on Server ERROR");
                    });
}

    /// <summary>
    /// Reached only after all three version checks pass.
    /// </summary>
    void OnReadyToStart()
    {
        LoadingSteps_Current++;
        StepCode = "f";

        // The handler is subscribed before Show_AlphaDisclaimer, so an immediate close still sets
        // DisclaimerClosed.
        UI_AlphaDisclaimer.Instance.OnDisclaimersClosed += OnDisclaimersClosed;
        UI_AlphaDisclaimer.Instance.Show_AlphaDisclaimer();            // Play / Pause Action

        LoadingSteps_Current++;
        StepCode = "g";
        Debug.Log("----- GameLogic Init: PlayfabDataManager");

        LoadingSteps_Current++;
        StepCode = "h";
        Debug.Log("----- GameLogic Init: GPlay Manager");

        GPlayManager.Instance.Initialize();

        LoadingSteps_Current++;
        StepCode = "i";
        // The switch starts right away while the disclaimer is still up. It waits on
        // DisclaimerClosed itself.
        StartCoroutine("SwitchToMainScene");
    }

    /// <summary>
    /// Wipes local progress after a version reset and restarts the loader.
    /// </summary>
    public void OnClosedDisclaimer_OldVersionRemoved()
    {
        // Save previous Data
        bool liked = TotPlayerPref.GetBoolean("FacebookLiked", false);
        // Both social flags are read before the wipe, because DeleteAll would erase them.
        bool followed_x = TotPlayerPref.GetBoolean("TwitterFollowed", false);

        UI_AlphaDisclaimer.Instance.OnDisclaimersClosed -= OnClosedDisclaimer_OldVersionRemoved;

        // Both TotSaver and PlayerPrefs are cleared, so nothing from the old version survives
        // except what is written back below.
        TotSaver.DeleteAll();
        TotSaver.DeleteAll();

        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();

        // JustEnforced is written after the wipe so that it is the one saved marker of the reset.
        TotSaver.SaveBoolean("JustEnforced", true);

        // Restore Gift

        double RestoreDiamonds = 0;
        if (liked)
        {
            TotPlayerPref.SetBoolean("FacebookLiked", true);
            RestoreDiamonds += 50;
        }

        if (followed_x)
        {
            TotPlayerPref.SetBoolean("TwitterFollowed", true);
            RestoreDiamonds += 20;
        }

        // The restored diamonds are 50 for FacebookLiked plus 20 for TwitterFollowed. For example,
        // both true gives 70, and neither gives 0.
        TotPlayerPref.SetDouble("PersistedDiamonds", RestoreDiamonds);




        // Reloading the loader restarts the whole start-up on the wiped data. The main scene held at
        // 0.9 is let go first, since scene loads wait behind it.
        ao.allowSceneActivation = true;
        SceneManager.LoadScene("00LoaderScene");
    }
    /// <summary>
    /// A one-shot handler. It unsubscribes itself and sets the static flag that SwitchToMainScene
    /// waits on.
    /// </summary>
    public void OnDisclaimersClosed()
    {
        UI_AlphaDisclaimer.Instance.OnDisclaimersClosed -= OnDisclaimersClosed;

        Debug.Log("---Preloader: Disclaimer Closed");
        DisclaimerClosed = true;
    }

    /// <summary>
    /// Activates the main scene and hands over to it once GameLogic and the disclaimer are both
    /// ready.
    /// </summary>
    public IEnumerator SwitchToMainScene()
	{
		Debug.Log("--Preloader: Switch to Main Scene --------");

        LoadingSteps_Current++;
        StepCode = "j";

        // Releases the load that has been held at 0.9, letting the main scene's objects wake.
        ao.allowSceneActivation = true;

        Debug.Log("---Preloader: Waiting Instance Game Logic Created");
        // GameLogic.Instance appears only once the activated scene's objects have run, so
        // Initialize cannot be called earlier.
        yield return new WaitUntil(() => null != GameLogic.Instance );

        // -- Will send initialization signal to GameManager in first frame
        Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;

        Debug.Log("--Preloader: Waiting GameLogic Init");
        // Initialize is called here from the loader, and its completion is read from INITED.
        GameLogic.Instance.Initialize();


        Debug.Log("----- GameLogic Init: Wait for TopPanel.Instance");
        // On the prestige path no disclaimer is shown in this pass, so this wait passes only if
        // DisclaimerClosed is still true from an earlier pass.
        yield return new WaitUntil(() => GameLogic.Instance.INITED && DisclaimerClosed);


        // The intro cinematic is shown by default when the player has never saved the cinema_init
        // flag.
        bool Show_Cinematic_Initial = TotPlayerPref.GetBoolean("cinema_init", true);

        StepCode = "jj";
        Debug.Log("----- GameLogic Init: Wait for TopPanel.Instance");
        yield return new WaitUntil(() => null != CutManager_Initial.Instance );

        StepCode = "jja";
        Debug.Log("----- GameLogic Init: Wait for SoundManager.Instance");
        yield return new WaitUntil(() => null != SoundManager.Instance );

        //  -----If player doesnt yet have username we also tell CutManager to show Create Player View
		bool HasUserName = TotPlayerPref.HasKey ("UserName");
		// A player with no username always gets the cinematic, which also covers creating a name.
		Show_Cinematic_Initial = Show_Cinematic_Initial || !HasUserName;

		if (HasUserName) {
			
			string StoredName = TotPlayerPref.GetString ("UserName");

			// A stored name shorter than 4 characters is deleted and treated as missing. For
			// example, "Bob" (3 characters) is removed and the cinematic runs.
			if ( StoredName.Length<4) {
				TotPlayerPref.DeleteKey ("UserName");
				Show_Cinematic_Initial = true;
			}
		}

		// ------------- Restart Soung for first time
        if (!Show_Cinematic_Initial)
        {
            // With no cinematic, the intro manager is destroyed and Instance is cleared, so other
            // code sees it as gone.
            Destroy(CutManager_Initial.Instance.gameObject);
            CutManager_Initial.Instance = null;

        SoundManager.Instance.Restart_GlobalMusic();
        }
        else
        {
            // When the cinematic plays, the music is not restarted here.
            CutManager_Initial.Instance.OnClick_StartAnimation();
        }




        Destroy(Canvas_Preloader);
        Destroy(Container_PreloaderCam);
        // Nulling the field stops Update from drawing progress on destroyed objects.
        Container_PreloaderCam= null;
    }


    /// <summary>
    /// Draws the step code and the fraction of 38 each frame until the preloader is removed.
    /// </summary>
    void Update()
    {
        if ( null == Container_PreloaderCam)
            return;
        
        txt_Steps.text = "Steps: " + StepCode + " " + LoadingSteps_Current;
        tkui_progress_Loading.Value = ((float)LoadingSteps_Current / (float)LoadingSteps_Total);

        if (LoadingSteps_Current == LoadingSteps_Total)
        {
            tkui_progress_Loading.Value = 1;  // Ready!
            txt_Steps.text = "OK";
        }


    }
    /// <summary>
    /// DoPrestige re-enters the loader through IntermediateSwitch. After the reload, CallOnceLoaded
    /// sees ComingFromPrestige and skips login.
    /// </summary>
    public void DoPrestige()
    {
        ComingFromPrestige = true;
        SceneManager.LoadScene("IntermediateSwitch");
    }
}
