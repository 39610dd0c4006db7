/*
 * A modal that shows and hides a child Container instead of its own object. The component stays
 * active, so Update runs every frame and calls UpdateWhenVisible only while the container is
 * shown. Show ignores WithTween.
 */
using UnityEngine;

public class UI_ModalWithContainer : UI_PopupModal {
    public GameObject Container = null;

    // -------------------------------
    // OVERRIDE
    // -------------------------------
    public override void Show(bool WithTween = true)
    {
        this.BeforeShow();
        this.Container.SetActive(true);
    }

    public void ShowTween()
    {
        this.Show(true);
    }

    public virtual void BeforeShow()
    {

    }

    public override void Hide()
    {
        AdsManager.Instance.HideBanner();
        this.Container.SetActive(false);
    }

    void Update()
    {
        if(Container.activeSelf)
            this.UpdateWhenVisible();
    }

    protected virtual void UpdateWhenVisible()
    {

    }
} // class end
