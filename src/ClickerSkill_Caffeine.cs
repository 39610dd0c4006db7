/*
 * Runs the coffee-card skill for one clicker. While locked, each seagull tap on an owned clicker
 * counts toward QTY_SEAGULLS_TO_TAP, and reaching it unlocks the skill and starts the loop. Once
 * working, Update counts down to a card notification. Tapping it opens three cards; picking one
 * flips them to reveal a randomly mapped flavor, and Thanks scales the game speed multiplier for a
 * duration, then restores it and waits for the next notification. bIsTimeSpeededUp and
 * bIsWaitingForNotif decide which countdown Update runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class ClickerSkill_Caffeine : ClickerSkillBase
{
    public static ClickerSkill_Caffeine Instance;
    public static int QTY_SEAGULLS_TO_TAP = 10;
    public static string[] CARD_TITLES = { "CANDIES LATTE", "ULTRA DARK SPECIAL", "CLICKERS MACCHIATO" };
    /// <summary>
    /// Indexed by flavor number 0–2, parallel to CARD_TITLES, CARDS_MUSIC_ACCEL_POWER and
    /// CARD_IMAGES_NAME.
    /// </summary>
    public static double[] CARD_ACCELS = { 1.5f, 2f, 2.5f };
    public static float[] CARDS_MUSIC_ACCEL_POWER = { 1.2f, 1.5f, 1.9f };
    public static string[] CARD_IMAGES_NAME = { "CoffeeCard_01", "CoffeeCard_02", "CoffeeCard_03" };

    /// <summary>
    /// Base effect length in seconds, before boosts and the skill multiplier.
    /// </summary>
    public double EFFECT_DURATION = 10.0f;


    
    public AudioClip sfxFlipCard;
    public GameObject goNotifCard;
    public GameObject goPopupCards; 

    public TMPro.TextMeshPro txtChooseYourCoffeeFlavor;
    public GameObject[] CardsObjects;
    List<TotInitialTransform> CardsInitialTransforms;
    public tk2dSprite[] CardsFrontSprites;
    public GameObject goContainerDataAfterFlip;
    public TMPro.TextMeshPro txtCardTitle;
    public TMPro.TextMeshPro txtCardEffect;
    public GameObject ContainerInfoEffect;

    public tk2dUIProgressBar progressBar;
    public TMPro.TextMeshPro txtEffectValue;

    
    /// <summary>
    /// Flavor index (0–2) of the picked card, or -1 before the first pick.
    /// </summary>
    int SelectedCardNumber;
    public bool bIsTimeSpeededUp = false;
    public bool bIsWaitingForNotif = false;

    public double dTimeToNotif;
    public double dCurrentTotalTime;
    public double dETASpeededTime;

    /// <summary>
    /// Maps an on-screen card position (0–2) to a flavor index. It is reshuffled on each pick and
    /// at the end of each effect.
    /// </summary>
    public List<int> RealPosShuffled;
    /// <summary>
    /// Position of the picked card, or -1 when none is picked. OnCard_Selected ignores taps while
    /// it is set.
    /// </summary>
    int RealPosSelected;

    public double TotalCollected;

    public double CoffeeSeagullsDone;

    double AccelerationValue;

    void Awake()
    {
        Instance = this;
        SelectedCardNumber = -1;
        RealPosSelected = -1;
        // The key must match the one saved in OnClick_CardNotif, spelling included.
        TotalCollected = TotSaver.LoadDouble("CoffeCardsCollcted", true, 0);

        CardsInitialTransforms = new List<TotInitialTransform>();

        ContainerInfoEffect.SetActive(false);

        // Defaults to -1500 when nothing is saved, so the skill would need 10 - (-1500) = 1510
        // taps. DoWhenClickerDiscovered resets it to 0, which leaves 10.
        CoffeeSeagullsDone = TotSaver.LoadDouble("CoffeeSeagullsDone", true, -1500);

        // Assumes exactly three card objects, whose starting transforms are restored each time the
        // popup opens.
        for (int i = 0; i < 3; i++)
        {
            CardsInitialTransforms.Add(new TotInitialTransform(CardsObjects[i].transform));
        }
        
    }

    void Start()
    {

        GlobalEventsDispatcher.Instance.On_SeagullTapped += OnSeagullTapped;
         LoadUnlocked();
    }

    public override void DoWhenClickerDiscovered()
    {
        base.DoWhenClickerDiscovered();

        CoffeeSeagullsDone = 0;
        TotSaver.SaveDouble("CoffeeSeagullsDone", CoffeeSeagullsDone);
    }

    /// <summary>
    /// The first notification comes after 5–14 seconds (the int maximum is excluded), and the
    /// position-to-flavor map starts as identity.
    /// </summary>
    public override void StartWorking()
    {
        base.StartWorking();

        if (!IsUnlocked)
        {
            return;
        }


        bIsWaitingForNotif = true;
        bIsTimeSpeededUp = false;
        dETASpeededTime = 0;
        dTimeToNotif = UnityEngine.Random.Range(5, 15);
        RealPosShuffled = new List<int>(){0,1,2};
    }

    /// <summary>
    /// Taps are counted only while the skill is locked and the clicker is owned (LevelOwned at
    /// least 1).
    /// </summary>
    public void OnSeagullTapped()
    {
        if (IsUnlocked)
        {
            return;
        }
        if(MyClickerGame.LevelOwned < 1)
        {
            return;
        }

        CoffeeSeagullsDone++;
        TotSaver.SaveDouble("CoffeeSeagullsDone", CoffeeSeagullsDone);

        // Example: with 9 taps done, this tap makes 10 and leaves 0, so the skill unlocks and
        // starts working.
        double ETAToUnlock = QTY_SEAGULLS_TO_TAP - CoffeeSeagullsDone;

        if(ETAToUnlock <= 0)
        {
            Unlock();
            StartWorking();
        }
    }

    /// <summary>
    /// Resetting RealPosSelected lets a new pick through. The cards' transforms and rotations are
    /// restored because the previous flip rotated, moved and scaled them.
    /// </summary>
    public void OnClick_CardNotif()
    {
        RealPosSelected = -1;

        // The skill info popup is shown only on the first card ever collected.
        if(TotalCollected == 0)
        {
            ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame, true);
        }

        TotalCollected++;
        TotSaver.SaveDouble("CoffeCardsCollcted", TotalCollected);

        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("Qty", TotalCollected);
        PlayFabManager.Instance.LogEvent("CoffeeCards_Collected");

        for (int i = 0; i < 3; i++)
        {
            CardsObjects[i].SetActive(true);
            CardsInitialTransforms[i].Reset_T_ToOriginal();
            CardsObjects[i].transform.localRotation = new Quaternion();
        }

        AdsManager.Instance.ShowBanner(); //Show admob banner

        txtChooseYourCoffeeFlavor.gameObject.SetActive(true);

        goContainerDataAfterFlip.SetActive(false);
        goNotifCard.SetActive(false);
        goPopupCards.SetActive(true);
    }

    public void OnCard_Selected(tk2dUIItem _CardClickedItem)
    {
        if(RealPosSelected != -1)
        {
            return;
        }

        txtChooseYourCoffeeFlavor.gameObject.SetActive(false);

        // The position comes from the parent object's name, after its first underscore; for
        // example, "Card_2" gives 2.
        RealPosSelected = int.Parse(_CardClickedItem.transform.parent.gameObject.name.Split('_')[1]);

        TotBox.Instance.Shuffle(ref RealPosShuffled);
        TotBox.Instance.Shuffle(ref RealPosShuffled);
        TotBox.Instance.Shuffle(ref RealPosShuffled);
        TotBox.Instance.Shuffle(ref RealPosShuffled);

        // Because the map is shuffled after the tap, the flavor does not depend on which position
        // was tapped.
        SelectedCardNumber = RealPosShuffled[RealPosSelected];

        StartCoroutine("TurnCards");
    }
    /// <summary>
    /// The picked card flips first. The front sprites are assigned for all three cards, then the
    /// others flip and are hidden. The picked card moves to the middle card's position, is scaled
    /// up twice, and its effect text is shown.
    /// </summary>
    IEnumerator TurnCards()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.RotateTo(CardsObjects[RealPosSelected], iTween.Hash("y", 180, "islocal", true, "time", 0.2f));
        SoundManager.Instance.PlaySound(sfxFlipCard);

        for (int i = 0; i < 3; i++)
        {
            CardsFrontSprites[i].SetSprite(CARD_IMAGES_NAME[RealPosShuffled[i]]);
        }

        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 3; i++)
        {
            if(i != RealPosSelected)
                iTween.RotateTo(CardsObjects[i], iTween.Hash("y", 180, "islocal", true, "time", 0.3f));
        }

        SoundManager.Instance.PlaySound(sfxFlipCard);
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < 3; i++)
        {
            if (i != RealPosSelected)
                CardsObjects[i].SetActive(false);
        }

        iTween.MoveTo(CardsObjects[RealPosSelected], CardsObjects[1].transform.position, 0.2f);
        iTween.ScaleBy(CardsObjects[RealPosSelected], new Vector3(2, 2, 1), 0.5f);
        yield return new WaitForSeconds(0.3f);
        txtCardTitle.text = CARD_TITLES[SelectedCardNumber];

        goContainerDataAfterFlip.SetActive(true);

        // Example: 4 boosts done and a multiplier of 1 give (10 + 4 × 1.5) × 1 = 16 seconds.
        dETASpeededTime = EFFECT_DURATION + MyClickerGame.Qty_Boosts_Done * 1.5;
        dETASpeededTime *= ClickersBoost_Data.Instance.GetCurrent_Skill_Multiplier(MyClickerGame);
        dCurrentTotalTime = dETASpeededTime;

        txtCardEffect.text = "Time Speed x" + CARD_ACCELS[SelectedCardNumber]+" during " + dCurrentTotalTime.ToString("F1")+" seconds";
    }

    public void ShowCardNotif()
    {
        bIsWaitingForNotif = false;
        goNotifCard.SetActive(true);
    }

    /// <summary>
    /// The effect starts here, not when the card is revealed.
    /// </summary>
    public void OnClick_Thanks()
    {
         StartAccelerationTime();

         goPopupCards.SetActive(false);

         AdsManager.Instance.HideBanner();

         GlobalEventsDispatcher.Instance.Dispatch_EventFor_SpecialSkill(MyClickerGame);
    }

    void StartAccelerationTime()
    {
        AchievementsManager.Instance.RegisterValue(EAchievementType.COFFEE_CARDS, 1, true);

        // The reciprocal is stored so StopAccelerationTime can divide by exactly the same factor.
        // Example: card 2, at 2.5, multiplies the speed multiplier by 0.4.
        AccelerationValue = 1.0 / CARD_ACCELS[SelectedCardNumber];
        GameLogic.Instance.GlobalMultiplierUntilClose_Speed *= AccelerationValue;
        txtEffectValue.text = "Time x" + CARD_ACCELS[SelectedCardNumber].ToString();
        SoundManager.Instance.AccelerateMusic(CARDS_MUSIC_ACCEL_POWER[SelectedCardNumber]);
        bIsTimeSpeededUp = true;
        ContainerInfoEffect.SetActive(true);
    }

    /// <summary>
    /// Undoes StartAccelerationTime, then waits 40–59 seconds before the next notification.
    /// RealPosSelected is cleared.
    /// </summary>
    void StopAccelerationTime()
    {
        ContainerInfoEffect.SetActive(false);
        bIsTimeSpeededUp = false;
        bIsWaitingForNotif = true;
        SoundManager.Instance.AccelerateMusic(1.0f);
        RealPosSelected = -1;

        GameLogic.Instance.GlobalMultiplierUntilClose_Speed /= AccelerationValue;
        dTimeToNotif = UnityEngine.Random.Range(40, 60);

        TotBox.Instance.Shuffle(ref RealPosShuffled);
        TotBox.Instance.Shuffle(ref RealPosShuffled);
        TotBox.Instance.Shuffle(ref RealPosShuffled);
        TotBox.Instance.Shuffle(ref RealPosShuffled);
    }

    /// <summary>
    /// Rewritten every frame. While locked, it shows the taps still needed, e.g. "Tap  3 more
    /// SpaceGulls…" after 7 taps.
    /// </summary>
    void UpdateMyClickerDataBar()
    {
        if (IsUnlocked)
        {
            MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
        }
        else
        {
            double ETAToUnlock =  QTY_SEAGULLS_TO_TAP - CoffeeSeagullsDone;
            txtRequirementDescription = "Tap  " + ETAToUnlock + " more SpaceGulls to Learn Skill";

            MyClickerGame.txt_SpecialSkillInfo.text = txtRequirementDescription;
        }
    }

    /// <summary>
    /// Nothing runs until Initialize has set Inited, and the countdowns run only once the skill is
    /// unlocked.
    /// </summary>
    void Update()
    {
        if (!Inited)
        {
            return;
        }

        UpdateMyClickerDataBar();

        if (!IsUnlocked)
        {
            return;
        }

        UpdateMyClickerDataBar();

        if (bIsTimeSpeededUp)
        {
            dETASpeededTime -= Time.deltaTime;
            // Shows the remaining fraction, e.g. 8 of 16 seconds left gives 0.5.
            progressBar.Value = (float)(dETASpeededTime / dCurrentTotalTime);
            if (dETASpeededTime < 0)
            {
                StopAccelerationTime();
            }
        }
        else if (bIsWaitingForNotif)
        {
            dTimeToNotif -= Time.deltaTime;
            if (dTimeToNotif < 0)
            {
                // ShowCardNotif clears bIsWaitingForNotif, so this countdown stops until the next
                // effect ends.
                ShowCardNotif();
            }
        }
    }
}
