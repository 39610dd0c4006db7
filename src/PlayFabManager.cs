using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PlayFab;
using PlayFab.ClientModels;

#if UNITY_IPHONE
using UnityEngine.iOS;
#endif

public class PlayFabManager : MonoBehaviour
{
		public static PlayFabManager Instance;
	
		public static string TITLE_ID_ALPHASTAGE = "YOUR_PLAYFAB_TITLE_ID";	
		public static string TITLE_ID_DEVELOPMENT = "YOUR_PLAYFAB_DEV_TITLE_ID";	

		public delegate void OnDailyRewardsLoaded_Delegate();
		public OnDailyRewardsLoaded_Delegate OnDailyRewardsLoaded;

		public string PlayFabId;
		public bool InitedServer;
		public bool NAN_DETECTION;

	//-----------------------------------------------------------------------
	private void Awake()
	{
		Instance = this;
		InitedServer = false;
		NAN_DETECTION = false;
	}

	private void Start(){
		NAN_DETECTION = TotPlayerPref.GetBoolean ("NAN_DETECTION", false);
	}

	public void Initialize()
	{	
		PlayFabSettings.TitleId = TITLE_ID_ALPHASTAGE;
		Login( PlayFabSettings.TitleId ); 
	}

	public void Login(string titleId)
	{
        LoginWithCustomIDRequest request = new LoginWithCustomIDRequest(){ TitleId = titleId, CreateAccount = true , CustomId = SystemInfo.deviceUniqueIdentifier };
		
		Debug.Log("Playfab: Will try Login ----------");

        PlayFabClientAPI.LoginWithCustomID(request,
			(LoginResult result) =>
			{
				PlayFabId = result.PlayFabId;

				bool JustCreated = false;

				if( result.NewlyCreated ){
					JustCreated = true;
				}

				Debug.Log("Playfab: Newly created? " + result.NewlyCreated );

				JustCreated = JustCreated || !TotSaver.LoadBoolean("PFabUserExists" , true , false );

				if( JustCreated )
				{
					Debug.Log("------------- FIRST TIME LOGIN ---");
					TotSaver.SaveBoolean("PFabUserExists" , true);
				}else{
					Debug.Log("Playfab: Login OK --- ID:" + PlayFabId );
					InitedServer = true;
				}
				GlobalEventsDispatcher.Instance.Dispatch_On_PlayfabLoggedIn( true );
			},

			(PlayFabError error) =>
			{
				Debug.Log("Error logging in player with custom ID:");
				Debug.Log(error.ErrorMessage);

				GlobalEventsDispatcher.Instance.Dispatch_On_PlayfabLoggedIn( false );
			});
	}

	public void Init_AfterGameLogic()
	{
		if( !PlayFabClientAPI.IsClientLoggedIn() )
		{
			return;
		}

			GetPlayfab_CheckDailyRewards();
			CheckIfNewer_News();

	}

	public void OnApiCallError( PlayFabError err )
	{
		string httpCode = string.Format("HTTP:{0}", err.HttpCode);
		string errorType = string.Format("ERROR:{0} -- {1}", err.Error, err.ErrorMessage);
		string errorDetails = string.Empty;
		if(err.ErrorDetails != null)
		{
			foreach(KeyValuePair<string, List<string>> item in err.ErrorDetails)
			{
				errorDetails += string.Format("{0} \n", item.ToString());
			}
		}
		Debug.LogError( string.Format("{0}\n {1}\n {2}\n", httpCode, errorType, errorDetails) );
	}


	public IEnumerator DelayedLog( string EventNameString , Dictionary<string,object> BodyDict = null ){
		
		while(!PlayFabClientAPI.IsClientLoggedIn() )
		{
			yield return null; 
		}

		Debug.Log("Delayed " + EventNameString );
		LogEvent( EventNameString , BodyDict , true );
	}

	public void LogEvent( string EventNameString , Dictionary<string,object> BodyDict = null , bool ComesFromDelayed = false ){

		if ( double.IsNaN(GameLogic.Instance.CurrentMoney) || double.IsInfinity(GameLogic.Instance.CurrentMoney)   ){

			if( !NAN_DETECTION ){
				TotPlayerPref.SetBoolean ("NAN_DETECTION", true );
				NAN_DETECTION = true;
				EventNameString = "NAN_DETECTED";
			}else{
				return;
			}



		}
		
		if( BodyDict == null ){
			BodyDict = new Dictionary<string, object> ();
		}
		
		if( !ComesFromDelayed ){
			BodyDict.Add ("APKVersion", Application.version);
			// true when the event must wait for the login (DelayedLog sends it with this body later)
			BodyDict.Add ("LoginDelayed", !PlayFabClientAPI.IsClientLoggedIn ());
		}
		
		
		if ( !PlayFabClientAPI.IsClientLoggedIn () ) {
			StartCoroutine (DelayedLog (EventNameString, BodyDict));
			return;
		}
		
     	var request = new WriteClientPlayerEventRequest() { EventName = EventNameString , Body = BodyDict  };
				
		PlayFabClientAPI.WritePlayerEvent(request,
					result => {
					},
					error => {
						Debug.Log("Error Login Event: ");
						Debug.Log(error.ErrorMessage);
					});
	}
	
	public void CheckIfNewer_News(){
		GetTitleNewsRequest request = new GetTitleNewsRequest();


		if (GameLogic.Instance.Player_MaxLevelReached < 5) {
			return;
		}

		PlayFabClientAPI.GetTitleNews( request ,
		               result => {
			Debug.Log("Playfab --> News Suceesfully loaded");

			
					if( result.News.Count > 0 ){
						string value = result.News[0].Timestamp.ToString();
						string key = PlayerPrefs.GetString("LastUpdatedNews_Timestamp" , "kdkdkddkdkdkd" );
																 
						if( value != key)
						{
							UIPanel_LeftNotifs.Instance.ShowNotifIcon_News();	
							PlayerPrefs.SetString("LastUpdatedNews_Timestamp" , value );
						}
					}
		               },
		               error => {
			Debug.Log("Playfab Error: Error On Loading News");
		               });
	}


// -------------- SERVER STUFF


		void Update(){



		}

		public void Reset_VolatileData_OnFirstPlay(){
			Debug.Log("Playfab: Will init Player for first time online");
			var request = new ExecuteCloudScriptRequest() 
			{ 
				FunctionName = "ResetVolatileData", 
				FunctionParameter = new { Reason = "JustCreated" }
			};

			PlayFabClientAPI.ExecuteCloudScript ( request , On_PlayerInitedOnline, Instance.OnApiCallError, null);
		}


		void On_PlayerInitedOnline (ExecuteCloudScriptResult result){
			if (result.Error != null) {
				Debug.LogError ("Playfab : User not inited online error");
				Debug.LogError (result.Error.Message);
				return;
			}

			Debug.Log ("Playfab: Player Re-Inited Online");
			Debug.Log ( result.FunctionResult );
			InitedServer = true;
			TotSaver.SaveBoolean("PFabUserExists" , true);
		}


	public void GetPlayfab_CheckDailyRewards( ){
		
		if (! InitedServer) {
			return;
		}

		Debug.Log ("Checking-in with Server...");


		var request = new ExecuteCloudScriptRequest () {
				FunctionName = "CheckDailyRewards"
		};
		
		PlayFabClientAPI.ExecuteCloudScript (request, On_CheckDailyRewards , Instance.OnApiCallError, null );

	}

	void On_CheckDailyRewards (ExecuteCloudScriptResult result)
	{
		if (result.Error != null) {
			return;
		}
		
		JSON_Answer<JSON_DailyReward> DailyReward = JsonUtility.FromJson<JSON_Answer<JSON_DailyReward>>(result.FunctionResult.ToString());

		GameLogic.Instance.ManagerRewards.TimeForDailyEnableToCollect = double.Parse (DailyReward.data.TimeForNextReward);

		Debug.Log ("Playfab: DailyRewards Loaded");

		if (OnDailyRewardsLoaded != null) {
			OnDailyRewardsLoaded ();
		}
	}


	public void SaveOnCloud( bool _IsAuto = true){

		if (!InitedServer) {
			return;
		}

	if ( !PlayFabClientAPI.IsClientLoggedIn () ) {
			return;
		}

		var request = new ExecuteCloudScriptRequest () {
			FunctionName = "SaveUserCloudData",
			FunctionParameter = new { IsAuto = _IsAuto , TotSaverFile = TotSaver.CreateJson() }
		};
		PlayFabClientAPI.ExecuteCloudScript (request, On_CloudSaved, Instance.OnApiCallError, null);
	}

	void On_CloudSaved(ExecuteCloudScriptResult result)
	{
		
		if (result.Error != null) {
			Debug.LogError("API Error on --- SAVING ON CLOUD ");

			foreach (var log in result.Logs)
			{
				Debug.Log("--------------------------");
				print(log.Message);
				Debug.Log("--------------------------");
				print(log.Data);
			}
			
		}else{
			Debug.Log ("---- PLAYFAB: Cloud Saved " );
			ToolBox.Log (result.FunctionResult.ToString() );
		}

	}

}
