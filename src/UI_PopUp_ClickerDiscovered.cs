/*
 * A slide-in notice for a newly found clicker. Awake stores the static instance, lowers the
 * container by 0.8 units and shows it. ShowClicker sets the avatar, slides the container up over 1
 * s, and two seconds later slides it back down.
 */
using UnityEngine;

public class UI_PopUp_ClickerDiscovered : UI_ModalWithContainer
{
    public static UI_PopUp_ClickerDiscovered Instance;

    public tk2dSprite spClickerAvatar;


    void Awake()
    {
        Instance = this;
        
        this.Container.transform.localPosition -= new Vector3(0, .8f, 0);

        this.Show();
    }

    public void ShowClicker(OneClickerGame Clicker)
    {
        this.spClickerAvatar.SetSprite ("Avatar_" + Clicker.AvatarImage);

        iTween.MoveBy(this.Container, new Vector3(0, .8f, 0), 1f);

        this.Invoke("GoBackHide", 2f);
    }

    public void GoBackHide()
    {
        iTween.MoveBy(this.Container, new Vector3(0, -.8f, 0), 1f);
    }

    
}
