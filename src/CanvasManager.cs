/*
 * Builds and refreshes the stack of on-screen info bars that list active buffs, and plays the
 * player level-up effects and the skin animation. Awake publishes the instance through a static
 * field. Initialize must then be called from elsewhere to set up the floating phones and create
 * the seven bars. Only after it sets Inited does FixedUpdate start rebuilding the bar texts each
 * physics step. Each refresh reads remaining times and multipliers from GameLogic's reward manager
 * and from TapManager, fills bars from index zero in a fixed order, and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CanvasManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so other scripts reach this manager through it; if two instances exist, the
    /// last one to wake is kept.
    /// </summary>
    public static CanvasManager Instance;
    /// <summary>
    /// Stays false until Initialize finishes, which keeps FixedUpdate from touching the bar lists
    /// before they exist.
    /// </summary>
    bool Inited;

    public GameObject GlobalBlackOverlay;
    public OneInfoBar prefabCanvasInfoBar;
    public Transform tInfoBarsContainer;
    /// <summary>
    /// Local position of the first bar inside the container; each following bar sits 0.27 higher.
    /// </summary>
    Vector3 InitialInfoBarPos = new Vector3(-0.45f, 4.49f, 0);
    public List<OneFloatingPhone> FloatingPhones;
    public List<OneInfoBar> AllInfoBars;
    /// <summary>
    /// Initialize fills this with one empty string per bar; UpdateInfoBars writes straight to the
    /// bars' text instead of using it.
    /// </summary>
    List<string> TextForBars;

    public ArrowLeveling[] LevelUpPlayerArrows;
    public ParticleSystem fxLevelUpPlayer;

    public tk2dSpriteAnimator CharacterSkinAnimator;


    private void Awake()
    {
        Instance = this;

    }

    public void Initialize()
    {
        Debug.Log("op?");
        foreach (var phone in FloatingPhones)
        {
            phone.Initialize();
        }

        AllInfoBars = new List<OneInfoBar>();
        TextForBars = new List<string>();

        // One bar for each kind of buff line below, so all seven can show at once.
        for (int i = 0; i < 7; i++)
        {
            OneInfoBar InfoBar = Instantiate(prefabCanvasInfoBar);
            InfoBar.transform.SetParent(tInfoBarsContainer);
            // Bar i sits 0.27 above the one before it, so bar 3 lands at y = 4.49 + 3 × 0.27 =
            // 5.30.
            InfoBar.transform.localPosition = new Vector3(InitialInfoBarPos.x, InitialInfoBarPos.y + i * 0.27f, 0);
            AllInfoBars.Add(InfoBar);
            TextForBars.Add(string.Empty);
        }

        // Kept stopped until ShowLevelUpPlayer plays it.
        fxLevelUpPlayer.Stop();

        Inited = true;
    
        Debug.Log("Canvas Manager Inited");
    }

    void FixedUpdate()
    {
        if (!Inited) return;

        UpdateInfoBars();
    }

    public void ShowLevelUpPlayer()
    {
        foreach (var A in LevelUpPlayerArrows)
        {
            A.ShowEffect();
        }

        fxLevelUpPlayer.Play();
    }

    /// <summary>
    /// Rebuilds every bar from scratch on each call. activeBars counts the bars filled so far and
    /// is also the index of the next free one, so visible bars are always packed from index zero in
    /// the order below.
    /// </summary>
    void UpdateInfoBars()
    {
        int activeBars = 0;
        bool HadNatsBuffTag;
        bool HadPerkTag;
        string NatsActiveContent;
        string PerkActiveContent;

        HadNatsBuffTag = false;
        HadPerkTag = false;
        NatsActiveContent = string.Empty;
        // The perk text starts with its label, while the Nats text starts empty and has its parts
        // joined with " / ".
        PerkActiveContent = "Active Perks: ";

        //NatsAds
        if (GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime > 0)
        {
            // Shows whichever is larger, the configured Nats profit multiplier or the current ad
            // profit multiplier.
            double ProfitMultiplierGlobal = Math.Max(ConfigFile.NATS_PROFITS_MULT, GameLogic.Instance.ManagerRewards.CurrentAds_ProfitMultiplier);
            NatsActiveContent += "NatsProfit x" + ToolBox.FormatTo_2Decimal_Or_Whole(ProfitMultiplierGlobal);
            HadNatsBuffTag = true;
        }

        if (GameLogic.Instance.ManagerRewards.NatsBuff_Time_RemainingTime > 0)
        {
            if (HadNatsBuffTag) NatsActiveContent += " / ";
            else HadNatsBuffTag = true;

            // A time multiplier below 1 means faster, so the smaller value is taken and then
            // inverted for display as a speed factor.
            double MultiplierGlobal = Math.Min(ConfigFile.NATS_TIME_MULTIPLIER, GameLogic.Instance.ManagerRewards.CurrentAds_TimeMultiplier);
            MultiplierGlobal = 1.0 / MultiplierGlobal;
            // Fractions of 0.09 or less are dropped. For example, 1 / 0.33 = 3.03 shows as 3,
            // while 1 / 0.3 = 3.33 keeps its fraction.
            MultiplierGlobal = (MultiplierGlobal - Math.Truncate(MultiplierGlobal) > 0.09) ? MultiplierGlobal : Math.Floor(MultiplierGlobal);
            NatsActiveContent += "NatsSpeed x" + ToolBox.FormatTo_2Decimal_Or_Whole(MultiplierGlobal);
        }

        if (GameLogic.Instance.ManagerRewards.NatsBuff_Costs_RemainingTime > 0)
        {
            if (HadNatsBuffTag) NatsActiveContent += " / ";
            else HadNatsBuffTag = true;

            // A lower cost multiplier is the better deal, so the smaller of the two values is
            // shown.
            double CostsMultiplier = Math.Min(ConfigFile.NATS_COSTS_MULTIPLIER, GameLogic.Instance.ManagerRewards.CurrentAds_CostMultiplier);
            NatsActiveContent += "NatsCosts x" + ToolBox.FormatTo_2Decimal_Or_Whole(CostsMultiplier);
        }

        // All active Nats buffs share this single bar.
        if (HadNatsBuffTag)
        {
            AllInfoBars[activeBars].txtInfo.text = NatsActiveContent;
            AllInfoBars[activeBars].spIcon.SetSprite("Icon_Ad 1");
            activeBars++;
        }

        //Perks, 24hs limited
        if (GameLogic.Instance.ManagerRewards.Perk_24hs_x2_RemainTime > 0)
        {
            HadPerkTag = true;
            PerkActiveContent += "Profit x2 ";
        }

        if (GameLogic.Instance.ManagerRewards.Perk_24hs_x4_RemainTime > 0)
        {
            if (HadPerkTag) PerkActiveContent += "/";
            else HadPerkTag = true;
            PerkActiveContent += "Profit x4 ";
        }

        if (GameLogic.Instance.ManagerRewards.Perk_24hs_x7_RemainTime > 0)
        {
            if (HadPerkTag) PerkActiveContent += "/";
            else HadPerkTag = true;
            PerkActiveContent += "Profit x7 ";
        }
        // The three perk tiers likewise share one bar, joined with "/".
        if (HadPerkTag)
        {
            AllInfoBars[activeBars].txtInfo.text = PerkActiveContent;
            AllInfoBars[activeBars].spIcon.SetSprite("Bag_Money");
            activeBars++;
        }
        //Daily rewards
        if (GameLogic.Instance.ManagerRewards.DailyReward_x2_RemainTime > 0)
        {
            // The seconds become a TimeSpan so its Hours, Minutes and Seconds parts print as
            // hh:mm:ss; 3725 seconds shows as 01:02:05.
            TimeSpan t = TimeSpan.FromSeconds(GameLogic.Instance.ManagerRewards.DailyReward_x2_RemainTime);

            AllInfoBars[activeBars].txtInfo.text = "DailyRewards Profit x2 Activated for " + string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
            AllInfoBars[activeBars].spIcon.SetSprite("Bag_Money");

            activeBars++;
        }


        //SpaceGull BoostProfit
        if (GameLogic.Instance.ManagerRewards.AdSeagull_BoostProfitTime > 0)
        {
            // The boost multiplier prints with default formatting, while the remaining time prints
            // with two decimals.
            AllInfoBars[activeBars].txtInfo.text = "SpaceGull BoostClickers x" + GameLogic.Instance.ManagerRewards.AdSeagull_BoostProfitMultiplier + " "
                + GameLogic.Instance.ManagerRewards.AdSeagull_BoostProfitTime.ToString("F2") + " secs/remaining";
            AllInfoBars[activeBars].spIcon.SetSprite("Icon_Seagull");
            activeBars++;
        }

        //SpaceGull power
        if (GameLogic.Instance.ManagerRewards.AdSeagull_TapPowerTime > 0)
        {
            AllInfoBars[activeBars].txtInfo.text = "SpaceGull Tap x" + GameLogic.Instance.ManagerRewards.AdSeagull_TapPowerMultiplier.ToString("F2") + " "
                + GameLogic.Instance.ManagerRewards.AdSeagull_TapPowerTime.ToString("F2") + " secs/remaining";
            AllInfoBars[activeBars].spIcon.SetSprite("Icon_Seagull");
            activeBars++;
        }

        //Perk Auto holding
        if (GameLogic.Instance.ManagerRewards.Perk_Hold_TapPower_1hs_Time > 0)
        {
            TimeSpan t = TimeSpan.FromSeconds(GameLogic.Instance.ManagerRewards.Perk_Hold_TapPower_1hs_Time);

            AllInfoBars[activeBars].txtInfo.text = "Perk HoldAutoTaps " + string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
            AllInfoBars[activeBars].spIcon.SetSprite("TapHoldPower_Ico");
            activeBars++;
        }
        else
        {
            // Tap power
            if (TapManager.Instance.PowerUp_Holding_RemainingTime > 0)
            {
                AllInfoBars[activeBars].txtInfo.text = "Hold to AutoTaps " + TapManager.Instance.PowerUp_Holding_RemainingTime.ToString("F2") + " secs/remaining";
                AllInfoBars[activeBars].spIcon.SetSprite("TapHoldPower_Ico");
                activeBars++;
            }
        }
        if (GameLogic.Instance.ManagerRewards.Circus_RemainingTime > 0)
        {
            TimeSpan t = TimeSpan.FromSeconds(GameLogic.Instance.ManagerRewards.Circus_RemainingTime);

            AllInfoBars[activeBars].txtInfo.text = "Festival Multiplier  " + GameLogic.Instance.ManagerRewards.Circus_Multiplier.ToString("F2")
                    + " Finish in: " + string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
            AllInfoBars[activeBars].spIcon.SetSprite("Circus_Icon");
            activeBars++;
        }


        // Turns on exactly the first activeBars bars and turns off the rest, so bars filled on an
        // earlier call but not this one disappear.
        for (int i = 0; i < 7; i++)
        {
            if (i < activeBars) AllInfoBars[i].gameObject.SetActive(true);
            else AllInfoBars[i].gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Plays the animation clip named by the selected skin's ImageName.
    /// </summary>
    public void UpdateSkin()
    {
      CharacterSkinAnimator.Play(SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName);

    }

}
