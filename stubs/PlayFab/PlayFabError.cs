// Stand-in for the PlayFab SDK's PlayFab.PlayFabError and PlayFabErrorCode: what an API call's error callback receives.
using System.Collections.Generic;

namespace PlayFab
{
	public enum PlayFabErrorCode
	{
		Unknown,
		ServiceUnavailable,
		NotAuthenticated,
		AccountNotFound,
		InvalidParams,
		ItemNotFound,
		NoRemainingUses,
	}

	public class PlayFabError
	{
		public int HttpCode;
		public PlayFabErrorCode Error;
		public string ErrorMessage;
		public Dictionary<string, List<string>> ErrorDetails;
	}
}
