/*
 * Lets an admin screen ask PlayFab to run the CloudScript function CheckIfTournamentFinished.
 * CHECK_TournamentFinished raises CanvasManager's global black overlay and sends the request. The
 * overlay is cleared on every way the call can end: a script error, a success, or a failure of the
 * API call itself. Each of these paths logs what came back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PlayFab.ClientModels;
using PlayFab;
using System;
using System.Security.Permissions;
using System.Collections.Generic;

public class PoPUp_Admin : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void CHECK_TournamentFinished()
    {
        // Sent to the cloud function as its "pass" parameter.
        string txtPar = "<ADMIN_PASSWORD>";

        ExecuteCloudScriptRequest r = new ExecuteCloudScriptRequest
        {
            FunctionName = "CheckIfTournamentFinished", // Arbitrary function name (must exist in your uploaded cloud.js file)
            FunctionParameter = new { pass = txtPar }
        };
        // Covers the screen until one of the two callbacks below runs.
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);


        Debug.Log("Playfab ADMIN: Will do tournament Check ----------");
        PlayFabClientAPI.ExecuteCloudScript(r, OnTournamentChecked, OnApiCallError);
    }

    void OnTournamentChecked(ExecuteCloudScriptResult result)
    {
        // An error raised inside the script still arrives here as a result, not through
        // OnApiCallError, so its log statements are printed to help trace it.
        if (result.Error != null)
        {
            CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
            Debug.LogError(string.Format("{0} -- {1}", result.Error, result.Error.Message));

            foreach(LogStatement log in result.Logs)
            {
                Debug.Log("--------------------------");
                print(log.Message);
                Debug.Log("--------------------------");
                print(log.Data);

            }


            return;
        }

        Debug.Log("********** Playfab ADMIN: tournament check .......... OK ----------");
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);

        // Backslashes are stripped so that escaped JSON such as {\"a\":1} is logged as {"a":1}.
        string rst = result.FunctionResult.ToString().Replace("\\", string.Empty);

        Debug.Log(rst);
         
    }

    /// <summary>
    /// Called when the API call itself fails; collects the HTTP code, the error and any per-key
    /// details into one error log.
    /// </summary>
    public void OnApiCallError(PlayFabError err)
    {
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
        string sMessageHTTP = string.Format("HTTP:{0}", err.HttpCode);
        string sMessageERROR = string.Format("ERROR:{0} -- {1}", err.Error ,err.ErrorMessage);
        string sDetails = string.Empty;
        if (err.ErrorDetails != null)
        {
            foreach (KeyValuePair<string, List<string> > pair in err.ErrorDetails)
            {
                sDetails += string.Format("{0} \n", pair.ToString());
            }
        }
        Debug.LogError(string.Format("{0}\n {1}\n {2}\n", sMessageHTTP, sMessageERROR,sDetails ));

    }
}
