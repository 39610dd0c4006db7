/*
 * Central UI controller. After Initialize it refreshes the top bar (money, diamonds, level,
 * sub-level progress) every frame, opens modals and one panel at a time, and runs the first-launch
 * chain of story, tutorial and name entry. It also opens and closes three minigames. Each loads as
 * an additive scene behind the curtain object contTelon, which slides down 11 units before loading
 * and back up after setup. The static MINIGAME_OPENED marks a minigame as running. Coroutines are
 * started by name string, so renaming one means changing its string too.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Manager : MonoBehaviour
 {
  /// <summary>
  /// Update does nothing until Initialize sets this.
  /// </summary>
  private bool Inited = false;
 
  public GameObject AlphaDisclaimer;
  /// <summary>
  /// Static, so any script can read it; the open methods set it and each minigame's unload
  /// coroutine clears it.
  /// </summary>
  public static bool MINIGAME_OPENED = false;

  public static UI_Manager Instance = null;

  public TMPro.TextMeshPro txt_CurrentMoney;
  public TMPro.TextMeshPro txt_Diamonds;
  public TMPro.TextMeshPro txt_Fragments;
  public TMPro.TextMeshPro txt_PlayerLevel;
  public TMPro.TextMeshPro txt_SubLevelInfo;
  public tk2dUIProgressBar progress_subLevelBar;
  public Transform IcoCurrentDiamonds;

   //MODALS
  public UI_ModalClickerDetails ModalOneClickerGameDetails ;
  public UI_ModalWhileAFK ModalWhileAFK ;
  public UI_ModalAdBoost ModalAdBosts ;
  public UI_ModalNews ModalNews ;
  public UI_ModalDebug DebugWindow ;
  public UI_ModalPrestige ModalPrestige ;
  public UI_ModalSetUserName ModalSetName;
  public UI_ModalOptions ModalOptions;
  public UI_ModalStatistics ModalStats;
  public UI_ModalIngameAchievements Panel_IngameAchievements;
  public UI_PopupModal CurrentModal;
  public UI_ModalDailyRewards ModalDailyRewards;
   //POPUPS
  public GameObject UI_Popup_GoldenNats_Activated;
  //END POPS


   //PANELS
  public UIPanel_Cards Panel_Cards ;
  public UIPanel_Minions Panel_Minions ;
  public UIPanel_Perks Panel_Perks ;
  public UIPanel_MiniGames Panel_MiniGames ;
  public UIPanel_Player Panel_Player ;
   
   /// <summary>
   /// NONE means no panel is shown; ShowPanel relies on CurrentPanel holding the shown panel for
   /// every other value.
   /// </summary>
   public EPanelType CurrentPanelType;
   public UIPanel CurrentPanel;
   //END PANELS

   Currency TempMoneyForPrint;
  
  public GameObject SignalNew_Achievements;
  void Awake()
     {
      Instance = this;
       // Created here because Update formats the money through it every frame.
       TempMoneyForPrint = new Currency();
     }


   public void ShowModal(EModalPopUpType Type,bool CloseOthers)
      {
      // Only the modal held in CurrentModal is closed; other open modals stay.
      if(CloseOthers && null != CurrentModal)
        {CurrentModal.Hide();}

      // Types not listed here open nothing.
      switch(Type)
       {
        case EModalPopUpType.INGAME_ACHIEVEMENTS: Panel_IngameAchievements.Show(); break;
        case EModalPopUpType.DAILY_REWARD: ModalDailyRewards.Show(); break;
        case EModalPopUpType.NEWS: ModalNews.Show(); break;
        case EModalPopUpType.STATS: ModalStats.Show(); break;
       }

      }

    public void OnModalClosed(UI_PopupModal Modal)
     {

     }

    public GameObject contTelon;
    private AsyncOperation ao;

   public void Initialize()
    {
      // With both the initialized flag and a saved name, the first-launch chain is skipped and the
      // name modal removed. If either key is missing, the story, tutorial and naming sequence
      // runs.
      if(TotPlayerPref.HasKey("GameInitialized") && TotPlayerPref.HasKey("UserName"))
         {
          Destroy(ModalSetName.gameObject);
          GameLogic.Instance.PlayerUserName = TotPlayerPref.GetString("UserName");
         }
         else
         {
             Show_StartGame_PopUps();
         }

      // Starts with no panel, so the first ShowPanel has nothing to hide.
      CurrentPanelType = EPanelType.NONE;
      CurrentPanel = null;
      MINIGAME_OPENED = false;
      Inited = true;
    }

   void Update()
    {
     if(!Inited) {return;}
     TempMoneyForPrint.Value = GameLogic.Instance.CurrentMoney;
     TempMoneyForPrint.Rebase();
     txt_CurrentMoney.text = TempMoneyForPrint.GetString();
     // At or above ConfigFile.MAX_MONEY, the formatted amount is replaced by fixed text.
     if(TempMoneyForPrint.Value >= ConfigFile.MAX_MONEY) {txt_CurrentMoney.text = "To the Infinity";}
     
     txt_Diamonds.text = GameLogic.Instance.QtyDiamonds.ToString();

     double ReferenceNums  = GameLogic.Instance.PlayerSubLevel == 1 ?  0 : GameLogic.Instance.Calculate_SubLevelHP(GameLogic.Instance.PlayerSubLevel - 1);
     double SubLevelHP        = GameLogic.Instance.Calculate_SubLevelHP(GameLogic.Instance.PlayerSubLevel);
     double MyProgressXP      = SubLevelHP - GameLogic.Instance.CurrentSubLevel_RemainingXP;
     
     // Bar fill is the share of the sub-level's XP already earned, e.g. SubLevelHP 200 with 50
     // remaining gives 150 / 200 = 0.75.
     progress_subLevelBar.Value = (float)((MyProgressXP ) / SubLevelHP);
     txt_SubLevelInfo.text = "Level " + GameLogic.Instance.PlayerLvl.ToString();
     // Sub-levels run in cycles of 15, and a remainder of 0 is shown as 15: sub-level 30 gives
     // "15/15", and 31 gives "1/15".
     int SubLevel = (int)(GameLogic.Instance.PlayerSubLevel % 15);
     SubLevel = SubLevel == 0 ? 15 : SubLevel;
     txt_SubLevelInfo.text = SubLevel.ToString() + "/15";
     txt_PlayerLevel.text = "Level " + GameLogic.Instance.PlayerLvl.ToString();
     SignalNew_Achievements.SetActive(AchievementsManager.Instance.SignalNew);

    // Panel_Minions checks its status every frame, even when it isn't the shown panel.
    Panel_Minions.Update_CheckStatus(false);
   }

   public void ShowAdsPopup()
      {
      this.ModalAdBosts.Show(false);
      }

  public void ShowOptionsMenu()
   {
    ModalOptions.Show();
   }

   public void ShowPanel(EPanelType PanelType)
      {
       // A type missing from the switch, such as NONE, changes CurrentPanelType but leaves
       // CurrentPanel pointing at the hidden panel.
       if(CurrentPanelType != EPanelType.NONE)
        { CurrentPanel.Hide();}
       
       CurrentPanelType = PanelType;
       
       switch(PanelType)
        {
        case EPanelType.CARDS: Panel_Cards.Show(); CurrentPanel = Panel_Cards; break;
        case EPanelType.MINIONS: Panel_Minions.Show(); CurrentPanel = Panel_Minions; break;
        case EPanelType.PLAYER: CurrentPanel = Panel_Player ; Panel_Player.Show(); break;
        case EPanelType.MINIGAMES: CurrentPanel = Panel_MiniGames ; Panel_MiniGames.Show(); break;
        case EPanelType.PERKS: CurrentPanel = Panel_Perks ; Panel_Perks.Show(); break;
        }

      }

public void Show_Stats()
   {
   this.ShowModal(EModalPopUpType.STATS,true);
   }

public void Show_IngameAchievements()
   {
    this.ShowModal(EModalPopUpType.INGAME_ACHIEVEMENTS,true);
   }

public void ShowPanelPlayer()
       {this.ShowPanel(EPanelType.PLAYER);}

public void Hide_Autogranted_NatsGolden()
  {UI_Popup_GoldenNats_Activated.SetActive(false);}


public void Show_StartGame_PopUps()
     {        
            UI_StoryPopups.Instance.Show_Corresponding(0);//Start Story
            // The handler removes itself in OnStory_Initial_Closed, so later story pop-ups don't
            // restart the chain.
            GlobalEventsDispatcher.Instance.On_StoryPopUpClosed += OnStory_Initial_Closed;

     }


public void OnStory_Initial_Closed()
   {
     GlobalEventsDispatcher.Instance.On_StoryPopUpClosed -= OnStory_Initial_Closed;

    
    // Subscribed before the tutorial starts so its end can't be missed; the handler unsubscribes
    // itself and opens the name modal.
    TutorialManager.Instance.OnTutorialWatched += OnTutorial_HelloFriend_Finished;
    TutorialManager.Instance.ShowTutorial_HelloFriend();
   }

 public void OnTutorial_HelloFriend_Finished()
   {
    TutorialManager.Instance.OnTutorialWatched -= OnTutorial_HelloFriend_Finished;
    ModalSetName.Show();
   }

public void Open_Circus()
      {
       UI_Manager.MINIGAME_OPENED = true;
       CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
       // The curtain drops over one second while LoadCircus waits the same second, so the scene
       // loads behind it.
       Show_Telon();

       SoundManager.Instance.Stop_GlobalMusic();
       StartCoroutine("LoadCircus");
        
       
      }
    

    IEnumerator LoadCircus()
{
    yield return new WaitForSeconds(1.0f);

    // Additive loading keeps the main scene and this manager alive while the minigame runs.
    ao = SceneManager.LoadSceneAsync("Circus_Scene",LoadSceneMode.Additive);
    ao.allowSceneActivation = true;
    LoaderSceneManager.LoadingSteps_Current++;
    while (!ao.isDone)
        {
        float progress = Mathf.Clamp01(ao.progress / 0.9f);
        
        yield return null;
        }
    // The setup starts once, when the load is done: with activation allowed, progress may pass
    // 0.9 between two frames or stay at it for several.
    StartCoroutine("On_Circus_Loaded");

}

IEnumerator On_Circus_Loaded()
{
CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
Debug.Log("---Loading Circus: Waiting Instance Circus Manager");
// Initialize needs both singletons, so the coroutine polls each frame until each one exists.
yield return new WaitUntil( () => CircusManager.Instance != null);
Debug.Log("---Loading Circus: Waiting Instance Circus UI");
yield return new WaitUntil( () => Circus_UI.Instance != null);

 CircusManager.Instance.Initialize();
 AdsManager.Instance.ShowBanner();


 this.Hide_Telon();
}

    private void Show_Telon()
{
contTelon.SetActive(true);
// MoveBy is relative, so each lowering (-11) must be matched by exactly one raising (+11) to
// return the curtain to rest.
iTween.MoveBy(contTelon, iTween.Hash("y",-11,"time",1.0f));
}
private void Hide_Telon()
{
// The curtain stays active after rising; only its position changes.
contTelon.SetActive(true);
iTween.MoveBy(contTelon, iTween.Hash("y",11,"time",1.0f));
}

    public void Circus_Finish()
      {
      AdsManager.Instance.HideBanner();
      // The shared Show_Telon lowers the curtain here, and Unload_Circus raises it again.
      this.Show_Telon();
      PlayFabManager.Instance.LogEvent("CIRCUS_CLOSED");
      StartCoroutine("Unload_Circus");
      }


      IEnumerator Unload_Circus()
      {
       // Cleared before the unload begins; Unload_Flappy clears it only at the end.
       UI_Manager.MINIGAME_OPENED = false;
       // The 1.2 s lets the one-second curtain drop finish before the scene is removed; 0.5 s more
       // passes before the curtain rises.
       yield return new WaitForSeconds(1.2f);

       SceneManager.UnloadSceneAsync("Circus_Scene");
       
       yield return new WaitForSeconds(0.5f);
       
        this.Hide_Telon();
        SoundManager.Instance.Restart_GlobalMusic();  
        // Progress is saved once the main game's music is back.
        GameLogic.Instance.QuickSaveGame();
      }



//------------------------------------------
//---MINIGAME LOOPY ROADS------------------
//------------------------------------------

public void Open_LoopyRoads()
      {
       UI_Manager.MINIGAME_OPENED = true;
       CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
       Show_Telon_Loopy();

       SoundManager.Instance.Stop_GlobalMusic();
       StartCoroutine("Load_LoopyRoads");
        
       
      }
    

    IEnumerator Load_LoopyRoads()
{
    yield return new WaitForSeconds(1.0f);

    // Same load sequence as the circus, with its own scene name and follow-up coroutine.
    ao = SceneManager.LoadSceneAsync("LoopyRoads_Scene",LoadSceneMode.Additive);
    ao.allowSceneActivation = true;
    LoaderSceneManager.LoadingSteps_Current++;
    while (!ao.isDone)
        {
        float progress = Mathf.Clamp01(ao.progress / 0.9f);
        
        yield return null;
        }
    StartCoroutine("On_LoopyRoads_Loaded");
}

IEnumerator On_LoopyRoads_Loaded()
{
 CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
Debug.Log("---Loading LoopyRoads: Waiting Instance Loopy Manager");
// Only one singleton is awaited here before Initialize, and then the banner is shown.
yield return new WaitUntil( () => Loopy_GameLogic.Instance != null);

Loopy_GameLogic.Instance.Initialize();
 AdsManager.Instance.ShowBanner();

 this.Hide_Telon_Loopy();
}

    private void Show_Telon_Loopy()
{
contTelon.SetActive(true);
iTween.MoveBy(contTelon, iTween.Hash("y",-11,"time",1.0f));
}
private void Hide_Telon_Loopy()
{
contTelon.SetActive(true);
iTween.MoveBy(contTelon, iTween.Hash("y",11,"time",1.0f));
}

    public void LoopyRoads_Finish()
      {
      AdsManager.Instance.HideBanner();
      // Show_Telon and Hide_Telon_Loopy move the same contTelon by the same 11 units, so this drop
      // and the later rise balance.
      this.Show_Telon();
      PlayFabManager.Instance.LogEvent("LOOPY_CLOSED");
      StartCoroutine("Unload_LoopyRoads");
      }


      IEnumerator Unload_LoopyRoads()
      {
         UI_Manager.MINIGAME_OPENED = false;
       yield return new WaitForSeconds(1.2f);

       SceneManager.UnloadSceneAsync("LoopyRoads_Scene");
       
       yield return new WaitForSeconds(0.5f);
       
        this.Hide_Telon_Loopy();
        SoundManager.Instance.Restart_GlobalMusic();
        GameLogic.Instance.QuickSaveGame();
      }





//------------------------------------------
//---MINIGAME FLAPPY ROADS------------------
//------------------------------------------

public void Open_Flappy()
      {
       UI_Manager.MINIGAME_OPENED = true;
       CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
       Show_Telon_Flappy();

       SoundManager.Instance.Stop_GlobalMusic();
       StartCoroutine("Load_Flappy");
        
       
      }
    

    IEnumerator Load_Flappy()
{
    yield return new WaitForSeconds(1.0f);

    ao = SceneManager.LoadSceneAsync("Flappy_Scene",LoadSceneMode.Additive);
    ao.allowSceneActivation = true;
    LoaderSceneManager.LoadingSteps_Current++;
    while (!ao.isDone)
        {
        float progress = Mathf.Clamp01(ao.progress / 0.9f);
        
        yield return null;
        }
    StartCoroutine("On_Flappy_Loaded");
}

IEnumerator On_Flappy_Loaded()
{
CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
Debug.Log("---Loading LoopyRoads: Waiting Instance Flappy Manager");
yield return new WaitUntil( () => Flappy_Manager.Instance != null);

// No banner is shown after this minigame loads.
Flappy_Manager.Instance.Initialize();

 this.Hide_Telon_Flappy();
}

    private void Show_Telon_Flappy()
{
contTelon.SetActive(true);
iTween.MoveBy(contTelon, iTween.Hash("y",-11,"time",1.0f));
}
private void Hide_Telon_Flappy()
{
contTelon.SetActive(true);
iTween.MoveBy(contTelon, iTween.Hash("y",11,"time",1.0f));
}

    public void Flappy_Finish()
      {
      AdsManager.Instance.HideBanner();
      this.Show_Telon();
      PlayFabManager.Instance.LogEvent("FLAPPY_CLOSED");
      StartCoroutine("Unload_Flappy");
      }


      IEnumerator Unload_Flappy()
      {
     
       yield return new WaitForSeconds(1.2f);

       SceneManager.UnloadSceneAsync("Flappy_Scene");
       
       yield return new WaitForSeconds(0.5f);
       
        this.Hide_Telon_Flappy();
        SoundManager.Instance.Restart_GlobalMusic();
     // For this minigame the flag stays true through the whole unload and clears only after the
     // music restarts.
     UI_Manager.MINIGAME_OPENED = false;
        GameLogic.Instance.QuickSaveGame();
      }

}
