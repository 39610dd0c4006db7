// Stand-in for the PlayFab SDK's PlayFab.PlayFabClientAPI: each call is answered by the local server stand-in
// (PlayFabLocalServer) and its result or error reaches the callback on the next frame, like the real SDK's web calls.
using System;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public static class PlayFabClientAPI
	{
		/// <summary>True once a login has answered, for the data folder it was made in.</summary>
		public static bool IsClientLoggedIn()
		{
			return PlayFabLocalServer.LoggedInPlayFabId != null;
		}

		/// <summary>
		/// Every call in this stub ignores customData, whereas the SDK hands it back in the
		/// CustomData of the result or the error.
		/// </summary>
		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			LoginResult result = null;
			PlayFabError error = null;
			try { result = PlayFabLocalServer.LoginWithCustomID(request); }
			catch (PlayFabLocalServer.ServerError e) { error = e.Error; }
			string folder = Application.persistentDataPath;

			Engine.NextFrame(() =>
			{
				if (error != null)
				{
					if (errorCallback != null) errorCallback(error);
					return;
				}
				PlayFabLocalServer.StartSession(result.PlayFabId, folder);
				if (resultCallback != null) resultCallback(result);
			});
		}

		public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.GetTitleData(request), resultCallback, errorCallback);
		}

		public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.GetTitleNews(request), resultCallback, errorCallback);
		}

		public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.GetUserData(request), resultCallback, errorCallback);
		}

		public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.UpdateUserData(request), resultCallback, errorCallback);
		}

		public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.GetPlayerCombinedInfo(request), resultCallback, errorCallback);
		}

		public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.ModifyVirtualCurrency(request.VirtualCurrency, request.Amount), resultCallback, errorCallback);
		}

		public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.ModifyVirtualCurrency(request.VirtualCurrency, -request.Amount), resultCallback, errorCallback);
		}

		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.UpdatePlayerStatistics(request), resultCallback, errorCallback);
		}

		public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.WritePlayerEvent(request), resultCallback, errorCallback);
		}

		public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.ExecuteCloudScript(request), resultCallback, errorCallback);
		}

		public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.GetUserInventory(request), resultCallback, errorCallback);
		}

		public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.ConsumeItem(request), resultCallback, errorCallback);
		}

		public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Call(() => PlayFabLocalServer.GetCatalogItems(request), resultCallback, errorCallback);
		}

		// Answers now (a call made before the login has answered is refused, as the SDK does) and delivers next frame.
		static void Call<T>(Func<T> answer, Action<T> resultCallback, Action<PlayFabError> errorCallback)
		{
			T result = default(T);
			PlayFabError error = null;
			// For a call made before login, the SDK throws a PlayFabException at once. This stub
			// instead passes a NotAuthenticated error with HTTP code 401 to errorCallback on the
			// next frame.
			if (!IsClientLoggedIn())
				error = PlayFabLocalServer.NewError(PlayFabErrorCode.NotAuthenticated, 401, "Must be logged in to call this method");
			else
			{
				try { result = answer(); }
				catch (PlayFabLocalServer.ServerError e) { error = e.Error; }
			}

			Engine.NextFrame(() =>
			{
				if (error != null)
				{
					if (errorCallback != null) errorCallback(error);
				}
				else if (resultCallback != null) resultCallback(result);
			});
		}
	}
}
