/*
 * Opens the achievements screen if already connected; otherwise it hands off to the manager's
 * combined connect-and-achievements call.
 */
using UnityEngine;
using SA.Common.Pattern;

public class btnGplayAchievements : MonoBehaviour
{
    public void OnClick()
    {
        Debug.Log("Click: Achievements UI");
        if (GPlayManager.Instance.IsConnected == true)
            GooglePlayManager.Instance.ShowAchievementsUI();
        else
            GPlayManager.Instance.Connect_and_UI_Achievements();

    }

}
