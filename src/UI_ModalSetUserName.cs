/*
 * Checks a chosen user name, saves it along with the game-initialized flag, starts PlayFab and
 * then opens the hello tutorial.
 */
using GameAnalyticsSDK;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI.Extensions;

public class UI_ModalSetUserName : UI_PopupModal
{

    public tk2dUITextInput Input;
    public tk2dTextMesh txtError;

    private void Awake()
    {

    }

    public void Update()
    {

    }

    public override void Show(bool WithTween = true)
    {
        base.Show();
        txtError.text = string.Empty;
    }

    public void NameSelected()
    {
        string userName = Input.Text.Trim();
        // The input is disabled during the checks and enabled again only on failure; after a
        // success it stays disabled while the popup hides.
        Input.enabled = false;

        // The pattern also accepts an empty string, so an empty or blank name is caught by the
        // length check instead.
        Regex r = new Regex("^[a-zA-Z0-9]*$");

        if (!r.IsMatch(userName))
        {
            Input.enabled = true;
            txtError.text = "Only Letters and Numbers";
            Input.SetFocus();
            return;
        }

        if (userName.Length < 4)
        {
            Input.enabled = true;
            txtError.text = "At least 4 letters/numbers. You can do it.";
            Input.SetFocus();
            return;
        }

        TotPlayerPref.SetString("UserName", userName);
        TotPlayerPref.SetBoolean("GameInitialized", true);

        //cinematica
        TotPlayerPref.SetBoolean("cinema_init", false);

        PlayFabManager.Instance.Initialize();

        // Read back from prefs after saving, so GameLogic gets the value that was stored.
        GameLogic.Instance.PlayerUserName = TotPlayerPref.GetString("UserName");


        this.Hide();

        TutorialManager.Instance.ShowTutorial_Hello();

    }
}
