// Stand-in for Stan's Assets Android Native's GooglePlayManager: the achievements of Google Play Games, kept locally.
// UnlockAchievement (by the achievement's name, as the SDK does) remembers its id in a JSON file in the data folder
// and reports through ActionAchievementUpdated on the next frame; GetAchievement (by id) reports its state. The ids and
// names are those listed in GooglePlay/GooglePlayAchievements.json beside the stand-in (the game's Play Console list).
// Submitted scores are kept for the run (the best one of each leaderboard). The UI calls print what they would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	const string StateFileName = "googleplay.json";

	public static event Action<GP_AchievementResult> ActionAchievementUpdated = delegate { };

	class AchievementEntry
	{
		public string Id { get; set; }
		public string Name { get; set; }
	}

	static HashSet<string> unlocked;
	static string loadedPath;
	static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

	// A reset of the engine is a new run of the game: what it subscribed and cached goes.
	static GooglePlayManager()
	{
		Engine.OnReset += () =>
		{
			ActionAchievementUpdated = delegate { };
			unlocked = null;
			loadedPath = null;
			bestScores.Clear();
		};
	}

	public GPAchievement GetAchievement(string achievementId)
	{
		return new GPAchievement(Unlocked().Contains(achievementId) ? GPAchievementState.STATE_UNLOCKED : GPAchievementState.STATE_REVEALED);
	}

	public void UnlockAchievement(string achievementName)
	{
		AchievementEntry entry = Achievements().FirstOrDefault(a => a.Name == achievementName);
		string id = entry != null ? entry.Id : achievementName;
		if (Unlocked().Add(id))
		{
			File.WriteAllText(loadedPath, JsonSerializer.Serialize(unlocked.OrderBy(s => s, StringComparer.Ordinal).ToList()));
			Console.WriteLine("[Google Play] Achievement unlocked: " + achievementName);
		}
		Engine.NextFrame(() => ActionAchievementUpdated(new GP_AchievementResult()));
	}

	public void ShowAchievementsUI()
	{
		HashSet<string> done = Unlocked();
		Console.WriteLine("[Google Play] Achievements:");
		foreach (AchievementEntry a in Achievements())
			Console.WriteLine("  " + a.Name + (done.Contains(a.Id) ? " (unlocked)" : " (locked)"));
	}

	public void SubmitScore(string leaderboardName, long score)
	{
		if (!bestScores.TryGetValue(leaderboardName, out long best) || score > best) bestScores[leaderboardName] = score;
		Console.WriteLine("[Google Play] Score " + score + " submitted to " + leaderboardName);
	}

	public void ShowLeaderBoardsUI()
	{
		Console.WriteLine("[Google Play] Leaderboards:");
		foreach (KeyValuePair<string, long> board in bestScores) Console.WriteLine("  " + board.Key + ": " + board.Value);
	}

	// The ids unlocked so far, read again when the data folder changes.
	static HashSet<string> Unlocked()
	{
		string path = Path.Combine(Application.persistentDataPath, StateFileName);
		if (unlocked == null || path != loadedPath)
		{
			unlocked = File.Exists(path) ? new HashSet<string>(JsonSerializer.Deserialize<List<string>>(File.ReadAllText(path))) : new HashSet<string>();
			loadedPath = path;
		}
		return unlocked;
	}

	static List<AchievementEntry> Achievements()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "GooglePlay", "GooglePlayAchievements.json");
		if (!File.Exists(path)) return new List<AchievementEntry>();
		return JsonSerializer.Deserialize<List<AchievementEntry>>(File.ReadAllText(path));
	}
}
