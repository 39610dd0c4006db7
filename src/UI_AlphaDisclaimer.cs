/*
 * Shows version disclaimer pop-ups and reports their closing through OnDisclaimersClosed. Awake
 * hides both containers, HideAll notifies any subscriber, and CloseForever notifies and then
 * destroys the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AlphaDisclaimer : MonoBehaviour
 {
  public delegate void OnDisclaimersClosed_Delegate();
  public OnDisclaimersClosed_Delegate OnDisclaimersClosed;

  public static UI_AlphaDisclaimer Instance;
  public GameObject Container_AlphaDisclaimer, Container_Version1_Removed ,Container_UpdateRequired;
  public UnityEngine.UI.Text txtVersion;

  void Awake()
   {
    Instance = this;
    HideAll();
   }

  public void CloseForever()
   {
    // Invoked without a null check, so a subscriber must be attached before this runs.
    OnDisclaimersClosed();
    Destroy(this.gameObject);
   }

   void Update()
    {
     // Rewritten every frame from Application.version, with "v." before it and " alpha" after.
     txtVersion.text = "v." + Application.version + " alpha";
    }

   public void Show_AlphaDisclaimer()
     {
      Container_Version1_Removed.SetActive(false);
      this.Container_AlphaDisclaimer.SetActive(true);
      ToolBox.TweenLocalScale_XY_PopUps(this.Container_AlphaDisclaimer,0.5f);
     }

    public void Show_Version1_Removed()
     {
      Container_AlphaDisclaimer.SetActive(false);
      Container_Version1_Removed.SetActive(true);
     }

  public void HideAll()
   {
    Container_AlphaDisclaimer.SetActive(false);
    Container_Version1_Removed.SetActive(false);
    // Awake also calls this, when the delegate may still be empty, hence the check.
    if(null != OnDisclaimersClosed)
     {OnDisclaimersClosed();}
   }
   
   public void Go_Store_Update()
      {
      Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanviza.theidlemasterofclickers");
      }
}
