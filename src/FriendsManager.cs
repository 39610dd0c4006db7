/*
 * Runs the server's "Get_FriendsList" cloud script and parses its JSON answer into Friends. Awake
 * sets an empty array, so Friends is never null even before a load or after an error.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The player's friends as the server lists them (JSON_FriendsList). Loaded once at start; a
/// failed load leaves the list empty.
/// </summary>
public class FriendsManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static FriendsManager Instance;
	void Awake()
	{
		Instance = this;
		Friends = new JSON_OneFriend[0];
	}
	#endregion

	public JSON_OneFriend[] Friends;

	//*****************************************************************
	public void LoadFriendList()
	{
		// Without a login nothing is requested and Friends keeps its current array.
		if (PlayFabClientAPI.IsClientLoggedIn() == false)
		{
			return;
		}

		ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "Get_FriendsList",
		};
		PlayFabClientAPI.ExecuteCloudScript(request, On_FriendsList_Retrieved, (PlayFabError e) => {
			Debug.Log("Playfab: Friends List ERROR " + e.ErrorMessage);
		}, null);
	}

	void On_FriendsList_Retrieved(ExecuteCloudScriptResult result)
	{
		if (result.Error != null)
		{
			Debug.Log("Playfab: Friends List ERROR " + result.Error.Message);
			return;
		}

		// Every backslash is removed before parsing, so escaped quotes in the returned text read
		// as plain JSON quotes.
		string JSONString = result.FunctionResult.ToString().Replace(@"\", string.Empty);
		JSON_Answer<JSON_FriendsList> Answer = JsonUtility.FromJson<JSON_Answer<JSON_FriendsList>>(JSONString);

		// A null data or friends list keeps the previous array.
		if (null != Answer.data && null != Answer.data.Friends)
		{
			Friends = Answer.data.Friends;
		}
		Debug.Log("Playfab: Friends List RECEIVED " + Friends.Length);
	}
}
