// Stand-in for the PlayFab SDK's PlayFab.PlayFabSettings: the title id the game sets, and (not a PlayFab name) the
// settings file the local server stand-in reads its title data, news, catalog and support codes from.
using System;
using System.IO;

namespace PlayFab
{
	public static class PlayFabSettings
	{
		public static string TitleId;

		/// <summary>The local server's settings: PlayFab/PlayFabSettings.json beside the stand-in, copied to the output
		/// of whoever references it. A test may point this at its own file; it is read again on every call.</summary>
		public static string LocalSettingsFile { get; set; } = Path.Combine(AppContext.BaseDirectory, "PlayFab", "PlayFabSettings.json");
	}
}
