/*
 * Opens the leaderboards screen if already connected; otherwise it hands off to the manager's
 * combined connect-and-leaderboard call.
 */
using UnityEngine;
using SA.Common.Pattern;

public class btnGplayShowLeaderboard : MonoBehaviour
{
    public void OnClick()
    {
        Debug.Log("Click: Leaderboards UI");
        if (GPlayManager.Instance.IsConnected == true)
            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        else
            GPlayManager.Instance.Connect_and_UI_Leaderboard();

    }
}
