/*
 * Tracks rewarded ads watched after the clicker is discovered, learns the skill once enough are
 * counted, and from then on banks one diamond per successful ad for the player to collect by
 * clicking. Awake restores both persisted counters, Start subscribes AdShown to the rewarded-ad
 * event, and AdShown increments and saves them. Each frame after initialisation, Update refreshes
 * the bar text, unlocks when the threshold is reached, shows the pending diamond count and calls
 * StartWorking. OnClick pays the pending diamonds to the server, launches one flying diamond per
 * unit, and zeroes the saved count.
 */
using UnityEngine;

public class ClickerSkill_Tubers : ClickerSkillBase
{
  public static ClickerSkill_Tubers Instance;

  /// <summary>
  /// Unlock threshold; with 3 videos counted the bar reads "Watch 2 more Videos to Learn Skill".
  /// </summary>
  public static int QTY_VIDEOS_TO_UNLOCK = 5;

  public GameObject ContainerTuber;
  public GameObject containerCollect;

  public double qtyDiamondsToCollect;
  public TMPro.TextMeshPro txtQtyCollect;

  public double VideosWatchedSinceDiscovered;

  void Awake()
  {
    Instance = this;

    // OFF the Tuber visual  
    this.ContainerTuber.SetActive(false);

    VideosWatchedSinceDiscovered = TotSaver.LoadDouble("TubersVideosWatched");
    qtyDiamondsToCollect = TotPlayerPref.GetDouble("SkillTuber_QtyDiamonds");
    

  }

  // Start is called before the first frame update
  void Start()
  {
    GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed += AdShown;
  }

  public override void StartWorking()
  {
    // Update calls this every frame once unlocked, so this guard keeps the base start from running
    // more than once.
    if (ContainerTuber.activeSelf) return;
    base.StartWorking();
    // Show the Tuber visual
    this.ContainerTuber.SetActive(true);
  }

  void AdShown(bool Ok, string Type)
  {

    // No counting at all while GoldenNats is both acquired and activated.
    if ((InventoryManager.Instance.GoldenNats_IsAcquired) && (InventoryManager.Instance.GoldenNats_Activated)) return;

    if (Ok)
    {
      // Tubers will generate some Diamonds for later
      if (this.IsUnlocked)
      {
        qtyDiamondsToCollect++;
        TotPlayerPref.SetDouble("SkillTuber_QtyDiamonds", qtyDiamondsToCollect);
      }

      // Videos only count toward learning once at least one level of the clicker is owned.
      if (MyClickerGame.LevelOwned > 0)
      {
        VideosWatchedSinceDiscovered++;
        TotSaver.SaveDouble("TubersVideosWatched", VideosWatchedSinceDiscovered);
      }
    }
  }

  public void OnClick()
  {
    TutorialManager.Instance.HideHand("VIDEOTUBER");

    if (qtyDiamondsToCollect <= 0)
    {
      ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame);
    }
    else
    {
      // Generates DIamonds: the server gets them now, the flying diamonds add them here on arrival
      PlayFabDataManager.Instance.AddDiamonds(qtyDiamondsToCollect);
      for (int i = 0; i < qtyDiamondsToCollect; i++)
      {
        fxCurvedFlyingDiamond curvedDiamond = Instantiate(EffectsManager.Instance.prefab_FXCurvedFlyingDiamond);
        curvedDiamond.transform.SetParent(this.ContainerTuber.transform);
        curvedDiamond.transform.localPosition = Vector3.zero - new Vector3(0f, 0f, 0.1f);
        curvedDiamond.GoToDiamondsIcoOnTopBar(this.ContainerTuber.transform.position);
      }
      // Saved as zero immediately so a reload cannot pay the same diamonds twice.
      this.qtyDiamondsToCollect = 0;
      TotPlayerPref.SetDouble("SkillTuber_QtyDiamonds", 0);      
     }
  }

  public override void DoWhenClickerDiscovered()
  {
    base.DoWhenClickerDiscovered();
    VideosWatchedSinceDiscovered = 0;
    TotSaver.SaveDouble("TubersVideosWatched", 0);
  }

  void UpdateMyClickerDataBar()
  {
    if (this.IsUnlocked)
    {
      this.MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName + " LEARNED";
      return;
    }

    double qtyREMAINING = QTY_VIDEOS_TO_UNLOCK - VideosWatchedSinceDiscovered;
    this.txtRequirementDescription = "Watch " + qtyREMAINING + " more Videos to Learn Skill";
    this.MyClickerGame.txt_SpecialSkillInfo.text = txtRequirementDescription;

    if (VideosWatchedSinceDiscovered >= QTY_VIDEOS_TO_UNLOCK)
    {
      // Reached only while still locked, because the learned case returns early above.
      Unlock();
      TutorialManager.Instance.ShowHand("VIDEOTUBER");
    }


  }

  // Update is called once per frame
  void Update()
  {
    if (!this.Inited) return;

    // Update the bar
    UpdateMyClickerDataBar();

    // Check if is already unlocked
    if (!this.IsUnlocked) return;

    // Update diamonds display
    ToolBox.GameObject_SetActive(this.containerCollect, this.qtyDiamondsToCollect > 0);
    txtQtyCollect.text = this.qtyDiamondsToCollect.ToString();

    this.StartWorking();
  }
}
