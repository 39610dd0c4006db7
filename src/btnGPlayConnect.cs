/*
 * Works as a settings toggle for a Google Play connection preference, which defaults to connected
 * when nothing is stored. Each time the object is enabled, the check sprite and label are set to
 * match the preference. OnClick flips the flag, saves it as 1 or 0, updates the visuals and then
 * connects or disconnects. The other public methods forward to the achievements, news and
 * leaderboard screens; the news and leaderboard calls also log an analytics event.
 */
using UnityEngine;
using SA.Common.Pattern;

public class btnGPlayConnect : MonoBehaviour
{
    public GameObject goCheckSP;
    public TMPro.TextMeshPro txtLabel;
    private bool Connected = false;

    void OnEnable()
    {
        // Only the visuals are refreshed here; no connect or disconnect call happens on enable.
        Connected = PlayerPrefs.GetInt("GPlayConnected", 1) == 1 ? true : false;
        goCheckSP.SetActive(Connected);
        txtLabel.text = (Connected ? "GooglePlay\nConnected" : "GooglePlay\nDisconnected");
    }
    void OnClick()
    {
        Connected = !Connected;
        PlayerPrefs.SetInt("GPlayConnected", Connected == true ? 1 : 0);
        goCheckSP.SetActive(Connected);
        txtLabel.text = (Connected ? "GooglePlay\nConnected" : "GooglePlay\nDisconnected");

        if(Connected)        
            GPlay_Connect();        
        else
            GPlay_Disconnect();

    }


    public void GPlay_Connect()
    {
        GPlayManager.Instance.Connect();
    }

    public void GPlay_Disconnect()
    {
        GPlayManager.Instance.Disconnect();
    }

    public void GPlay_ShowAchievements()
    {
        GPlayManager.Instance.ShowAchievements();
    }

    public void Show_News()
    {
        PlayFabManager.Instance.LogEvent("NEWS_WINDOWS_OPENED");
        UI_Manager.Instance.ModalNews.ShowNews();
    }


    public void OnClick_ShowLeaderboards()
    {
        PlayFabManager.Instance.LogEvent("GPLAY_LEADERBOARDS");
        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }


}
