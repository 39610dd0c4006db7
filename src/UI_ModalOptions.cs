/*
 * Options popup. Each time it opens it hides the banner, logs an OPTIONS_OPEN event with no data,
 * and fills in the version and PlayFab id labels. A separate button reveals the debug entry.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class UI_ModalOptions : UI_PopupModal
{
    public TextMeshPro txtGameVersion;
    public TextMeshPro txtPlayfabId;

    public GameObject go_Debug_Btn;

    public override void Show(bool WithTween = true)
    {
        base.Show();
        AdsManager.Instance.ShowBanner(false);

        var Event = new Dictionary<string, object>();
        PlayFabManager.Instance.LogEvent("OPTIONS_OPEN", Event);

        txtGameVersion.text = "v" + Application.version + " alpha";
        // Shows the stored id only while the PlayFab client reports that it is logged in.
        txtPlayfabId.text = PlayFabClientAPI.IsClientLoggedIn() ? PlayFabManager.Instance.PlayFabId :  "Not Connected";
    }

    public void OnClick_EnableDebug()
    {
        go_Debug_Btn.SetActive(true);
    }
}
