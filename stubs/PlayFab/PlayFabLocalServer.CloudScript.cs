// Part of the PlayFab server stand-in (not a PlayFab name): the CloudScript functions the game calls through
// ExecuteCloudScript, each computing its answer from the request and the stored state, in the JSON shape the calling
// code parses ({"messageValue":"OK","data":{...}}, see JSON_Answer.cs and JSON_Friend.cs). An unknown function, or a
// refused one, answers with result.Error set, as PlayFab does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using PlayFab.ClientModels;

namespace PlayFab
{
	public static partial class PlayFabLocalServer
	{
		internal class ScriptError : Exception
		{
			public readonly string Code;
			public ScriptError(string code, string message) : base(message) { Code = code; }
		}

		static readonly JsonSerializerOptions ParameterJson = new JsonSerializerOptions
		{
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		};

		static readonly JsonSerializerOptions AnswerJson = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		static readonly Dictionary<string, Func<JsonElement, object>> Functions = new Dictionary<string, Func<JsonElement, object>>()
		{
			{ "CheckDailyRewards", CheckDailyRewards },
			{ "CollectDailyReward", CollectDailyReward },
			{ "Get_TeamsAndTournaments_Data", Get_TeamsAndTournaments_Data },
			{ "SelectTeam", SelectTeam },
			{ "AddPrestigeTeamPoints", AddPrestigeTeamPoints },
			{ "CollectBountyTournament", CollectBountyTournament },
			{ "Get_LeaderboardForTournament", Get_LeaderboardForTournament },
			{ "SupportCode", SupportCode },
			{ "UpdateGenericPlayerData", UpdateGenericPlayerData },
			{ "ReLoggedEvent", ReLoggedEvent },
			{ "SaveUserCloudData", SaveUserCloudData },
			{ "ResetVolatileData", ResetVolatileData },
			{ "OnResetVersion_Reward", OnResetVersion_Reward },
			{ "CheckIfTournamentFinished", CheckIfTournamentFinished },
			{ "Get_FriendsList", Get_FriendsList },
		};

		internal static ExecuteCloudScriptResult ExecuteCloudScript(ExecuteCloudScriptRequest request)
		{
			ExecuteCloudScriptResult result = new ExecuteCloudScriptResult() { Logs = new List<LogStatement>() };
			Func<JsonElement, object> function;
			if (request.FunctionName == null || !Functions.TryGetValue(request.FunctionName, out function))
			{
				result.Error = new ScriptExecutionError() { Error = "CloudScriptNotFound", Message = "No function named " + request.FunctionName + " was found to execute" };
				return result;
			}

			JsonElement parameters = request.FunctionParameter == null
				? default(JsonElement)
				: JsonSerializer.SerializeToElement(request.FunctionParameter, request.FunctionParameter.GetType(), ParameterJson);
			// Only a ScriptError is turned into result.Error and a log line here. Any other
			// exception thrown by a function leaves ExecuteCloudScript and reaches its caller.
			// PlayFab differs: it reports an exception thrown inside a CloudScript function in the
			// result's Error rather than failing the call.
			try
			{
				result.FunctionResult = function(parameters);
			}
			catch (ScriptError e)
			{
				result.Error = new ScriptExecutionError() { Error = e.Code, Message = e.Message };
				result.Logs.Add(new LogStatement() { Message = e.Message, Data = request.FunctionName });
			}
			return result;
		}

		// ---------------------------------------------------------------- helpers
		static string Answer(object data)
		{
			return JsonSerializer.Serialize(new { messageValue = "OK", data = data }, AnswerJson);
		}

		static bool Has(JsonElement parameters, string name, out JsonElement value)
		{
			value = default(JsonElement);
			return parameters.ValueKind == JsonValueKind.Object && parameters.TryGetProperty(name, out value) && value.ValueKind != JsonValueKind.Null;
		}

		static string ParamString(JsonElement parameters, string name)
		{
			JsonElement value;
			if (!Has(parameters, name, out value)) return null;
			return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
		}

		static double ParamNumber(JsonElement parameters, string name)
		{
			JsonElement value;
			double number;
			if (Has(parameters, name, out value))
			{
				if (value.ValueKind == JsonValueKind.Number) return value.GetDouble();
				if (value.ValueKind == JsonValueKind.String && double.TryParse(value.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
			}
			throw new ScriptError("InvalidArguments", "A number is required in " + name);
		}

		static double NowMs()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		static string Text(double number)
		{
			return number.ToString("R", CultureInfo.InvariantCulture);
		}

		// ---------------------------------------------------------------- daily rewards
		// Seconds until the next daily reward: one period after the last one collected, 0 when due.
		static object CheckDailyRewards(JsonElement parameters)
		{
			return Answer(new { TimeForNextReward = ((long)Math.Ceiling(SecondsToDailyReward(Settings(), Player()))).ToString(CultureInfo.InvariantCulture) });
		}

		static double SecondsToDailyReward(LocalSettings settings, PlayerRecord player)
		{
			if (player.LastDailyReward == null) return 0;
			double left = (player.LastDailyReward.Value.AddSeconds(settings.DailyRewardPeriodSeconds) - DateTime.UtcNow).TotalSeconds;
			return Math.Max(0, left);
		}

		// Collects the due daily reward: the next day of the calendar (after its last day, the first again), and
		// remembers the day and the time (Status "OK"). While not due, nothing changes (Status "NOT_DUE").
		static object CollectDailyReward(JsonElement parameters)
		{
			LocalSettings settings = Settings();
			PlayerRecord player = Player();
			int day = (player.DailyRewardDay + 1) % Math.Max(1, settings.DailyRewardCalendarDays);
			if (SecondsToDailyReward(settings, player) > 0)
				return Answer(new { RewardNumberOnCalendar = day, Status = "NOT_DUE" });

			player.DailyRewardDay = day;
			player.LastDailyReward = DateTime.UtcNow;
			Save();
			return Answer(new { RewardNumberOnCalendar = day, Status = "OK" });
		}

		// ---------------------------------------------------------------- teams and tournaments
		// The running tournament; tournaments whose end time has passed are closed first (teams ranked by points,
		// medals given, the players' points moved to their last ones) and the next one starts where it ended.
		static TournamentRecord Tournament(LocalSettings settings)
		{
			ServerState s = State;
			double duration = settings.TournamentDurationSeconds * 1000d;
			if (duration <= 0)
				throw new ScriptError("InvalidSettings", "TournamentDurationSeconds must be above 0");
			double now = NowMs();
			if (s.Tournament == null)
			{
				s.Tournament = new TournamentRecord() { Number = 1, StartTime = now, EndTime = now + duration };
				for (int i = 0; i < TeamCount; i++)
					s.Tournament.Teams.Add(new TeamStatusRecord() { LastPos = i + 1 });
			}
			while (now >= s.Tournament.EndTime)
				CloseTournament(s, s.Tournament, duration);
			return s.Tournament;
		}

		static void CloseTournament(ServerState s, TournamentRecord t, double duration)
		{
			// Highest points first; equal points keep the teams' order.
			List<int> ranking = Enumerable.Range(0, t.Teams.Count).OrderByDescending(i => t.Teams[i].Points).ToList();
			for (int pos = 0; pos < ranking.Count; pos++)
			{
				TeamStatusRecord team = t.Teams[ranking[pos]];
				team.LastPos = pos + 1;
				team.LastPoints = team.Points;
				team.MedalsByPos[pos]++;
				team.Points = 0;
			}

			foreach (PlayerRecord player in s.Players.Values)
			{
				TeamRecord record = player.Team;
				if (record == null) continue;
				int team = int.Parse(record.SelectedTeam, CultureInfo.InvariantCulture);
				if (team >= 0)
				{
					record.TournamentsPlayed++;
					record.TimesPlayedByTeam[team]++;
					int pos = (int)t.Teams[team].LastPos;
					if (pos <= record.Medals.Length) record.Medals[pos - 1]++;
				}
				else
				{
					record.RegisteredAtTournamentNumber = t.Number + 1;
				}
				record.PointsLast = record.PointsNow;
				record.PointsNow = 0;
			}

			t.Number++;
			t.StartTime = t.EndTime;
			t.EndTime = t.StartTime + duration;
		}

		static TeamRecord TeamOf(PlayerRecord player, TournamentRecord t)
		{
			if (player.Team == null)
				player.Team = new TeamRecord() { RegisteredAtTournamentNumber = t.Number };
			return player.Team;
		}

		static object PlayerData(TeamRecord r)
		{
			return new
			{
				r.SelectedTeam,
				r.SelectedDate,
				r.LastTournamentEarned,
				r.TournamentsPlayed,
				r.RegisteredAtTournamentNumber,
				r.PointsNow,
				r.PointsLast,
				r.Medals,
				r.TimesPlayedByTeam,
			};
		}

		static object Get_TeamsAndTournaments_Data(JsonElement parameters)
		{
			TournamentRecord t = Tournament(Settings());
			TeamRecord team = TeamOf(Player(), t);
			Save();

			double now = NowMs();
			var teams = t.Teams.Select((s, i) => new { ID = i, s.Points, s.LastPos, s.LastPoints, s.MedalsByPos }).ToList();
			return Answer(new
			{
				GlobalData = new
				{
					t.Number,
					t.StartTime,
					t.EndTime,
					TimeToFinish = Math.Max(0, t.EndTime - now),
					Duration = t.EndTime - t.StartTime,
					TeamsStatus = teams,
				},
				PlayerData = PlayerData(team),
			});
		}

		// IDSelected "0".."4". Choosing a first team registers the player for the running tournament.
		static object SelectTeam(JsonElement parameters)
		{
			string id = ParamString(parameters, "IDSelected");
			int index;
			if (id == null || !int.TryParse(id, NumberStyles.None, CultureInfo.InvariantCulture, out index) || index >= TeamCount)
				throw new ScriptError("InvalidArguments", "IDSelected must be a team from 0 to " + (TeamCount - 1) + ": " + id);

			TournamentRecord t = Tournament(Settings());
			TeamRecord team = TeamOf(Player(), t);
			if (team.SelectedTeam == "-1")
				team.RegisteredAtTournamentNumber = t.Number;
			team.SelectedTeam = index.ToString(CultureInfo.InvariantCulture);
			team.SelectedDate = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
			Save();
			return Answer(PlayerData(team));
		}

		// Adds the points to the player and, with a team chosen, to the team and to the tournament's leaderboard.
		static object AddPrestigeTeamPoints(JsonElement parameters)
		{
			double points = ParamNumber(parameters, "PrestigePointsToSubmit");
			if (double.IsNaN(points) || double.IsInfinity(points) || points < 0)
				throw new ScriptError("InvalidArguments", "PrestigePointsToSubmit must be a number of 0 or more: " + Text(points));

			TournamentRecord t = Tournament(Settings());
			PlayerRecord player = Player();
			TeamRecord team = TeamOf(player, t);
			team.PointsNow += points;

			double teamPoints = 0;
			int index = int.Parse(team.SelectedTeam, CultureInfo.InvariantCulture);
			if (index >= 0)
			{
				t.Teams[index].Points += points;
				teamPoints = t.Teams[index].Points;

				string number = t.Number.ToString(CultureInfo.InvariantCulture);
				if (!t.Scores.ContainsKey(number)) t.Scores[number] = new Dictionary<string, ScoreRecord>();
				ScoreRecord score;
				if (!t.Scores[number].TryGetValue(LoggedInPlayFabId, out score))
					t.Scores[number][LoggedInPlayFabId] = score = new ScoreRecord();
				score.Points += points;
				score.Team = team.SelectedTeam;
			}
			Save();
			return Answer(new { team.SelectedTeam, team.PointsNow, TeamPoints = teamPoints });
		}

		// EarnedTournamentNumber is the running tournament as the game knows it: the bounty is the one before it, due
		// once, when the player had a team in it.
		static object CollectBountyTournament(JsonElement parameters)
		{
			int earnedNumber = (int)ParamNumber(parameters, "EarnedTournamentNumber");
			TournamentRecord t = Tournament(Settings());
			PlayerRecord player = Player();
			TeamRecord team = TeamOf(player, t);
			int collected = earnedNumber - 1;
			if (collected < 1 || collected >= t.Number || collected <= team.LastTournamentEarned || collected < team.RegisteredAtTournamentNumber || team.SelectedTeam == "-1")
				throw new ScriptError("NothingToCollect", "No tournament bounty to collect for tournament " + collected);

			double earned = 0;
			Dictionary<string, ScoreRecord> scores;
			ScoreRecord score;
			if (t.Scores.TryGetValue(collected.ToString(CultureInfo.InvariantCulture), out scores) && scores.TryGetValue(LoggedInPlayFabId, out score))
				earned = score.Points;

			team.LastTournamentEarned = collected;
			Save();
			return Answer(new { lastNumber = (double)collected, lastEarned = earned });
		}

		// The players of that tournament by points, highest first, with what their last generic data says of them.
		static object Get_LeaderboardForTournament(JsonElement parameters)
		{
			int number = (int)ParamNumber(parameters, "TournamentNumber");
			Tournament(Settings());
			ServerState s = State;
			Save();

			Dictionary<string, ScoreRecord> scores;
			if (!s.Tournament.Scores.TryGetValue(number.ToString(CultureInfo.InvariantCulture), out scores))
				scores = new Dictionary<string, ScoreRecord>();
			List<KeyValuePair<string, ScoreRecord>> ranking = scores.OrderByDescending(p => p.Value.Points).ToList();

			var players = ranking.Select((p, i) =>
			{
				PlayerRecord player;
				s.Players.TryGetValue(p.Key, out player);
				JsonElement generic = player != null && player.GenericData.HasValue ? player.GenericData.Value : default(JsonElement);
				double level;
				JsonElement value;
				if (!Has(generic, "PlayerLevel", out value) || !value.TryGetDouble(out level)) level = 0;
				return new
				{
					PlayFabId = p.Key,
					PlayerName = ParamString(generic, "PlayerName") ?? "",
					StatValue = Text(p.Value.Points),
					Position = (i + 1).ToString(CultureInfo.InvariantCulture),
					Skin = ParamString(generic, "SelectedSkin") ?? "",
					PlayerLevel = (int)level,
					SelectedTeam = p.Value.Team,
				};
			}).ToList();

			int mine = ranking.FindIndex(p => p.Key == LoggedInPlayFabId);
			return Answer(new
			{
				ThisPlayerPosition = mine >= 0 ? mine : ranking.Count,
				ThisPlayerPoints = mine >= 0 ? ranking[mine].Value.Points : 0,
				playersList = players,
			});
		}

		// The admin check needs the admin password, which the game does not hold: always refused.
		static object CheckIfTournamentFinished(JsonElement parameters)
		{
			throw new ScriptError("NotAuthorized", "CheckIfTournamentFinished is an admin function: the admin password was not accepted");
		}

		// ---------------------------------------------------------------- support codes
		// A code of the settings answers its data (its gift, if any, reaches the inventory on the first redemption);
		// any other code answers "ERROR_NO_CODE".
		static object SupportCode(JsonElement parameters)
		{
			string code = ParamString(parameters, "ClearAccount");
			LocalSettings settings = Settings();
			SupportCodeSetting found = settings.SupportCodes.FirstOrDefault(c => c.CODE == code);
			if (found == null)
				return "ERROR_NO_CODE";

			PlayerRecord player = Player();
			if (!player.RedeemedSupportCodes.Contains(found.CODE))
			{
				player.RedeemedSupportCodes.Add(found.CODE);
				if (found.GiftItemId != null)
				{
					CatalogSetting item = settings.Catalog.FirstOrDefault(c => c.ItemId == found.GiftItemId);
					if (item == null)
						throw new ScriptError("InvalidSettings", "The gift " + found.GiftItemId + " of code " + found.CODE + " is not in the catalog");
					Dictionary<string, string> customData = found.GiftCustomMessage == null ? null : new Dictionary<string, string>() { { "CustomMessage", found.GiftCustomMessage } };
					Grant(player, item, customData);
				}
				Save();
			}
			return Answer(new { found.ID, found.CODE, found.TYPE, found.VALUE, found.MESSAGE });
		}

		// ---------------------------------------------------------------- player records
		// Stores the player's generic data as sent (the leaderboards read PlayerName, SelectedSkin and PlayerLevel).
		static object UpdateGenericPlayerData(JsonElement parameters)
		{
			PlayerRecord player = Player();
			player.GenericData = parameters.ValueKind == JsonValueKind.Undefined ? (JsonElement?)null : parameters.Clone();
			Save();
			return Answer(player.GenericData);
		}

		// The player's friends (JSON_FriendsList), each with what its last generic data and team record say of it.
		static object Get_FriendsList(JsonElement parameters)
		{
			ServerState s = State;
			var friends = Player().Friends.Select(id =>
			{
				PlayerRecord friend;
				s.Players.TryGetValue(id, out friend);
				JsonElement generic = friend != null && friend.GenericData.HasValue ? friend.GenericData.Value : default(JsonElement);
				JsonElement value;
				double level;
				if (!Has(generic, "PlayerLevel", out value) || !value.TryGetDouble(out level)) level = 0;
				TeamRecord team = friend == null ? null : friend.Team;
				return new
				{
					FriendPlayFabId = id,
					Skin = ParamString(generic, "SelectedSkin") ?? "",
					PlayerName = ParamString(generic, "PlayerName") ?? "",
					PlayerLevel = (int)level,
					SelectedTeam = team == null ? "-1" : team.SelectedTeam,
					PointsNow = team == null ? 0 : team.PointsNow,
					PointsLast = team == null ? 0 : team.PointsLast,
				};
			}).ToList();
			return Answer(new { Friends = friends });
		}

		static object ReLoggedEvent(JsonElement parameters)
		{
			PlayerRecord player = Player();
			player.LastReLogged = parameters.ValueKind == JsonValueKind.Undefined ? (JsonElement?)null : parameters.Clone();
			player.ReLoggedTimes++;
			Save();
			return Answer(new { player.ReLoggedTimes });
		}

		static object SaveUserCloudData(JsonElement parameters)
		{
			JsonElement isAuto;
			PlayerRecord player = Player();
			player.CloudSave = new CloudSaveRecord()
			{
				IsAuto = Has(parameters, "IsAuto", out isAuto) && isAuto.ValueKind == JsonValueKind.True,
				TotSaverFile = ParamString(parameters, "TotSaverFile"),
				SavedAt = DateTime.UtcNow,
			};
			Save();
			return Answer(new { player.CloudSave.IsAuto, player.CloudSave.SavedAt, Length = player.CloudSave.TotSaverFile == null ? 0 : player.CloudSave.TotSaverFile.Length });
		}

		// Starts the player's volatile server data afresh (team and tournament record, daily-reward calendar).
		static object ResetVolatileData(JsonElement parameters)
		{
			string reason = ParamString(parameters, "Reason");
			PlayerRecord player = Player();
			player.Team = null;
			player.LastDailyReward = null;
			player.DailyRewardDay = -1;
			player.LastVolatileReset = reason;
			Save();
			return Answer(new { Reason = reason });
		}

		// Records the version reset the game asks for (its data is wiped on the device; the server keeps the rest).
		static object OnResetVersion_Reward(JsonElement parameters)
		{
			PlayerRecord player = Player();
			player.VersionResets++;
			Save();
			return Answer(new { player.VersionResets });
		}
	}
}
