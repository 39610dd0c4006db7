/*
 * Runs a one-button wall-bounce minigame: taps either flap the avatar or start a new round,
 * depending on the current state. Each wall touch adds a point, re-rolls the spikes on one wall
 * and slides both walls sideways with iTween. On game over a new best score is saved with a fresh
 * multiplier and expiry, and a notification is scheduled. Taps are blocked until the game-over
 * panel appears one second later, and Update refreshes the score texts for whichever state is
 * active.
 */
using UnityEngine;

public class Flappy_Manager : MonoBehaviour {
    public static Flappy_Manager Instance;

    public enum ESTATE { Waiting, Running, GameOver }
    public ESTATE currentState;

    public Flappy_Avatar MyFlappyAvatar;

    public Transform Wall_Left;
    public Transform Wall_Right;

    public int CurrentScore;
    public int HighScore;

    public GameObject Container_UI_GameOver;

    public TMPro.TextMeshPro txt_CurrentScore;
    public TMPro.TextMeshPro txt_FinalScore;
    public TMPro.TextMeshPro txt_HighScore;
    public TMPro.TextMeshPro txt_CurrentMultiplier;
    public TMPro.TextMeshPro txt_ExpiresIn;

    //--- COUNT TO DECIDE INTERSTITIAL AGAIN ---
    private int ToShowInterstitial = 4;


    /// <summary>
    /// Local x distance both walls slide on each point.
    /// </summary>
    private float WallsOffsetMovement = 0.5f;

    /// <summary>
    /// Set in GameOver and cleared in Show_Gameover_UI, so a tap during the one-second delay cannot
    /// restart the round.
    /// </summary>
    private bool AvoidTaps;

    public GameObject All_Container;

    public AudioClip sfx_ScorePoint;
    public AudioClip sfx_SeagullDead;

    //-------------------------------------------------
    //-------------------------------------------------
    void Awake () {
        Instance = this;
        currentState = ESTATE.Waiting;

        AvoidTaps = false;

        All_Container.SetActive(false);
        Container_UI_GameOver.SetActive(false);
    }

    //-------------------------------------------------
    public void Initialize () {
        All_Container.SetActive(true);

        AdsManager.Instance.ShowBanner(false);

        PlayFabManager.Instance.LogEvent("FLAPPY_OPENED");

        HighScore = (int) GameLogic.Instance.ManagerRewards.Flappy_ScoreBest;
    }

    //-------------------------------------------------
    public void OnTap () {
        // Restarting is allowed from both Waiting and GameOver; only Running turns a tap into a
        // flap.
        if (AvoidTaps)
            return;


        if (currentState == ESTATE.Running) {
            MyFlappyAvatar.Flap();
        }
        else if (currentState == ESTATE.Waiting) {
            StartGame();
        }
        else if (currentState == ESTATE.GameOver) {
            StartGame();
        }
    }

    //-------------------------------------------------
    public void StartGame () {
        PlayFabManager.Instance.LogEvent("FLAPPY_START_GAME");

        Container_UI_GameOver.SetActive(false);

        currentState = ESTATE.Running;

        // Resets the walls to their start offsets, undoing the sideways slides from the last
        // round.
        Wall_Left.localPosition = new Vector3(-0.5f, 0, 0);
        Wall_Right.localPosition = new Vector3(0.5f, 0, 0);

        // Indexes Wall_Right with Wall_Left's child count, so Wall_Right needs at least as many
        // children.
        for (int i = 0; i < Wall_Left.childCount; i++) {
            Wall_Left.GetChild(i).gameObject.SetActive(false);
            Wall_Right.GetChild(i).gameObject.SetActive(false);
        }

        MyFlappyAvatar.StartFlying();

        CurrentScore = 0;
        txt_CurrentScore.gameObject.SetActive(true);
    }

    //-------------------------------------------------
    public void GameOver () {
        SoundManager.Instance.PlaySound(sfx_SeagullDead, 0.6f);

        AvoidTaps = true;
        currentState = ESTATE.GameOver;
         
        ToShowInterstitial = ToShowInterstitial -1;
        if (ToShowInterstitial <= 0) {
            // Random.Range with ints excludes the maximum, so the next interstitial comes after 5
            // or 6 more losses.
            ToShowInterstitial = Random.Range(5, 7);

            AdsManager.Instance.Show_StaticInsterstitial();
        }

        if (CurrentScore > (int) GameLogic.Instance.ManagerRewards.Flappy_ScoreBest) {
            //--- UPDATE GAME_LOGIC MANAGER REWARDS DATA, AND SAVE IT ---
            GameLogic.Instance.ManagerRewards.Flappy_ScoreBest = CurrentScore;

            // Seconds until expiry: 10800 shows as 03:00:00 in Update_GameOver.
            GameLogic.Instance.ManagerRewards.Flappy_RemainingTime = 10800;
            // The multiplier is set only on a new best, so a score of 30 gives 1 + 0.017 * 30 =
            // 1.51.
            GameLogic.Instance.ManagerRewards.Flappy_Multiplier = 1 + 0.017 * CurrentScore;

            GameLogic.Instance.ManagerRewards.SaveData();



            NotificationManager.Instance.ScheduleNotification_MiniGameExpired((long) GameLogic.Instance.ManagerRewards.Flappy_RemainingTime, ConfigFile.Notif_FlappyExpired, "Flappy Seagull Expired", "Play Again to Reactivate Multipliers!");
        }




        // Invoke finds the method by its name string, so renaming Show_Gameover_UI stops the panel
        // from showing and leaves taps blocked.
        Invoke("Show_Gameover_UI", 1);
    }

    //-------------------------------------------------
    private void Show_Gameover_UI () {
        txt_CurrentScore.gameObject.SetActive(false);

        AvoidTaps = false;

        Container_UI_GameOver.SetActive(true);
    }

    //-------------------------------------------------
    public void On_WallTouched () {
        CurrentScore++;

        // Odd scores arm the right wall and even scores the left, so each touch re-rolls the wall
        // on the other side.
        if (CurrentScore % 2 == 1) 
            ShowRightWall();
        else
            ShowLeftWall();

        SoundManager.Instance.PlaySound(sfx_ScorePoint, 0.25f);
    }


    //-------------------------------------------------
    private int SelectQtySpikes () {

        int QtySpikes = 0;

        // Random.Range with ints excludes the maximum; a score of 10 gives 2 to 4 spikes, and 75
        // or more gives 4 to 9.
        if (CurrentScore < 5)
            QtySpikes = 2;
        else if (CurrentScore < 15) 
            QtySpikes = Random.Range(2, 5);
        else if (CurrentScore < 50) 
            QtySpikes = Random.Range(3, 6);
        else if (CurrentScore < 75) 
            QtySpikes = Random.Range(4, 7);
        else
            QtySpikes = Random.Range(4, 10);

        return QtySpikes;
    }

    //-------------------------------------------------
    private void EnableSpikesToWall (Transform wall) {
        int  QtySpikes = SelectQtySpikes();

        int QtyAvailableSpikesInWall = wall.childCount;

        System.Collections.Generic.List<int> myElements = new System.Collections.Generic.List<int>();

        // Draws indices until QtySpikes distinct ones are held, so this loop only ends if the wall
        // has at least that many children.
        while(myElements.Count < QtySpikes) {
            int RandomSpike = Random.Range(0, QtyAvailableSpikesInWall);

            if (!myElements.Contains(RandomSpike))
                myElements.Add(RandomSpike);
        }


        for (int i = 0; i < QtyAvailableSpikesInWall; i++) {
            // Enables just the chosen children and disables every other one, clearing the previous
            // round's spikes.
            wall.GetChild(i).gameObject.SetActive(myElements.Contains(i));
        }
    }

    //-------------------------------------------------
    private void ShowLeftWall () {
        EnableSpikesToWall(this.Wall_Left);
        // Both walls move +0.5; from right 0 and left -0.5 after score 1, score 2 leaves right at
        // 0.5 and left at 0.
        iTween.MoveBy(Wall_Right.gameObject, iTween.Hash("x", WallsOffsetMovement, "islocal", true, "time", 0.2f));
        iTween.MoveBy(Wall_Left.gameObject, iTween.Hash("x", WallsOffsetMovement, "islocal", true, "time", 0.2f));        
    }

    //-------------------------------------------------
    private void ShowRightWall () {
        EnableSpikesToWall(this.Wall_Right);
        iTween.MoveBy(Wall_Right.gameObject, iTween.Hash("x", -WallsOffsetMovement, "islocal", true, "time", 0.2f));
        // At score 1 only the right wall moves, from 0.5 to 0, so the left wall stays at -0.5 and
        // the two walls then alternate in step.
        if (CurrentScore > 1) 
            iTween.MoveBy(Wall_Left.gameObject, iTween.Hash("x", -WallsOffsetMovement, "islocal", true, "time", 0.2f));
    }


    //-------------------------------------------------
    //--- UPDATE FUNCTIONS ----------------------------
    //-------------------------------------------------
    void Update () {
        // The F key stands in for a tap.
        if (Input.GetKeyDown(KeyCode.F))
            OnTap();

        switch (currentState) {
            case ESTATE.Waiting: Update_Waiting();
                break;
            case ESTATE.Running: Update_Running();
                break;
            case ESTATE.GameOver: Update_GameOver();
                break;
        }
    }

    //-------------------------------------------------
    private void Update_Waiting () {
    }

    //-------------------------------------------------
    private void Update_Running () {
        txt_CurrentScore.text = CurrentScore.ToString();
    }

    //-------------------------------------------------
    private void Update_GameOver () {
        // Rewritten every frame while in GameOver, so the texts always show the saved rewards
        // data.
        txt_CurrentMultiplier.text = "x" + ToolBox.FormatTo_2Decimal_Or_Whole(GameLogic.Instance.ManagerRewards.Flappy_Multiplier);

        System.TimeSpan t = System.TimeSpan.FromSeconds(GameLogic.Instance.ManagerRewards.Flappy_RemainingTime);
        // TimeSpan.Hours leaves out whole days, which is fine while the expiry stays under 24
        // hours.
        txt_ExpiresIn.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);

        txt_FinalScore.text = CurrentScore.ToString();
        txt_HighScore.text = GameLogic.Instance.ManagerRewards.Flappy_ScoreBest.ToString();
    }



    //-------------------------------------------------
    //-------------------------------------------------
    public void OnClick_CloseMinigame () {
        // Hides the banner before UI_Manager takes over closing the minigame.
        AdsManager.Instance.HideBanner();
        UI_Manager.Instance.Flappy_Finish();
    }
}
