/*
 * Drives an intro cutscene that stops at fixed points and waits for a tap before going on.
 * OnClick_StartAnimation starts playback. Each OnFinish_StepN pauses the cutscene, sets Paused and
 * enables the tap collider. OnClick then advances Step and resumes through the matching
 * OnClick_StepN. OnFinish_Step4 ends the sequence and destroys the object.
 */
using UnityEngine;
using CinemaDirector;

public class CutManager_Initial : MonoBehaviour {

    public static CutManager_Initial Instance;

    /// <summary>
    /// Counts taps. It is 1 once the animation has started, and 2 to 4 select which resume handler
    /// OnClick runs.
    /// </summary>
    private int Step = 0;

    public Cutscene cut_Initial;


    public GameObject All_Cinematic_Container;
    public GameObject cont_tap;

    public Collider collNextStep;

    /// <summary>
    /// Set only while the cutscene waits for a tap. OnClick ignores taps while it is false.
    /// </summary>
    bool Paused;

    // Use this for initialization
    void Awake () {
        Instance = this;
    }

    void Start () {

        All_Cinematic_Container.SetActive(true);
        Step = 0;

        Paused = true;
        collNextStep.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        
	}


  public void OnClick()
  {
        // Blocks taps while the cutscene is playing, so one pause point cannot be advanced twice.
        if (Paused == false)
            return;
        
    Step++;

    Paused = false;

    switch (Step)
    {
      // Step 1 only advances the counter. Example: after the start animation Step is 1, and the
      // first tap at a pause makes it 2 and runs OnClick_Step1.
      case 1:
        break;
      case 2:
        OnClick_Step1();
        break;
      case 3:
        OnClick_Step2();
        break;
      case 4:
        OnClick_Step3();
        break;
    }
  }



  public void OnClick_StartAnimation()
  {
        PlayFabManager.Instance.LogEvent("INTRO_STEP_01");
    // Moves Step from 0 to 1, so the next tap at a pause lands on case 2.
    Step++;
    Paused = false;
    cont_tap.SetActive(false);

    cut_Initial.Play();

    // Shows the cinematic container 0.2 seconds after playback begins.
    Invoke("ShowContainer", 0.2f);
  }

  void ShowContainer()
  {
        All_Cinematic_Container.SetActive(true);
  }


    public void OnFinish_Step1 ()
    {
        Paused = true;
        collNextStep.enabled = true;
        cut_Initial.Pause();
    }
    public void OnClick_Step1()
  {
        PlayFabManager.Instance.LogEvent("INTRO_STEP_02");
        Paused = false;
        collNextStep.enabled = false;
    cut_Initial.Play();
  }


  public void OnFinish_Step2()
  {
    Paused = true;
    collNextStep.enabled = true;
    cut_Initial.Pause();
  }
  public void OnClick_Step2()
  {
    Paused = false;
        PlayFabManager.Instance.LogEvent("INTRO_STEP_03");
        collNextStep.enabled = false;
    cut_Initial.Play();
  }




    public void OnFinish_Step3()
    {
        collNextStep.enabled = true;
        Paused = true;
        cut_Initial.Pause();
    }
    public void OnClick_Step3()
  {
            collNextStep.enabled = false;
            Paused = false;
        PlayFabManager.Instance.LogEvent("INTRO_STEP_04");
        cut_Initial.Play();
  }


  public void OnFinish_Step4()
  {
    Paused = false;
        SoundManager.Instance.Restart_GlobalMusic();
        GlobalEventsDispatcher.Instance.Dispatch_StoryPopUp_Closed();

        // The cinema_init flag is cleared only if the game was already initialized.
        if (TotPlayerPref.GetBoolean("GameInitialized"))
        {
            TotPlayerPref.SetBoolean("cinema_init", false);
        }

        GameObject.Destroy(this.gameObject);
  }

}
