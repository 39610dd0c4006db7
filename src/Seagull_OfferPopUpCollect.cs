/*
 * Modal confirming a granted seagull reward, filled by AnimatedSeagull.OnAdWatched; Show never
 * tweens and calls ShowBanner(false).
 */
using UnityEngine;
using TMPro;

public class Seagull_OfferPopUpCollect : UI_PopupModal
{

    public static Seagull_OfferPopUpCollect Instance;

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
        
    }
    


}
