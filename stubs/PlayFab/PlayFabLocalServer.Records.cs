// Part of the PlayFab server stand-in (not a PlayFab name): the shapes of its stored state (a JSON file in the data
// folder) and of its settings file (title data, news, catalog, support codes, tournament and daily-reward clocks).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace PlayFab
{
	public static partial class PlayFabLocalServer
	{
		internal class ServerState
		{
			public Dictionary<string, string> Accounts { get; set; } = new Dictionary<string, string>();	// CustomId -> PlayFabId
			public Dictionary<string, PlayerRecord> Players { get; set; } = new Dictionary<string, PlayerRecord>();
			public TournamentRecord Tournament { get; set; }
		}

		internal class PlayerRecord
		{
			public string CustomId { get; set; }
			public DateTime Created { get; set; }
			public DateTime LastLogin { get; set; }
			public Dictionary<string, string> UserData { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> VirtualCurrency { get; set; } = new Dictionary<string, int>() { { "GD", 0 } };
			public Dictionary<string, int> Statistics { get; set; } = new Dictionary<string, int>();
			public List<InventoryRecord> Inventory { get; set; } = new List<InventoryRecord>();
			public List<EventRecord> Events { get; set; } = new List<EventRecord>();
			public DateTime? LastDailyReward { get; set; }
			public int DailyRewardDay { get; set; } = -1;	// calendar day of the last daily reward collected
			public JsonElement? GenericData { get; set; }
			public JsonElement? LastReLogged { get; set; }
			public int ReLoggedTimes { get; set; }
			public CloudSaveRecord CloudSave { get; set; }
			public List<string> RedeemedSupportCodes { get; set; } = new List<string>();
			public int VersionResets { get; set; }
			public string LastVolatileReset { get; set; }
			public TeamRecord Team { get; set; }
			public List<string> Friends { get; set; } = new List<string>();	// PlayFab ids of the player's friends
		}

		internal class InventoryRecord
		{
			public string ItemInstanceId { get; set; }
			public string ItemId { get; set; }
			public string ItemClass { get; set; }
			public string DisplayName { get; set; }
			public int? RemainingUses { get; set; }
			public Dictionary<string, string> CustomData { get; set; }
		}

		internal class EventRecord
		{
			public string EventName { get; set; }
			public DateTime Timestamp { get; set; }
			public JsonElement? Body { get; set; }
		}

		internal class CloudSaveRecord
		{
			public bool IsAuto { get; set; }
			public string TotSaverFile { get; set; }
			public DateTime SavedAt { get; set; }
		}

		internal class TeamRecord
		{
			public string SelectedTeam { get; set; } = "-1";
			public string SelectedDate { get; set; } = "";
			public int LastTournamentEarned { get; set; }
			public int TournamentsPlayed { get; set; }
			public double RegisteredAtTournamentNumber { get; set; }
			public double PointsNow { get; set; }
			public double PointsLast { get; set; }
			public double[] Medals { get; set; } = new double[3];	// by position of the player's team: 1st, 2nd, 3rd
			public double[] TimesPlayedByTeam { get; set; } = new double[TeamCount];
		}

		internal class TournamentRecord
		{
			public int Number { get; set; }
			public double StartTime { get; set; }	// ms since 1970 (server time)
			public double EndTime { get; set; }
			public List<TeamStatusRecord> Teams { get; set; } = new List<TeamStatusRecord>();
			// tournament number -> PlayFabId -> the player's points and team in it
			public Dictionary<string, Dictionary<string, ScoreRecord>> Scores { get; set; } = new Dictionary<string, Dictionary<string, ScoreRecord>>();
		}

		internal class TeamStatusRecord
		{
			public double Points { get; set; }
			public double LastPos { get; set; }
			public double LastPoints { get; set; }
			public double[] MedalsByPos { get; set; } = new double[TeamCount];
		}

		internal class ScoreRecord
		{
			public double Points { get; set; }
			public string Team { get; set; }
		}

		// ---------------------------------------------------------------- settings file
		internal class LocalSettings
		{
			public Dictionary<string, string> TitleData { get; set; } = new Dictionary<string, string>();
			public List<NewsSetting> News { get; set; } = new List<NewsSetting>();
			public List<CatalogSetting> Catalog { get; set; } = new List<CatalogSetting>();
			public List<SupportCodeSetting> SupportCodes { get; set; } = new List<SupportCodeSetting>();
			public double TournamentDurationSeconds { get; set; } = 259200;
			public double DailyRewardPeriodSeconds { get; set; } = 86400;
			public int DailyRewardCalendarDays { get; set; } = 10;
		}

		internal class NewsSetting
		{
			public string Title { get; set; }
			public string Body { get; set; }
			public DateTime Timestamp { get; set; }
		}

		internal class CatalogSetting
		{
			public string ItemId { get; set; }
			public string ItemClass { get; set; }
			public string DisplayName { get; set; }
			public string Description { get; set; }
			public int? UsageCount { get; set; }	// uses of a consumable item; none for a durable one
			public List<string> Bundle { get; set; }	// items granted with this one, as a bundle's contents are
			public string CustomData { get; set; }
			public Dictionary<string, uint> VirtualCurrencyPrices { get; set; }
		}

		internal class SupportCodeSetting
		{
			public string CODE { get; set; }
			public string ID { get; set; }
			public string TYPE { get; set; }
			public string VALUE { get; set; }
			public string MESSAGE { get; set; }
			public string GiftItemId { get; set; }	// a catalog item put in the inventory on the first redemption
			public string GiftCustomMessage { get; set; }
		}
	}
}
