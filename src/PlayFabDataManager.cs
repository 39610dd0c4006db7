/*
 * Loads and syncs a player's server-side data after login through the PlayFab client API, as a
 * chain of asynchronous callbacks. Initialize_After_Login resets the static flags and fetches
 * combined info. That callback reads the diamond balance, reconciles it with the local save and
 * starts the inventory load, whose dispatcher event reaches OnInventoryLoaded to finish the chain.
 * Results land in static fields read elsewhere, such as the config URL and the ad flag. Other
 * methods send a player summary to a cloud script and add or subtract diamonds, caching each
 * balance the server returns.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;

public class PlayFabDataManager : MonoBehaviour
{
    private static PlayFabDataManager _Instance;
	public static PlayFabDataManager Instance
	{
		get
		{
			// Made with new, the instance compares equal to null, so only a real null makes another.
			if (ReferenceEquals(null, _Instance))
			{
				_Instance = new PlayFabDataManager ();
			}
			return _Instance;
		}
	}
    
	/// <summary>
	/// Cleared at the start of each login load and set true only in OnInventoryLoaded after a
	/// successful inventory load.
	/// </summary>
	public static bool INITED;
	/// <summary>
	/// Set true when the title data request answers, whether it succeeds or fails.
	/// </summary>
	public static bool SERVER_VARS_INITED;
	
	public static bool IS_TEST_USER;


	/// <summary>
	/// Cached diamond balance as the server reported it: from combined info at login and from each
	/// add or subtract response.
	/// </summary>
	public int Diamonds_On_Server;
	
	/// <summary>
	/// Emptied before each title data request and filled from its answer, so it stays empty if that
	/// request fails.
	/// </summary>
	public static string URL_CONFIG_FILES;
	
	public static string LOADED_CLICKER_CONFIG;
	public static string LOADED_CLICKER_BOOSTS_CONFIG;
	public static string LOADED_POWERCARD_CONFIG;

	public void Initialize_After_Login ()
	{
		INITED = false;
		
		SERVER_VARS_INITED = false;

		LOADED_CLICKER_CONFIG = string.Empty;
		LOADED_CLICKER_BOOSTS_CONFIG = string.Empty;
		
		LoaderSceneManager.LoadingSteps_Current += 1;
		LoaderSceneManager.StepCode = "PCI";
		
		Get_UserCombinedInfo();
		
	}
	
	/// <summary>
	/// Only the virtual currency part is requested. On error a message is shown and nothing further
	/// runs, so the chain stops here and INITED stays false.
	/// </summary>
	private void Get_UserCombinedInfo()
	{
		GetPlayerCombinedInfoRequest r = new GetPlayerCombinedInfoRequest ();
		r.PlayFabId = PlayFabManager.Instance.PlayFabId;
		r.InfoRequestParameters = new GetPlayerCombinedInfoRequestParams ();
		r.InfoRequestParameters.GetUserVirtualCurrency = true;
		PlayFabClientAPI.GetPlayerCombinedInfo (r, OnPlayer_CombinedInfo_Got, (PlayFabError e) => {
			AndroidMessage.Create("Error Loading", "Check Internet and restart the game.\nStep Code: PFDM1");
			return;
		}, null);
	}
	
	private void OnPlayer_CombinedInfo_Got(GetPlayerCombinedInfoResult result)
	{
		Diamonds_On_Server = result.InfoResultPayload.UserVirtualCurrency["GD"];

		// Must run after the assignment above, since CheckDiamonds compares the local save with
		// Diamonds_On_Server.
		CheckDiamonds ();
		
		LoaderSceneManager.LoadingSteps_Current += 1;
		LoaderSceneManager.StepCode = "PCIB";
		
		Get_User_Inventory ();
	}

	/// <summary>
	/// Handler for the dispatcher's inventory event. On failure it shows an error and stays
	/// subscribed. On success it unsubscribes first, then fires three requests and sets INITED
	/// without waiting for their answers.
	/// </summary>
	void OnInventoryLoaded(bool OK)
	{
		if(!OK)
		{
			AndroidMessage.Create("Error Loading", "Check Internet and restart the game.\nStep Code: PCIB F");
			return;
		}
		
		
		GlobalEventsDispatcher.Instance.OnInventory_Loaded -= OnInventoryLoaded;
	
		LoaderSceneManager.LoadingSteps_Current += 1;
		LoaderSceneManager.StepCode = "PCIB ok";

		Load_TitleKeys();
		Load_PlayerKeys();

		Update_Server_Vars();
		
		INITED = true;
	}

	void Update()
	{
		Debug.Log(INITED);
	}
	
	/// <summary>
	/// Requests three title data keys. On error only SERVER_VARS_INITED is set, leaving
	/// URL_CONFIG_FILES empty and AdMob_Server_Enabled as it was.
	/// </summary>
	public void Load_TitleKeys()
	{
		URL_CONFIG_FILES = string.Empty;
		
		var request = new GetTitleDataRequest() { Keys = new List<string>() { "UAID", "AdmobEnabled", "URL_CONFIG_FILES" } };
		PlayFabClientAPI.GetTitleData(request, OnPlayfab_TitleKeysLoaded, e => { SERVER_VARS_INITED = true; return;  }, null);
    }
	
	private void OnPlayfab_TitleKeysLoaded(GetTitleDataResult result)
	{
		
		// UAID and URL_CONFIG_FILES are read with the indexer, so the title data must hold both
		// keys; a missing one makes the lookup throw before SERVER_VARS_INITED is set.
		Debug.Log ("** Playfab Response: UAD_ID   " + result.Data ["UAID"]);
		TotPlayerPref.SetString ("UAds_ID", result.Data ["UAID"]);

		// Only the key's presence counts: any value stored under AdmobEnabled turns the flag on.
		AdMob_Server_Enabled = false;
		if (result.Data.ContainsKey("AdmobEnabled"))
		{
			AdMob_Server_Enabled = true;
		}
		
		Debug.Log ("Server AdmobEnabled: " + AdMob_Server_Enabled.ToString());


		URL_CONFIG_FILES = result.Data["URL_CONFIG_FILES"];
		
		SERVER_VARS_INITED = true;
	}
	
	public static bool AdMob_Server_Enabled = false;
	
	/// <summary>
	/// Errors are ignored, so a failed request leaves AdsManager.ISTTEST as it was.
	/// </summary>
	public void Load_PlayerKeys()
	{
		var request = new GetUserDataRequest() { Keys = new List<string>() { "IsTest" } };
		PlayFabClientAPI.GetUserData(request, OnPlayfab_PlayerKeysLoaded, s => { return; }, null);
	}
	
	private void OnPlayfab_PlayerKeysLoaded(GetUserDataResult result)
	{
		Debug.Log ("** Playfab UKeys:");
		
		Debug.Log(result.Data);

		// Presence of the IsTest key marks a tester; this code only ever sets the flag to true.
		if (result.Data.ContainsKey("IsTest"))
		{
			Debug.Log("---> Tester User");
			AdsManager.ISTTEST = true;
		}
	}

	/// <summary>
	/// Does nothing until PlayFabManager reports the server inited, or while a minigame is open. A
	/// successful cloud script call then leads to the statistic update.
	/// </summary>
	public void UpdatePlayer_GenericInfo()
	{
		if (PlayFabManager.Instance.InitedServer == false)
		{
			return;
		}
		if(UI_Manager.MINIGAME_OPENED)
		{
			return;
		}
		
		// A missing CreationTime defaults to now, giving 0d0h0m. Example: 90,061 seconds since
		// creation is 1 day, 1 hour, 1 minute and prints 1d1h1m; leftover seconds are dropped.
		TimeSpan timeSpan_Current = new TimeSpan(DateTime.Now.Ticks);
		double CreationTime = TotSaver.LoadDouble ("CreationTime", true, timeSpan_Current.TotalSeconds);
		double DiffSeconds = timeSpan_Current.TotalSeconds - CreationTime;

		TimeSpan tsCreation_Diff = TimeSpan.FromSeconds(DiffSeconds);
		string s_creationtime = tsCreation_Diff.Days + "d" + tsCreation_Diff.Hours + "h" +
		                        tsCreation_Diff.Minutes + "m";

		TimeSpan tsOnline = TimeSpan.FromSeconds(GameLogic.Instance.TotalTimeOnline);
		string s_online = tsOnline.Days + "d" + tsOnline.Hours + "h" + tsOnline.Minutes + "m";

		Currency CurrentMoney = new Currency();
		CurrentMoney.Value = GameLogic.Instance.CurrentMoney;
		CurrentMoney.Rebase();

		Currency HighestMoney = new Currency();
		HighestMoney.Value = GameLogic.Instance.MaxMoneyReachedEver;
		HighestMoney.Rebase();
		
	    ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "UpdateGenericPlayerData",
            FunctionParameter = new
			{
				Store = ConfigFile.StoreName,
				PlayerName = GameLogic.Instance.PlayerUserName,
				SelectedSkin = SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName,
				PlayerLevel = GameLogic.Instance.PlayerLvl,
				MaxLevelReached = GameLogic.Instance.Player_MaxLevelReached,
				Sublevel = GameLogic.Instance.PlayerSubLevel,
				Prestiges = PrestigeManager.Instance.PrestigesQty,
				LoginTimes = GameLogic.Instance.dLoginTimes,
				Ads =  "AdsOk:" + AdsManager.Instance.AdsOK + " - AdsFailed:" + AdsManager.Instance.AdsFailed
				                                                            + " *  Interstitial:" + AdsManager.Instance.QtyInterstitials,
				TimeSinceCreation = s_creationtime,
				TotalTimeOnline = s_online,
				CurrentMoney =  CurrentMoney.GetString(false),
				HighestMoney =  HighestMoney.GetString(false),
				ClickersDiscovered = GameLogic.Instance.QtyClickersUnlocked,
				QtyDiamonds = GameLogic.Instance.QtyDiamonds,
				APKVersion = Application.version,
			}
        };

        PlayFabClientAPI.ExecuteCloudScript(request, OnPlayer_GenericInfoUpdated,
		PlayFabManager.Instance.OnApiCallError, null);
	}
	
	/// <summary>
	/// Runs only after the cloud script call succeeds; the statistic update's success and error are
	/// both ignored.
	/// </summary>
	private void OnPlayer_GenericInfoUpdated(ExecuteCloudScriptResult result)
	{
		UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest();
		request.Statistics = new List<StatisticUpdate>();

		StatisticUpdate su = new StatisticUpdate();

		su.StatisticName = "MaxLevel Reached";
		su.Value = GameLogic.Instance.Player_MaxLevelReached;
		request.Statistics.Add(su);

		PlayFabClientAPI.UpdatePlayerStatistics(request, r =>
			{
				return;
			}, e =>
			{
				return;
			}, null);
	}

	/// <summary>
	/// Writes the app version and store name into the player's user data. Skipped when
	/// GameLogic.Instance is null or a minigame is open; the outcome is only logged.
	/// </summary>
	public void Update_Server_Vars ()
	{
		if (null == GameLogic.Instance)
		{ return;}
		
		if(UI_Manager.MINIGAME_OPENED)
		{
			return;
		}	
		PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest () { 
			Data = new Dictionary<string, string>() {
				{"APKVersion", Application.version },
				{"Store", ConfigFile.StoreName },
			}
		}, result =>
		{
			Debug.Log ("Playfab Player Vars updated");
		}, e=>
		{
			Debug.Log ("Playfab Player Vars updated ERROR");
		}, null);
	}

	/// <summary>
	/// Subscribes before starting the load so the event raised when loading ends reaches
	/// OnInventoryLoaded. Each call adds one more subscription until a successful load removes one.
	/// </summary>
	public void Get_User_Inventory()
	{
		GlobalEventsDispatcher.Instance.OnInventory_Loaded += OnInventoryLoaded;		
		InventoryManager.Instance.Load_Playfab_Inventory();
	}

	void Check_VersionToken ()
	{
	}
	
	/// <summary>
	/// Negative amounts are passed to SubstractDiamonds, which takes the absolute value, so -30
	/// removes 30. The int cast drops fractions: 12.9 adds 12.
	/// </summary>
	public void AddDiamonds(double Qty)
	{
		
		if (Qty < 0)
		{
			SubstractDiamonds(Qty);
			return;
		}
		
		
		AddUserVirtualCurrencyRequest request = new AddUserVirtualCurrencyRequest()
		{
			Amount = (int)Qty,
			VirtualCurrency = "GD" // Diamonds Code
		};

		PlayFabClientAPI.AddUserVirtualCurrency(request, r =>
		{
			Debug.Log("-------------------- ");
			Debug.Log(r.Balance);
			Diamonds_On_Server = r.Balance;
		},
		e => { Debug.LogError(e.ErrorMessage); }, null);
	}
	
	/// <summary>
	/// Uses the absolute value, so 30 and -30 both subtract 30; fractions are dropped by the int
	/// cast.
	/// </summary>
	public void SubstractDiamonds (double Qty)
	{
		SubtractUserVirtualCurrencyRequest request = new SubtractUserVirtualCurrencyRequest()
		{
			Amount = (int)Math.Abs(Qty),
			VirtualCurrency = "GD" // Diamonds Code
		};


		
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, r =>
		{
			Debug.Log("--   ------------------ ");
			Debug.Log(r.Balance);
			Diamonds_On_Server = r.Balance;
		},
		e => { Debug.LogError(e.ErrorMessage); }, null);
	}

	/// <summary>
	/// When the saved local count differs from Diamonds_On_Server in either direction, GameLogic
	/// and the save both take the server value; equal counts change nothing. Example: local 120 and
	/// server 100 leave 100 in both.
	/// </summary>
	public void CheckDiamonds()
	{
		Debug.Log( "************* CHECKING SYNCRO D *******************");
		double data = TotSaver.LoadDouble("QtyDiamonds", true, 0);

		Debug.Log("Local: " + data + "   Remote: " + Diamonds_On_Server);
		
		// The server's count stands: a local save holding more is not sent to it, it is set back.
		if (data > Diamonds_On_Server)
		{
			GameLogic.Instance.ForceDiamondsFromServer(Diamonds_On_Server);
			TotSaver.SaveDouble("QtyDiamonds", Diamonds_On_Server);
		}
		else
		if (data < Diamonds_On_Server)
		{
			GameLogic.Instance.ForceDiamondsFromServer(Diamonds_On_Server);
			TotSaver.SaveDouble("QtyDiamonds", Diamonds_On_Server);
		}
		
		
	}

}
