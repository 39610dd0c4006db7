/*
 * Base popup that shows by activating its own object, with an optional scale tween, and hides by
 * deactivating it.
 */
using UnityEngine;

public class UI_PopupModal : MonoBehaviour {
    public virtual void Show(bool WithTween = true)
    {
        // Show!
        if (base.gameObject.activeSelf) return;
        base.gameObject.SetActive(true);

        // Tween?
        if(WithTween)
            ToolBox.TweenLocalScale_XY_PopUps(base.gameObject, .5f);
    }
	
    public void Show_NoTween()
    {
        this.Show(false);
    }

    public virtual void Hide()
    {
        AdsManager.Instance.HideBanner();
        base.gameObject.SetActive(false);
    }


}
