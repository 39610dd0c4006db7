/*
 * Plays the prestige effect. ShowEffect blocks taps and hides the top icons, then after 2 seconds
 * Go_RayAndLight restarts the character animation with the selected skin and runs the cutscene.
 * Timed Invoke calls then play a sound and start the prestige.
 */
using CinemaDirector;
using UnityEngine;

public class CutManager_Prestige : MonoBehaviour
{
  public static CutManager_Prestige Instance;

  public Cutscene cut_Prestige;

  public tk2dSpriteAnimator anim_Character;
  public GameObject       container;

  public GameObject container_TapBlocker;

  // Use this for initialization
  void Start()
  {
    // Instance is set in Start, so it is null until this object's first frame.
    Instance       = this;

    container.SetActive(false);
      container_TapBlocker.SetActive(false);
  }

  // Update is called once per frame
  void Update()
  {

  }

  public void ShowEffect ()
    {
    container_TapBlocker.SetActive(true);

    TopMasterIcons.Instance.cont_Leveling.SetActive(false);
    TopMasterIcons.Instance.cont_MustTap.SetActive(false);

    Invoke("Go_RayAndLight", 2);
    }
    void Go_RayAndLight ()
    {
        anim_Character.Stop();
        // Stopping first restarts the clip for the currently selected skin.
        anim_Character.Play(SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName);

        container.SetActive(true);
        // Sets the cutscene's running time to 0.1 seconds before playing.
        cut_Prestige.SetRunningTime(0.1f);
        cut_Prestige.Play();
      
        Invoke ("SoundGoku", 0.3f);
        
        // Starts the prestige 4 seconds after the cutscene, or 6 seconds after ShowEffect.
        Invoke ("OnFinishAnim", 4f);
    }




   void SoundGoku ()
   {
      SoundManager.Instance.PlaySFX_LevelUp_Ki ();
   }
    
    void OnFinishAnim ()
    {
        LoaderSceneManager.Instance.DoPrestige ();
    }
}
