/*
 * Modal for a seagull ad offer. Show ignores WithTween, calls ShowBanner(false) and quick-saves.
 * Accept leaves it open for OnAdWatched to close on success, while Decline closes it.
 */
using UnityEngine;
using TMPro;

public class Seagull_OfferPopUp : UI_PopupModal
{

    public static Seagull_OfferPopUp Instance;

    public tk2dSprite icoReward;
    public TextMeshPro txtReward;
    public GameObject cont_Duration_info;
    public TextMeshPro txtDuration;
    

    void Awake()
    {
        Instance = this;
    }

    public override void Show(bool WithTween = true)
    {
        base.Show(false);

        AdsManager.Instance.ShowBanner(false);

        GameLogic.Instance.QuickSaveGame(false);
    }

    public void OnClick_Accept()
    {
        AnimatedSeagull.Instance.AcceptOffer();
    }

    public void OnClick_Decline()
    {
        AnimatedSeagull.Instance.DeclineOffer();
        Hide();
    }



}
