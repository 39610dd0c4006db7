/*
 * Plays multi-part dialog texts. StartText turns '*' into line breaks, splits the text on '|' and
 * shows one part at a time, and each OnTapContinue moves to the next part. A tap on the last part
 * invokes OnTutorialWatched. Start subscribes FinishTutorial to that delegate to hide the dialog,
 * and each ShowTutorial_ method adds a handler that saves a flag through TotSaver, logs an event
 * and unsubscribes itself. Initialize has to run before AddHand or ShowHand, because it creates
 * the hand dictionary and loads the flags.
 */
using Fyber;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public delegate void OnTutorialWatched_Delegate();
    /// <summary>
    /// This is a multicast delegate. FinishTutorial is added in Start, so it runs before the
    /// handlers that the tutorials add later.
    /// </summary>
    public OnTutorialWatched_Delegate OnTutorialWatched;

    public static TutorialManager Instance;
    public GameObject Container;
    public AudioClip[] sfxMasterVoices;
    public TextMeshPro txtDialog;
    public tk2dSprite spDialogGlobe;
    public tk2dSpriteAnimator animGuyTalking;
    public BoxCollider CollOnTap;
    public GameObject ArrowsSignal;

    /// <summary>
    /// Within each entry, '|' separates the parts shown one per tap and '*' becomes a line break.
    /// For example, entry 7 yields two parts, and the first part has a line break.
    /// </summary>
    public static string[] ALL_TUTORIAL_TEXTS = new string[]
    {
        "You are ready now. ey friend!*This is just a text I'm using for testing.|You should not been ready this...|I hope you have a great day",

        "You're ready now to walk the path of a Real Master.|Your goal?|The complete domination of all the Clickers in the Universe.|Even I could not do it,*but I have a good feeling with you, Grasshopper.|By the moment, you don't have a single Clicker Game activated..|Let's start by farming some money and experience.|How?|Doing Clicks of course!|Well.. taps, you got the point.",

        "Congrats!**You have now your first clicker activated!|This is its details window.**Here you can check info and buy Minions|What Minions are?|Easy question!**Minions grant autocollect to your Clicker Games.|So, you can close the game and still earn profits for this clicker.|They Also grants buffs to the owner clicker for Speed, Profits and  Upgrade Cost.| I will provide more info when you buy the first Minion..|..Keep profitting!",

        "You are ready for the next step, Grasshopper.|This is the secret art of Prestige.|Here, you can reset your progress and restart with new amazing buffs and multipliers.|You can also earn PowerCards, Fragments and Points for your Team.|On each reset, you become more and more powerful!|Use this great technique to reach and unlock harder Clickers and Minions!",

        "Well Done GrassHopper,**You've unlocked PowerCards!|PowerCards are a truly amazing tool for improving your profits.|With them you can empower your skills.*That's why they're called ''Power''Cards.|...|.....|...........|Well.. you can buy PowerCards with Diamonds, earn them in Daily Rewards..|..or sometimes get some when you do a great Prestige.|Go catch them all!",

        "Now that you learned the technique of Prestige, you are ready for Teams.|You can join to a Team now.|Everytime you do a Prestige, you will add Points to your Team.|Your Team will compete daily and you will earn prizes depending on its final position.|What? If you can change from one Team to Another?.|Sure you can.*But, it will cost Diamonds!|So, be loyal and ask friends to join your Team instead!",

        "Here you can check Tournaments Status.|This leaderboard indicates the positions of teams for the current tournament.|When the tournament finishes, you can come here to collect your bounty.|But be careful!*Bounties don't stack!|If you don't come in time and collect last tournament's bounty you will miss it.",

        "Welcome Grasshopper.*I'm the last Grand Idle Master of Clickers and I will guide you in your first steps here.|First of all, you will need a name.",
    };

    string CurrentShowingText;
    string[] TextByParts;
    /// <summary>
    /// Holds the index into TextByParts of the part now shown.
    /// </summary>
    int CurrentTextPartIndex;
    Dictionary<string, FXHelpHand> AllHands;

    /// <summary>
    /// These flags are loaded in Initialize. When one is set, the matching ShowTutorial_ method
    /// returns without showing anything.
    /// </summary>
    bool PopUpOneClickerGameAlreadyShown;
    bool PopUpOnePrestigeShown;
    public bool TutorialTeamsShown;
    bool TutorialTournamentsShown;

    /// <summary>
    /// StopHand_Hello hides hand "1" only while this id is "1".
    /// </summary>
    string ShowingHandId = string.Empty;

    public tk2dSpriteAnimator animMasterLee;

    private void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        Debug.Log("INIT TUTORIAL MANAGER");

        // Initialize replaces the dictionary, so hands added before it are dropped.
        AllHands = new Dictionary<string, FXHelpHand>();

        PopUpOneClickerGameAlreadyShown = TotSaver.LoadBoolean("PopUpOneClickerGameAlreadyShown", true);
        PopUpOnePrestigeShown = TotSaver.LoadBoolean("PopUpOnePrestigeShown", true);
        TutorialTeamsShown = TotSaver.LoadBoolean("TutorialTeamsShown", true);
        TutorialTournamentsShown = TotSaver.LoadBoolean("TutorialTournamentsShown", true);

        // The dispatch comes after the flags are loaded, so listeners see the saved state.
        GlobalEventsDispatcher.Instance.Dispatch_On_TutorialManagerInit();
    }

    void Start ()
    {
        Container.SetActive(false);
        CollOnTap.enabled = false;
        OnTutorialWatched += FinishTutorial;
    }

    void PlayAnimTalk()
    {
        animMasterLee.Play();
    }

    public void AddHand(FXHelpHand Hand)
    {
        // Dictionary.Add throws on a duplicate ID_TUTORIAL, and the indexers below throw on an
        // unknown id.
        AllHands.Add(Hand.ID_TUTORIAL, Hand);
    }
    public void ShowHand(string IdTutorial)
    {
        AllHands[IdTutorial].ShowEffect();
    }
    public void HideHand(string IdTutorial)
    {
        AllHands[IdTutorial].Hide();
    }

    public void OnTapContinue()
    {
        // The collider stays off until the next part is shown, so taps during the delay can't skip
        // parts.
        CollOnTap.enabled = false;
        // With 3 parts, taps at index 0 and 1 advance the text, and the tap at index 2 finishes
        // the tutorial.
        if (CurrentTextPartIndex >= TextByParts.Length - 1)
        {
            OnTutorialWatched();
            return;
        }
        ArrowsSignal.SetActive(false);
        CurrentTextPartIndex++;
        txtDialog.text = string.Empty;

        Invoke("ShowTextNextPart", 0.2f);
    }

    void FinishTutorial()
    {
        Container.SetActive(false);
    }

    public void StartText(string Text)
    {
        Container.SetActive(true);
        ArrowsSignal.SetActive(false);
        CurrentShowingText = Text;
        // The text is split after the '*' replacement. For example, "A*B|C" becomes "A\nB" and
        // "C".
        CurrentShowingText = Text.Replace('*', '\n');
        TextByParts = CurrentShowingText.Split('|');

        CurrentTextPartIndex = 0;

        txtDialog.text = string.Empty;
        // The first part appears after 0.5 seconds.
        Invoke("ShowTextNextPart", 0.5f);
    }

    void ShowTextNextPart()
    {
        PlayAnimTalk();
        // Taps are accepted only while a part is on screen.
        CollOnTap.enabled = true;
        txtDialog.text = TextByParts[CurrentTextPartIndex];
        // Random.Range with ints excludes its maximum, so any clip index can be picked, but the
        // array needs at least one clip.
        SoundManager.Instance.PlaySound(sfxMasterVoices[UnityEngine.Random.Range(0, sfxMasterVoices.Length)], 50);

        // The arrows appear 0.4 seconds after each part, and the next tap hides them again.
        Invoke("ShowArrows", 0.4f);
    }

    void ShowArrows()
    {
        ArrowsSignal.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
		
	}

    /////////////////////////////////////////////////////////////////////////////
    // TUTORIALS TRIGGERS
    public void ShowTutorial_Hello()
    {
        StartText(ALL_TUTORIAL_TEXTS[1]);
        // A handler stays subscribed until the dialog finishes. If another tutorial starts before
        // then, both handlers run when that dialog ends.
        OnTutorialWatched += ShowHand_Hello;
    }

    public void ShowHand_Hello()
    {
        // The handler unsubscribes itself first, so hand "1" is shown only after this one dialog.
        OnTutorialWatched -= ShowHand_Hello;
        ShowingHandId = "1";
        AllHands["1"].ShowEffect();
    }
    public void StopHand_Hello()
    {
        if (ShowingHandId != "1") return;
        AllHands["1"].Hide();
    }

    //////////////////////////////////////////////////////////////////////////////
    public void ShowTutorial_ClickerPopUp()
    {
        if (PopUpOneClickerGameAlreadyShown)
            return;

        Debug.Log("--- TUTORIAL FIRST TIME CLICKER POPUP");

        PlayFabManager.Instance.LogEvent("TutorialStarted_ClickerPopUp", null);
        OnTutorialWatched += OnFinishedTutorial_ClickerPopUp;
        StartText(ALL_TUTORIAL_TEXTS[2]);
    }

    void OnFinishedTutorial_ClickerPopUp()
    {
        Debug.Log("--- TUTORIAL FIRST TIME CLICKER POPUP *** FINISHED");
        // Hand "3" has to be registered through AddHand, or the lookup throws.
        Instance.HideHand("3");
        PlayFabManager.Instance.LogEvent("TutorialFinished_OneclickerPopUp", null);

        PopUpOneClickerGameAlreadyShown = true;
        TotSaver.SaveBoolean("PopUpOneClickerGameAlreadyShown", true);
        OnTutorialWatched -= OnFinishedTutorial_ClickerPopUp;

        // SaveKeys runs after SaveBoolean so the flag is persisted.
        TotSaver.SaveKeys();
    }

    //////////////////////////////////////////////////////////////////////////////
    public void ShowTutorial_PrestigePopUp()
    {
        if (PopUpOnePrestigeShown)
            return;

        PlayFabManager.Instance.LogEvent("TutorialStarted_PrestigePopUp", null);
        Debug.Log("--- TUTORIAL FIRST TIME PRESTIGE POPUP");
        OnTutorialWatched += OnFinishedTutorial_PrestigePopUp;
        StartText(ALL_TUTORIAL_TEXTS[3]);
    }

    public void OnFinishedTutorial_PrestigePopUp()
    {
        Debug.Log("--- TUTORIAL FIRST TIME CLICKER PRESTIGE *** FINISHED");

        PlayFabManager.Instance.LogEvent("TutorialFinished_PrestigeClickerPopUp", null);

        PopUpOnePrestigeShown = true;
        TotSaver.SaveBoolean("PopUpOnePrestigeShown", true);
        OnTutorialWatched -= OnFinishedTutorial_PrestigePopUp;

        TotSaver.SaveKeys();
    }

    //////////////////////////////////////////////////////////////////////////////
    public void ShowTutorial_PowerCards()
    {
        // No flag is checked here, so each call shows the PowerCards text again.
        PlayFabManager.Instance.LogEvent("TutorialStarted_PowerCards", null);
        OnTutorialWatched += OnFinishedTutorial_PowerCards;
        StartText(ALL_TUTORIAL_TEXTS[4]);
    }
    public void OnFinishedTutorial_PowerCards()
    {
        Debug.Log("--- TUTORIAL FIRST TIME CLICKER PRESTIGE *** FINISHED");
        TotSaver.SaveBoolean("FirstTime_PanelCards", false);
        PlayFabManager.Instance.LogEvent("TutorialFinished_PowerCards", null);
        OnTutorialWatched -= OnFinishedTutorial_PowerCards;

        TotSaver.SaveKeys();
    }

    //////////////////////////////////////////////////////////////////////////////
    public void ShowTutorial_HelloFriend()
    {
        // No finish handler is added here, so only FinishTutorial runs when this text ends.
        PlayFabManager.Instance.LogEvent("TutorialStarted_HelloFriend", null);
        StartText(ALL_TUTORIAL_TEXTS[7]);
    }

    //////////////////////////////////////////////////////////////////////////////
    public void ShowTutorial_Teams()
    {
        if (TutorialTeamsShown)
            return;

        PlayFabManager.Instance.LogEvent("TutorialStarted_Teams", null);
        OnTutorialWatched += OnFinishedTutorial_Teams;
        StartText(ALL_TUTORIAL_TEXTS[5]);
    }
    void OnFinishedTutorial_Teams()
    {
        Debug.Log("--- TUTORIAL TEAMS *** FINISHED");

        TutorialTeamsShown = true;
        TotSaver.SaveBoolean("TutorialTeamsShown", true);

        PlayFabManager.Instance.LogEvent("TutorialFinished_Teams", null);
        OnTutorialWatched -= OnFinishedTutorial_Teams;
        TotSaver.SaveKeys();
    }

    public void ShowTutorial_Tournaments()
    {
        if (TutorialTournamentsShown)
            return;

        PlayFabManager.Instance.LogEvent("TutorialStarted_Tournaments", null);
        OnTutorialWatched += OnFinishedTutorial_Tournaments;
        StartText(ALL_TUTORIAL_TEXTS[6]);
    }
    void OnFinishedTutorial_Tournaments()
    {
        Debug.Log("--- TUTORIAL TEAMS *** FINISHED");

        TutorialTournamentsShown = true;
        TotSaver.SaveBoolean("TutorialTournamentsShown", true);

        PlayFabManager.Instance.LogEvent("TutorialFinished_Tournaments", null);
        OnTutorialWatched -= OnFinishedTutorial_Tournaments;

        TotSaver.SaveKeys();
    }

    //////////////////////////////////////////////////////////////////////////////
}
