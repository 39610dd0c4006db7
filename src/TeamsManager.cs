/*
 * Holds the player's team and tournament state fetched by PlayFab cloud script and sends team
 * points back to it. Initialize loads the saved team and point total, then
 * AskTeamsAndTournamentsData requests data; On_GlobalData_Retrieved parses it, starts the
 * countdown, schedules the next fetch for when the tournament ends, hands team statuses to
 * TeamsInfo and works out whether an older reward is uncollected. Update counts the finish time
 * down and raises MustShowResults at zero. SelectTeam and CollectLastTournamentBounty report
 * through OnTeamSelected and OnBountyCollected, and any failed API call reaches all three
 * delegates through OnApiCallError.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System;

public class TeamsManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; other scripts reach this manager only through this field.
	/// </summary>
	public static TeamsManager Instance;

	/// <summary>
	/// Stays null until the first successful fetch, so every reader of .data assumes that fetch has
	/// already happened.
	/// </summary>
	public JSON_Answer<JSON_TeamAndTournaments_Data> ResultObj_TeamsAndTournament;
    public JSON_Answer<JSON_TournamentBountyCollect> ResultObj_TournamentBountyCollect;

	/// <summary>
	/// These delegates are multicast; listeners add themselves with += and receive true on success
	/// and false on failure.
	/// </summary>
	public delegate void OnDataRetrieved_Delegate(bool ok);
	public OnDataRetrieved_Delegate OnDataRetrieved;

	public delegate void OnTeamSelected_Delegate(bool ok);
	public OnTeamSelected_Delegate OnTeamSelected;

	public delegate void OnBountyCollected_Delegate(bool ok);
	public OnBountyCollected_Delegate OnBountyCollected;

	/// <summary>
	/// Seconds left in the current tournament; Update keeps lowering it every frame, so it can go
	/// negative until the next fetch resets it.
	/// </summary>
	public double CurrentFinishTime;
    public double CurrentTournament_TotalDuration;
	public double LastTournamentCollectedNumber;
    public double CurrentTournamentNumber;
    public int TournamentsPlayed;

    public bool MustCollectTournamentReward;

    /// <summary>
    /// Running local total of every point passed to SendPointsToTeam, persisted under "TotalTPts".
    /// </summary>
    private double Total_TournamentPoints;

    public bool MustShowResults;

    public bool DataInited;


    /// <summary>
    /// -1 means no team; the value is saved so a later Initialize has it before the network
    /// answers.
    /// </summary>
    public double _LastSelectedTeam;
    public double LastSelectedTeam
    {
        get
        {
            return _LastSelectedTeam;
        }
    }


    void Awake(){
		Instance = this;
	}




    /// <summary>
    /// Both methods return a fixed 11 and read no state.
    /// </summary>
    public double GetPointsImMakingInCurrent()
    {
        return 11;
    }
    public double GetPointsImMakingInPrevious()
    {
        return 11;
    }


    /// <summary>
    /// Sums the per-team play counts, e.g. [2, 0, 3] gives 5.
    /// </summary>
    public double TournamentsPlayedTotal()
    {
        double TotalAmount = 0;
        for (int x = 0; x < ResultObj_TeamsAndTournament.data.PlayerData.TimesPlayedByTeam.Length; x++)
        {
            TotalAmount += ResultObj_TeamsAndTournament.data.PlayerData.TimesPlayedByTeam[x];
        }
        return TotalAmount;
    }


    public double TimesYouPlayed_ForTeam(int TeamIndex)
    {
        return ResultObj_TeamsAndTournament.data.PlayerData.TimesPlayedByTeam[TeamIndex];
    }

    /// <summary>
    /// Pos is 1-based: Pos 1 reads Medals[0].
    /// </summary>
    public double YourMedalsByPos(int Pos)
	{
		return (ResultObj_TeamsAndTournament.data.PlayerData.Medals[Pos-1]);
	}

    public OneTeamInfo GetSelectedTeamInfo()
    {
        // The server uses the string "-1" for no team; otherwise the cached _LastSelectedTeam, set
        // from that same string, is cast to an index.
        if (DataInited && ResultObj_TeamsAndTournament.data.PlayerData.SelectedTeam != "-1")
        {
            return TeamsInfo.Instance.GetInfoByIndex((int)_LastSelectedTeam);
        }
        return null;
    }
    /// <summary>
    /// Callers compare the result with "NONE" before parsing it as a number.
    /// </summary>
    public string GetSelectedTeamIndex()
    {
        if (DataInited && ResultObj_TeamsAndTournament.data.PlayerData.SelectedTeam != "-1")
        {
            return ResultObj_TeamsAndTournament.data.PlayerData.SelectedTeam;
        }
        return "NONE";
    }



    // Update is called once per frame
    void Update () 
	{
        CurrentFinishTime -= Time.deltaTime;
        // MustShowResults is raised once and stays set until the next successful fetch clears it.
        if (!MustShowResults && DataInited)
        {
            if (CurrentFinishTime <= 0)
            {
                MustShowResults = true;
            }
        }
        
    }

    public void Initialize()
    {
        // Cleared first so readers stop trusting older data while the request is in flight.
        DataInited = false;

        _LastSelectedTeam = TotSaver.LoadDouble("LastSelectedTeam", Encrypted: true, DefaultValue: -1);

        Total_TournamentPoints = TotSaver.LoadDouble("TotalTPts", Encrypted: true, DefaultValue: 0);

        AskTeamsAndTournamentsData();
    }

    public void AskTeamsAndTournamentsData()
    {
        // Both guards return without calling OnDataRetrieved, so listeners get no answer while the
        // player is logged out or has fewer than one prestige.
        if (PlayFabClientAPI.IsClientLoggedIn() == false)
        {
            return;
        }
        if(PrestigeManager.Instance.PrestigesQty < 1)
        {
            return;
        }

        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "Get_TeamsAndTournaments_Data",
        };
        Debug.Log("Playfab: Will Ask Teams And Tournaments Data ----------");
        // OnApiCallError is shared by every call in this class.
        PlayFabClientAPI.ExecuteCloudScript(request, On_GlobalData_Retrieved, OnApiCallError, null);
    }

    void On_GlobalData_Retrieved(ExecuteCloudScriptResult result)
    {
        // A cloud script error arrives as a completed call with result.Error set, not through
        // OnApiCallError.
        if (result.Error != null)
        {
            Debug.LogError(string.Format("{0} -- {1}", result.Error, result.Error.Message));
            Debug.Log("****   Playfab: TEAMS&TOURNAMENT data got ----------");
            DataInited = false;

            if (OnDataRetrieved != null)
            {
                OnDataRetrieved(false);
            }
            #region Log Statements
            foreach (var eventData in result.Logs)
            {
                Debug.Log("--------------------------");
                print(eventData.Message);
                Debug.Log("--------------------------");
                print(eventData.Data);
            }
            #endregion
        }
        else
        {
            DataInited = true;
            Debug.Log("Playfab: Teams And Tournaments Data RECEIVED OK ----------");
            // Every backslash is removed so the escaped JSON text parses with JsonUtility;
            // backslashes inside values are removed as well.
            string JSONString = result.FunctionResult.ToString().Replace(@"\", string.Empty);

            Debug.Log(JSONString);
            ResultObj_TeamsAndTournament = JsonUtility.FromJson<JSON_Answer<JSON_TeamAndTournaments_Data>>(JSONString);

            // The server sends milliseconds; e.g. 90000 becomes 90 seconds.
            CurrentFinishTime = (double)ResultObj_TeamsAndTournament.data.GlobalData.TimeToFinish / 1000d; // OS USO EM SEGUNDOS
            CurrentTournament_TotalDuration = (double)ResultObj_TeamsAndTournament.data.GlobalData.Duration / 1000d; // OS USO EM SEGUNDOS

			// A notification is scheduled when under 20% of the tournament is left, e.g. 500 of
			// 3600 seconds gives 0.139.
			if ((CurrentFinishTime/CurrentTournament_TotalDuration) < (0.2)) {
				NotificationManager.Instance.ScheduleNotification_TournamentIsAboutToExpire (CurrentFinishTime);
			}
			if (CurrentFinishTime > 0)
			{
				// Refetches when the tournament ends; OnDestroy cancels this pending call.
				Invoke("AskTeamsAndTournamentsData", (float)CurrentFinishTime);
			}

            CurrentTournamentNumber = ResultObj_TeamsAndTournament.data.GlobalData.Number;

            MustShowResults = false;

            TeamsInfo.Instance.CreateTeamsWithData(ResultObj_TeamsAndTournament.data.GlobalData.TeamsStatus);

            // Stored as -1 for "NONE", otherwise the parsed index, and saved for the next
            // Initialize.
            _LastSelectedTeam = (GetSelectedTeamIndex() == "NONE" ?  -1 : double.Parse(GetSelectedTeamIndex()));
            TotSaver.SaveDouble("LastSelectedTeam", _LastSelectedTeam);

            LastTournamentCollectedNumber = ResultObj_TeamsAndTournament.data.PlayerData.LastTournamentEarned;
            TournamentsPlayed = ResultObj_TeamsAndTournament.data.PlayerData.TournamentsPlayed;

            // A reward is owed when the last collected tournament is older than the previous one:
            // current 10 with last 8 gives 8 < 9, true; last 9 gives false.
            MustCollectTournamentReward = (LastTournamentCollectedNumber < CurrentTournamentNumber-1);

            // A player who registered during the current tournament has none to collect:
            // registered 10 and current 10 give 0, so the flag is cleared.
            double tournamentsJoined = CurrentTournamentNumber - ResultObj_TeamsAndTournament.data.PlayerData.RegisteredAtTournamentNumber;
            if(tournamentsJoined < 1)
            {
                MustCollectTournamentReward = false;
            }
            

            // Adds no points but resends any amount still pending under "SavedPrestigePointTeams".
            SendPointsToTeam(0);


            DataInited = true;

            GPlayManager.Instance.Leaderboards_Update();
            

            if (OnDataRetrieved != null)
            {
                OnDataRetrieved(true);
            }
        }
    }
    /// <summary>
    /// Prevents the scheduled refetch from firing after this object is gone.
    /// </summary>
    private void OnDestroy()
    {
        CancelInvoke("AskTeamsAndTournamentsData");
    }


	/// <summary>
	/// All three listeners are told of the failure, whichever request caused it, and DataInited is
	/// cleared.
	/// </summary>
	public void OnApiCallError(PlayFabError err)
	{

        Debug.LogError("Playfab API Error when Retrieving Teams and Tournaments Data");
        if (OnDataRetrieved != null)
        {
            OnDataRetrieved(false);
        }
        if (OnTeamSelected != null)
        {
            OnTeamSelected(false);
        }
        if (OnBountyCollected != null)
        {
            OnBountyCollected(false);
        }
        
        string err_httpcode = string.Format("HTTP:{0}", err.HttpCode);
		string err_code = string.Format("ERROR:{0} -- {1}", err.Error, err.ErrorMessage);
		string err_errorDetail = string.Empty;
        if(err.ErrorDetails != null)
        {
		    foreach (var kvp in err.ErrorDetails)
            {
                err_errorDetail += string.Format("{0} \n",kvp.ToString());
            }
        }
        DataInited = false;
		Debug.LogError(string.Format("{0}\n {1}\n {2}\n", err_httpcode, err_code, err_errorDetail));
	}




    /// <summary>
    /// No local state changes here; the selected team only updates on the next data fetch.
    /// </summary>
    public void SelectTeam(string ID)
	{
		ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "SelectTeam",
			FunctionParameter = new{IDSelected = ID},

        };
		Debug.Log("Playfab: Will Ask Teams And Tournaments Data ----------");
		PlayFabClientAPI.ExecuteCloudScript(request, On_TeamSelected, OnApiCallError, null);
	}

	void On_TeamSelected(ExecuteCloudScriptResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError(string.Format("{0} -- {1}", result.Error, result.Error.Message));
			DataInited = false;
            OnTeamSelected(false);
			#region Log Statements
			foreach (var eventData in result.Logs)
			{
				Debug.Log("--------------------------");
				print(eventData.Message);
				Debug.Log("--------------------------");
				print(eventData.Data);
			}
			#endregion
		}
		else
		{
			Debug.Log("Playfab: Player Team SELECTED ACTION .......... OK ----------");
			string JSONString = result.FunctionResult.ToString().Replace(@"\", string.Empty);

            OnTeamSelected(true);
        }
	}


    /// <summary>
    /// Sends the current tournament's Number as the tournament being collected.
    /// </summary>
    public void CollectLastTournamentBounty()
    {
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "CollectBountyTournament",
            FunctionParameter = new { EarnedTournamentNumber = Instance.ResultObj_TeamsAndTournament.data.GlobalData.Number },
        };
        Debug.Log("Playfab: will ask to collect tournament bounty ----------");
        PlayFabClientAPI.ExecuteCloudScript(request, On_BountyCollected, OnApiCallError, null);
    }

    void On_BountyCollected(ExecuteCloudScriptResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Playfab: TOURNAMENT COLLECTION .......... ERROR  ----------");
            Debug.LogError(string.Format("{0} -- {1}", result.Error, result.Error.Message));
            DataInited = false;
            OnBountyCollected(false);
            #region Log Statements
            foreach (var eventData in result.Logs)
            {
                Debug.Log("--------------------------");
                print(eventData.Message);
                Debug.Log("--------------------------");
                print(eventData.Data);
            }
            #endregion
        }
        else
        {
            Debug.Log("Playfab: TOURNAMENT COLLECTION .......... OK ----------");
            string JSONString = result.FunctionResult.ToString().Replace(@"\", string.Empty);

            // The parsed answer is stored before listeners are notified, so they can read it in
            // their handler.
            ResultObj_TournamentBountyCollect = JsonUtility.FromJson<JSON_Answer<JSON_TournamentBountyCollect>>(JSONString);
            Debug.Log(JSONString);
            OnBountyCollected(true);
        }
    }



    /// <summary>
    /// Returns the local running total, not a value read from the server.
    /// </summary>
    public double GetTotal_TeamPoints_Saved()
    {
         return Total_TournamentPoints;
    }

    /// <summary>
    /// Points go to two stores: "TotalTPts" keeps the lifetime sum, and "SavedPrestigePointTeams"
    /// holds the amount not yet confirmed by the server. E.g. pending 5 plus 3 submits 8; success
    /// resets pending to 0, and failure leaves 8 to be added to next time.
    /// </summary>
    public void SendPointsToTeam(double Points)
    {
        Total_TournamentPoints += Points;
        TotSaver.SaveDouble("TotalTPts", Total_TournamentPoints);

        double RealPoints = TotSaver.LoadDouble("SavedPrestigePointTeams",true, 0);


        RealPoints += Points;
        TotSaver.SaveDouble("SavedPrestigePointTeams", RealPoints);

        
        
        // Nothing is sent when the pending amount is zero or below, as with the zero call after
        // each data fetch.
        if(RealPoints <= 0)
        {
            return;
        }


        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "AddPrestigeTeamPoints",
            FunctionParameter = new { PrestigePointsToSubmit = RealPoints },
        };
        Debug.Log("Playfab: will send Presting Points to Team ----------");
        PlayFabClientAPI.ExecuteCloudScript(request, On_TeamPointsAdded, OnApiCallError, null);
    }

    void On_TeamPointsAdded(ExecuteCloudScriptResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(string.Format("{0} -- {1}", result.Error, result.Error.Message));
            DataInited = false;

            // A failed points submission is reported through OnBountyCollected.
            if (OnBountyCollected != null)
            {
                OnBountyCollected(false);
            }
            #region Log Statements
            foreach (var eventData in result.Logs)
            {
                Debug.Log("--------------------------");
                print(eventData.Message);
                Debug.Log("--------------------------");
                print(eventData.Data);
            }
            #endregion
        }
        else
        {
            // The pending amount is cleared only after the server accepts it.
            TotSaver.SaveDouble("SavedPrestigePointTeams", 0);


            Debug.Log("Playfab: Team Points Added .......... OK ----------");
            string JSONString = result.FunctionResult.ToString().Replace(@"\", string.Empty);
            Debug.Log(JSONString);
        }
    }

}
