/*
 * Redeems support codes typed into a modal. OnClick_SendCode normalises the input into
 * CODE_INPUT_CURRENT and handles two local statue codes. It stops early when a "SuppCode_" key for
 * that code already exists; otherwise GetPlayfab_SupportCode runs the SupportCode cloud script
 * with the code, and On_SupportCodeAnswer or OnApiCallError takes over. Each outcome hides every
 * container and enables one, and invalid, repeated and redeemed codes also log a PlayFab event
 * carrying the code.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModalSupport : UI_ModalWithContainer
{
    public tk2dUITextInput txtInputCode;
    public GameObject containerCodeActive;
    public GameObject containerCodeSent;
    public GameObject containerCodeInvalid;
    public GameObject containerCodeOk;
    public TMPro.TextMeshPro txt_InvalidCode;
    public TMPro.TextMeshPro txt_AnswerDescription;

    /// <summary>
    /// Compared with 60 in BeforeShow, and the wait message reads it as seconds, so 45 shows
    /// "Please wait 15 seconds". Being static, all instances share it.
    /// </summary>
    public static double LastTimeTried=0;

    /// <summary>
    /// Parsed cloud script answer; On_SupportCodeAnswer fills it before GotSkin_Resolve reads its
    /// data.
    /// </summary>
    JSON_Answer<JSON_SupportCodeAnswer> ResultObj;

    public GameObject ico_GiftBox;
    void Start()
    {
        LastTimeTried = 100; // let's not block him at the beginning

    }
    /// <summary>
    /// Turns off every state container and the gift icon, so each caller can then enable exactly
    /// one state.
    /// </summary>
    void Code_HideAll()
    {
        ico_GiftBox.SetActive(false);
        containerCodeActive.SetActive(false);
        containerCodeSent.SetActive(false);
        containerCodeInvalid.SetActive(false);
        containerCodeOk.SetActive(false);

    }
    /// <summary>
    /// Chooses the opening state: blocked with a countdown while LastTimeTried is under 60,
    /// otherwise the input container.
    /// </summary>
    public override void BeforeShow()
    {
        Code_HideAll();
        if (LastTimeTried < 60)
        { // show block

            txt_InvalidCode.text = "Please wait " + (int)((60) - LastTimeTried) + " seconds before retrying";
            containerCodeInvalid.SetActive(true);
            return;
        }
        containerCodeActive.SetActive(true);
    }

    /// <summary>
    /// Normalised code of the current attempt, kept in a field because the server callbacks run
    /// later and need it for keys and logged events.
    /// </summary>
    string CODE_INPUT_CURRENT;
    public void OnClick_SendCode()
    {
        Debug.Log(("Code to Send: " + txtInputCode.Text));
        containerCodeActive.SetActive(false);
        containerCodeSent.SetActive(true);
        // Trimming and upper-casing make " abc " and "ABC" the same code, both for the special
        // codes and for the redeemed-key check.
        CODE_INPUT_CURRENT = txtInputCode.Text.Trim().ToUpperInvariant();

        txtInputCode.Text = string.Empty;

        // These two codes only set the local SupStatueActive flag and never reach the server.
        if (CODE_INPUT_CURRENT == "STATUEOFF")
        {
            Toggle_GoldenNats_Statue(false);
            return;
        }
        else if (CODE_INPUT_CURRENT == "STATUEON")
        {
            Toggle_GoldenNats_Statue(true);
            return;
        }



        // --------------------------------------------------------------------------------------------------- NORMAL CODE PROCESS
        if (TotPlayerPref.HasKey("SuppCode_" + CODE_INPUT_CURRENT))
        {
            // A stored key means the code was already redeemed, so the server call is skipped.
            Show_AlreadyRedeemed();

            var parameter = new Dictionary<string, object>() { { "Code", CODE_INPUT_CURRENT }, };
            PlayFabManager.Instance.LogEvent("SUP_CODE_REDUNDANT", parameter, false);
            return;
        }
        GetPlayfab_SupportCode();
    }

    public void Toggle_GoldenNats_Statue(bool On)
    {
        if (On)
        {
            Code_HideAll();
            containerCodeInvalid.SetActive(true);
            txt_InvalidCode.text = "Statue Activated";
            TotPlayerPref.SetBoolean("SupStatueActive", true);
        }
        else
        {
            Code_HideAll();
            containerCodeInvalid.SetActive(true);
            txt_InvalidCode.text = "Statue Deactivated";
            TotPlayerPref.SetBoolean("SupStatueActive", false);
        }

    }

    //SupprtCode
    public void GetPlayfab_SupportCode()
    {
        // The overlay stays up until one of the two callbacks hides it.
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
        Debug.Log("Checking-in with Server for Support Code...");

        var request = new PlayFab.ClientModels.ExecuteCloudScriptRequest()
        {
            FunctionName = "SupportCode",
            FunctionParameter = new { ClearAccount = CODE_INPUT_CURRENT }, // Argument provided to the function at runtime
        };
        // The call is asynchronous: answers arrive in On_SupportCodeAnswer and API failures in
        // OnApiCallError.
        PlayFab.PlayFabClientAPI.ExecuteCloudScript(request, On_SupportCodeAnswer, OnApiCallError, null);
    }
    void On_SupportCodeAnswer(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
        // Resetting to 0 means the next BeforeShow shows the wait message, since 0 is under 60.
        LastTimeTried = 0;

        // A script error or the ERROR_NO_CODE answer both count as an invalid code.
        if ((result.Error!=null) || (result.FunctionResult.ToString() == "ERROR_NO_CODE")) { // Code Invalid
            Code_HideAll();
            containerCodeInvalid.SetActive(true);
            txt_InvalidCode.text = "Invalid Code";
            var parameter = new Dictionary<string, object>() { { "Code", CODE_INPUT_CURRENT }, };
            PlayFabManager.Instance.LogEvent("SUP_CODE_INVALID", parameter, false);
            return;
        }
        ResultObj = JsonUtility.FromJson<JSON_Answer<JSON_SupportCodeAnswer>>(result.FunctionResult.ToString());
        string CODE_USED = ResultObj.data.ID;

        if (TotPlayerPref.HasKey("SuppCode_" + CODE_INPUT_CURRENT))
        { // redundant? just in case
            Show_AlreadyRedeemed();

            var parameter = new Dictionary<string, object>() { { "Code", CODE_INPUT_CURRENT }, };
            PlayFabManager.Instance.LogEvent("SUP_CODE_REDUNDANT", parameter, false);
            return;
        }

        // TOTAL OK
        TotPlayerPref.SetBoolean("SuppCode_" + CODE_INPUT_CURRENT, true);
        // The key is saved before the type check, so a valid code of any type counts as redeemed
        // afterwards; only SKIN_LOCO answers get the success screen and a skin.
        if (ResultObj.data.TYPE == "SKIN_LOCO")
        {
            GotSkin_Resolve();
        }

        // Reloaded for every valid code, whatever its type.
        InventoryManager.Instance.Load_Playfab_Inventory();

    }
    void Show_AlreadyRedeemed()
    {
        Code_HideAll();
        containerCodeInvalid.SetActive(true);
        txt_InvalidCode.text = "Code already Redeemed"; // existed already
    }
    void GotSkin_Resolve()
    { // there are several types of codes
        Code_HideAll();
        containerCodeOk.SetActive(true);
        // Each '*' in the server message becomes a line break, so "Thanks*Enjoy" shows on two
        // lines.
        txt_AnswerDescription.text = ResultObj.data.MESSAGE.Replace('*','\n');
        ico_GiftBox.SetActive(true);

        var parameter = new Dictionary<string, object>() { { "Code", CODE_INPUT_CURRENT }, { "Value",ResultObj.data.VALUE } };
        PlayFabManager.Instance.LogEvent("SUP_CODE_REDEEMED", parameter, false);

        // SPECIFIC PART
        if (ResultObj.data.VALUE == "CORGI")
        {
            // VALUE picks the secret skin: CORGI unlocks Corgi, BEERINCREMENT unlocks Patrick, and
            // other values unlock nothing.
            SkinsManager.Instance.UnlockSecretSkin(SkinsManager.ESecretSkinName.Corgi);
        }
		if (ResultObj.data.VALUE == "BEERINCREMENT") {
			SkinsManager.Instance.UnlockSecretSkin (SkinsManager.ESecretSkinName.Patrick);
		}

    }
    /// <summary>
    /// Leaves LastTimeTried unchanged, so a failed call does not start the wait.
    /// </summary>
    public void OnApiCallError(PlayFab.PlayFabError err)
    {
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
        Code_HideAll();
        containerCodeInvalid.SetActive(true);
        txt_InvalidCode.text = "Oops.. seems like this didn't work...\nPlease try again later.";
    }
}
