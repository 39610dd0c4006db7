/*
 * Runs a lap-based driving minigame as a singleton with three states: waiting, running and game
 * over. OnTap_Start calls Initialize, which despawns pooled AI cars, resets the score and loads
 * the stored best score. It then calls Start_Running, which sets the player car moving and
 * schedules the first AI car. While running, Update steps the player and every AI car each frame
 * through CustomUpdate, and the held accelerate and brake flags set the player's rotation speed.
 * Lap triggers call OnLapScored and crashes call GameOver, which awards diamonds and may set a new
 * best; the reward manager holds that best's multiplier and timer, and Update reads them back
 * every frame for the HUD.
 */
using System.Collections.Generic;
using UnityEngine;

public class Loopy_GameLogic : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and reached by the player car sensor, so the sensor's lap and crash events go
    /// to whichever instance woke last.
    /// </summary>
    public static Loopy_GameLogic Instance;

    public GameObject All_Container;

    public TMPro.TextMeshPro txt_CurrentScore_Counter;
    public TMPro.TextMeshPro txt_YourBestScore;
    public TMPro.TextMeshPro txt_CurrentMultiplier;
    public TMPro.TextMeshPro txt_YourBestExpiresIn;
    public TMPro.TextMeshPro txt_DiamondsThisRun;

    public LoopyOne_CarContainer Car_Player;
    public List<LoopyOne_CarContainer> AI_Cars;

    public LoopyOne_CarContainer prefab_AI_Car;
    public Transform t_AI_CarReference;


    /// <summary>
    /// Update dispatches on this value, and GameOver returns early unless it is RUNNING, so a
    /// second crash in the same run is ignored.
    /// </summary>
    public enum STATE
    {
        WAITING,
        RUNNING,
        GAMEOVER

    }
    public STATE CurrentState = STATE.WAITING;

    private double Score_Current = 0;
    private double Score_Best = 0;


    /// <summary>
    /// Update_Running picks one of these every frame. The accelerate value has the largest
    /// magnitude and the brake value the smallest.
    /// </summary>
    public static float SPEED_LOW = -1.1f;
    public static float SPEED_MEDIUM = -1.95f;
    public static float SPEED_HIGHT = -3.5f;

    /// <summary>
    /// Kept so that Initialize can put the player car back to its starting orientation on every
    /// restart.
    /// </summary>
    private Quaternion PlayerCar_initRotation;

    private bool bIsAccel = false;
    private bool bIsDeAccel = false;

    public GameObject container_TapToStart;
    public GameObject container_NewHighScore;


    public double Current_HighScore = 0;
    public double Current_Multiplier = 0;
    public double Currrent_ExpireTime = 0;
    public double DiamondsThisRun = 0;

    public double Loopy_Matches_Played = 0;

    public AudioClip sfx_ScorePoints, sfx_Accel, sfx_Brake, sfx_CarCrash;


    
    /// <summary>
    /// Counts game overs down to an interstitial ad. The first ad shows on the third game over.
    /// After that the integer Random.Range(5, 7) resets the count to 5 or 6.
    /// </summary>
    private int ToShowInterstitial = 3;
    void Awake()
    {
        Instance = this;

        DiamondsThisRun = 0;

        PlayerCar_initRotation = new Quaternion( Car_Player.transform.rotation.x, Car_Player.transform.rotation.y, Car_Player.transform.rotation.z, Car_Player.transform.rotation.w);

        // The pool must exist before Initialize and Create_AI_Car look it up by this same name.
        PathologicalGames.PoolManager.Pools.Create("LoopyAICars");


        container_TapToStart.SetActive(true);

        AdsManager.Instance.ShowBanner_DarkGrey();

        Loopy_Matches_Played = TotPlayerPref.GetDouble("LoopysDone", 0);


        PlayFabManager.Instance.LogEvent("LOOPY_OPENED");
    }

    public void OnTap_Start()
    {
        container_TapToStart.SetActive(false);
        Initialize();
        Start_Running();
    }


    public void Initialize()
    {
        All_Container.SetActive(true);
        //Recreate all cars.
        if (AI_Cars != null)
        {
            Car_Player.transform.rotation = new Quaternion(PlayerCar_initRotation.x, PlayerCar_initRotation.y, PlayerCar_initRotation.z, PlayerCar_initRotation.w);
            // Takes from the front of the list and despawns each car back to the pool until the
            // list is empty, so a new run starts with no AI cars.
            while (AI_Cars.Count > 0)
            {
                LoopyOne_CarContainer tmp_Container = AI_Cars[0];
                AI_Cars.RemoveAt(0);
                PathologicalGames.PoolManager.Pools["LoopyAICars"].Despawn(tmp_Container.transform);
            }
        }
        else
        {
            // This branch creates the list on the first run; the branch above clears it on later
            // runs.
            AI_Cars = new List<LoopyOne_CarContainer>();
        }


        //Reset all variables here.

        Score_Current = 0;
        txt_CurrentScore_Counter.text = Score_Current.ToString();


        bIsAccel = false;
        bIsDeAccel = false;            


        Current_HighScore = TotPlayerPref.GetDouble("LoopHighScore", 0);
        container_NewHighScore.SetActive(false);
        // If the reward timer has run out, the best score is cleared both here and in storage. A
        // best score therefore only lasts while its multiplier is active.
        if( GameLogic.Instance.ManagerRewards.LoopyRoads_RemainingTime <= 0)
        {
            Current_HighScore = 0;
            TotPlayerPref.SetDouble("LoopHighScore", 0);
        }


        // OnTap_Start calls Start_Running right after this, which moves the state on to RUNNING.
        CurrentState = STATE.WAITING;


    }


    void Start_Running()
    {
        Debug.Log("Loopy: Start Running");
        PlayFabManager.Instance.LogEvent("LOOPY_START_GAME");

        Car_Player.IsMoving = true;
        // This starting speed holds for only one step. Update_Running calls CustomUpdate before it
        // overwrites RotationSpeed, so the first running frame uses -0.5.
        Car_Player.RotationSpeed = -0.5f;

        CurrentState = STATE.RUNNING;

        // Invoke calls the method by name after 0.2 to 0.5 seconds, so the first AI car appears
        // shortly after the start.
        Invoke("Create_AI_Car", Random.Range(0.2f, 0.5f));

        SoundManager.Instance.PlaySound(sfx_Accel);
    }



    public void Create_AI_Car()
    {
        LoopyOne_CarContainer tmp_Container = PathologicalGames.PoolManager.Pools["LoopyAICars"].Spawn(prefab_AI_Car.transform).GetComponent<LoopyOne_CarContainer>();


        //Set Tranform
        tmp_Container.transform.SetParent(t_AI_CarReference.parent);
        // Each pooled car is parented next to the reference marker and takes its local position
        // and rotation, so every AI car enters at the same spot.
        tmp_Container.transform.localPosition = t_AI_CarReference.transform.localPosition;
        tmp_Container.transform.localRotation = t_AI_CarReference.transform.localRotation;

        tmp_Container.IsMoving = true;
        tmp_Container.RotationSpeed = Random.Range(-0.9f, -1.8f);
        tmp_Container.Initialize();


        // Listing the car lets Update_Running step it each frame and lets Initialize despawn it on
        // restart.
        AI_Cars.Add(tmp_Container);

    }



    public void OnLapScored()
    {
        Debug.Log("Loopy: Score Lap");
        Score_Current++;
        txt_CurrentScore_Counter.text = Score_Current.ToString();

        // The score rises by exactly 1 from 0, so each listed value matches once per run. For
        // example, completing lap 6 adds one more AI car to the one spawned at the start.
        List<double> NewAICar = new List<double>() { 6 ,14 ,25, 35, 50, 75, 90, 110, 200, 300 };

        if (NewAICar.Contains(Score_Current))
            Create_AI_Car();



        SoundManager.Instance.PlaySound(sfx_ScorePoints, 0.25f);
    }


    public void GameOver()
    {
        if (CurrentState != STATE.RUNNING)
            return;


        // Decremented only on real game overs, because the state check above filters out repeats.
        ToShowInterstitial--;
        if (ToShowInterstitial <= 0)
        {
            ToShowInterstitial = Random.Range(5, 7);
            AdsManager.Instance.Show_StaticInsterstitial();
        }

        container_NewHighScore.SetActive(false);

        SoundManager.Instance.PlaySound(sfx_CarCrash);

        CurrentState = STATE.GAMEOVER;




        // The later checks overwrite the earlier ones, so 30 laps earn 1 diamond, 60 earn 3 and 80
        // earn 5. Fewer than 25 laps earn none, and nothing is added.
        double tmp_DiamondsWon = 0;
        if (Score_Current >= 25)
            tmp_DiamondsWon = 1;

        if (Score_Current >= 50)
            tmp_DiamondsWon = 3;

        if (Score_Current >= 75)
            tmp_DiamondsWon = 5;

        if (tmp_DiamondsWon > 0)
        {
            DiamondsThisRun += tmp_DiamondsWon;
            GameLogic.Instance.AddDiamonds(tmp_DiamondsWon);
        }


        Loopy_Matches_Played++;
        TotPlayerPref.SetDouble("LoopysDone", Loopy_Matches_Played);


        if (Score_Current > Current_HighScore)
        {
            Current_HighScore = Score_Current;
            TotPlayerPref.SetDouble("LoopHighScore", Current_HighScore);


            // The multiplier rises 0.025 per lap of the best score; for example, a best of 40
            // gives 1 + 40 × 0.025 = 2.0. The timer is 3600 × 5 = 18000 seconds, which is five
            // hours.
            double tmp_Multiplier = 1 + (Current_HighScore * 0.025);
            double tmp_ExpiresIn = 3600 * 5;

            GameLogic.Instance.ManagerRewards.LoopyRoads_Multiplier = tmp_Multiplier;
            GameLogic.Instance.ManagerRewards.LoopyRoads_RemainingTime = tmp_ExpiresIn;
            GameLogic.Instance.ManagerRewards.LoopyRoads_ScoreBest = Current_HighScore;

            container_NewHighScore.SetActive(true);
            // The notification delay comes from the remaining time just written above.
            NotificationManager.Instance.ScheduleNotification_MiniGameExpired((long)GameLogic.Instance.ManagerRewards.LoopyRoads_RemainingTime, ConfigFile.Notif_RacingExpired, "Endless Racing Expired", "Play Again to Reactivate Multipliers!");
        }
        // Saves the reward data on every game over, not only when there is a new best.
        GameLogic.Instance.ManagerRewards.SaveData();

        // One second later the tap-to-start panel returns, and tapping it runs Initialize again
        // from GAMEOVER.
        Invoke("ShowGameOver_UI", 1f);
    }
    void ShowGameOver_UI()
    {
        container_TapToStart.SetActive(true);
    }
    /// <summary>
    /// The flag is set in any state, but the sound plays only while running.
    /// </summary>
    public void OnTap_Accel()
    {
        bIsAccel = true;

        if (CurrentState == STATE.RUNNING)
            SoundManager.Instance.PlaySound(sfx_Accel, 0.3f);

    }
    public void OnRelease_Accel()
    {
        bIsAccel = false;
    }

    public void OnTap_DeAccel()
    {
        bIsDeAccel = true;


        if (CurrentState == STATE.RUNNING)
            SoundManager.Instance.PlaySound(sfx_Brake, 0.4f);
    }

    public void OnRelease_DeAccel()
    {
        bIsDeAccel = false;
    }

    void Update()
    {
        // Until the main game logic and its reward manager exist, neither the HUD nor the state
        // machine runs.
        if (null == GameLogic.Instance)
            return;
        if (GameLogic.Instance.ManagerRewards == null)
            return;


        Currrent_ExpireTime = GameLogic.Instance.ManagerRewards.LoopyRoads_RemainingTime;
        Current_Multiplier = GameLogic.Instance.ManagerRewards.LoopyRoads_Multiplier;
        txt_CurrentMultiplier.text = "x" + ToolBox.FormatTo_2Decimal_Or_Whole (Current_Multiplier);

        System.TimeSpan t = System.TimeSpan.FromSeconds(Currrent_ExpireTime);



        // t.Hours is the hours component without whole days, so the 18000 seconds set in GameOver
        // show as 05:00:00.
        txt_YourBestExpiresIn.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        
   

        txt_YourBestScore.text = Current_HighScore.ToString();

        txt_DiamondsThisRun.text = DiamondsThisRun.ToString();



        switch (CurrentState)
        {
            case STATE.WAITING:
                Update_Waiting();
                break;
            case STATE.RUNNING:
                Update_Running();
                break;
            case STATE.GAMEOVER:
                Update_GameOver();
                break;
        }
    }

    void Update_Waiting()
    {
        // Pressing L while waiting does the same as tapping start.
        if (Input.GetKeyDown(KeyCode.L))
        {
            OnTap_Start();
        }
    }

    void Update_Running()
    {

        // The cars step before this frame's speed is chosen, so a speed change takes effect on the
        // next frame.
        Car_Player.CustomUpdate();
        Car_Player.RotationSpeed = Loopy_GameLogic.SPEED_MEDIUM;

        if (bIsAccel)
            Car_Player.RotationSpeed = Loopy_GameLogic.SPEED_HIGHT;

        // Brake is checked last, so holding both inputs gives the low speed.
        if (bIsDeAccel)
            Car_Player.RotationSpeed = Loopy_GameLogic.SPEED_LOW;




        for (int i = 0; i < AI_Cars.Count; i++)
        {
            AI_Cars[i].CustomUpdate();
        }




        // The S and A keys call the same handlers as the on-screen accelerate and brake buttons.
        if (Input.GetKeyDown(KeyCode.S))
        {
            OnTap_Accel();
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            OnRelease_Accel();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            OnTap_DeAccel();
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            OnRelease_DeAccel();
        }

    }

    /// <summary>
    /// Nothing steps the cars in this state, so they stay where the crash left them.
    /// </summary>
    void Update_GameOver()
    {
    }


    /// <summary>
    /// Hides the banner that Awake showed before handing control back to the UI manager.
    /// </summary>
    public void OnClose_LoopyRoads()
    {
        AdsManager.Instance.HideBanner();
        UI_Manager.Instance.LoopyRoads_Finish();
    }


}
