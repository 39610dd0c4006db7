// Stand-in for the game's PlayFab server (not a PlayFab name): a local server whose state is a JSON file in the data
// folder (Application.persistentDataPath), so it survives a restart of the game; it is read again whenever the data
// folder or the file changes. Title data, news, catalog and support codes come from PlayFabSettings.LocalSettingsFile.
// The inventory starts empty and nothing here sells: only GrantItem (a test's own call) or a support code's gift puts
// an item there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public static partial class PlayFabLocalServer
	{
		/// <summary>The state file's name in the data folder.</summary>
		public const string StateFileName = "playfab-server.json";

		internal const int TeamCount = 5;

		internal class ServerError : Exception
		{
			public readonly PlayFabError Error;
			public ServerError(PlayFabError error) : base(error.ErrorMessage) { Error = error; }
		}

		static readonly JsonSerializerOptions StateJson = new JsonSerializerOptions
		{
			WriteIndented = true,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		};

		static ServerState state;
		static string loadedPath;
		static DateTime loadedStamp;
		static string sessionPlayFabId;
		static string sessionFolder;

		static PlayFabLocalServer()
		{
			Engine.OnReset += () =>
			{
				state = null;
				loadedPath = null;
				sessionPlayFabId = null;
				sessionFolder = null;
			};
		}

		/// <summary>Gives the logged-in player an item of the settings' catalog (a test's own grant) and returns its
		/// instance id. The game sees it on its next inventory load.</summary>
		public static string GrantItem(string itemId, Dictionary<string, string> customData = null)
		{
			if (LoggedInPlayFabId == null)
				throw new InvalidOperationException("No player is logged in to the PlayFab stand-in in this data folder");
			CatalogSetting item = Settings().Catalog.FirstOrDefault(c => c.ItemId == itemId);
			if (item == null)
				throw new ArgumentException("No item " + itemId + " in the catalog of " + PlayFabSettings.LocalSettingsFile);
			string id = Grant(Player(), item, customData);
			Save();
			return id;
		}

		// ---------------------------------------------------------------- session, state and settings
		internal static string LoggedInPlayFabId
		{
			get { return sessionFolder == Application.persistentDataPath ? sessionPlayFabId : null; }
		}

		internal static void StartSession(string playFabId, string folder)
		{
			sessionPlayFabId = playFabId;
			sessionFolder = folder;
		}

		static string StatePath
		{
			get { return Path.Combine(Application.persistentDataPath, StateFileName); }
		}

		static ServerState State
		{
			get
			{
				string path = StatePath;
				DateTime stamp = File.GetLastWriteTimeUtc(path);
				if (state == null || path != loadedPath || stamp != loadedStamp)
				{
					state = File.Exists(path) ? JsonSerializer.Deserialize<ServerState>(File.ReadAllText(path), StateJson) : new ServerState();
					loadedPath = path;
					loadedStamp = stamp;
				}
				return state;
			}
		}

		static void Save()
		{
			ServerState s = State;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
			File.WriteAllText(loadedPath, JsonSerializer.Serialize(s, StateJson));
			loadedStamp = File.GetLastWriteTimeUtc(loadedPath);
		}

		static LocalSettings Settings()
		{
			string path = PlayFabSettings.LocalSettingsFile;
			if (!File.Exists(path))
				throw new ServerError(NewError(PlayFabErrorCode.ServiceUnavailable, 503, "The PlayFab stand-in's settings file is missing: " + path));
			return JsonSerializer.Deserialize<LocalSettings>(File.ReadAllText(path), StateJson);
		}

		static PlayerRecord Player()
		{
			PlayerRecord player;
			if (!State.Players.TryGetValue(LoggedInPlayFabId, out player))
				throw new ServerError(NewError(PlayFabErrorCode.AccountNotFound, 400, "Account not found"));
			return player;
		}

		internal static PlayFabError NewError(PlayFabErrorCode code, int httpCode, string message)
		{
			return new PlayFabError() { Error = code, HttpCode = httpCode, ErrorMessage = message };
		}

		static string NewId()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
		}

		static string Grant(PlayerRecord player, CatalogSetting item, Dictionary<string, string> customData)
		{
			InventoryRecord record = new InventoryRecord()
			{
				ItemInstanceId = NewId(),
				ItemId = item.ItemId,
				ItemClass = item.ItemClass,
				DisplayName = item.DisplayName,
				RemainingUses = item.UsageCount,
				CustomData = customData == null ? null : new Dictionary<string, string>(customData),
			};
			player.Inventory.Add(record);
			foreach (string content in item.Bundle ?? new List<string>())
				Grant(player, Settings().Catalog.First(c => c.ItemId == content), null);
			return record.ItemInstanceId;
		}

		// ---------------------------------------------------------------- client calls
		internal static LoginResult LoginWithCustomID(LoginWithCustomIDRequest request)
		{
			Settings();
			if (string.IsNullOrEmpty(request.CustomId))
				throw new ServerError(NewError(PlayFabErrorCode.InvalidParams, 400, "CustomId is required"));

			ServerState s = State;
			bool created = false;
			string playFabId;
			if (!s.Accounts.TryGetValue(request.CustomId, out playFabId))
			{
				if (request.CreateAccount != true)
					throw new ServerError(NewError(PlayFabErrorCode.AccountNotFound, 400, "User not found"));
				playFabId = NewId();
				s.Accounts[request.CustomId] = playFabId;
				s.Players[playFabId] = new PlayerRecord() { CustomId = request.CustomId, Created = DateTime.UtcNow };
				created = true;
			}
			s.Players[playFabId].LastLogin = DateTime.UtcNow;
			Save();
			return new LoginResult() { PlayFabId = playFabId, NewlyCreated = created };
		}

		internal static GetTitleDataResult GetTitleData(GetTitleDataRequest request)
		{
			Dictionary<string, string> all = Settings().TitleData;
			Dictionary<string, string> data = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> pair in all)
				if (request.Keys == null || request.Keys.Contains(pair.Key))
					data[pair.Key] = pair.Value;
			return new GetTitleDataResult() { Data = data };
		}

		internal static GetTitleNewsResult GetTitleNews(GetTitleNewsRequest request)
		{
			// The request is not read, so every news entry comes back, newest first; PlayFab
			// returns at most the request's Count entries, 10 when Count is not set.
			List<TitleNewsItem> news = Settings().News
				.OrderByDescending(n => n.Timestamp)
				.Select(n => new TitleNewsItem() { Title = n.Title, Body = n.Body, Timestamp = n.Timestamp })
				.ToList();
			return new GetTitleNewsResult() { News = news };
		}

		/// <summary>
		/// Only Value is filled in each record; PlayFab also reports each key's last update time
		/// and its permission.
		/// </summary>
		internal static GetUserDataResult GetUserData(GetUserDataRequest request)
		{
			Dictionary<string, UserDataRecord> data = new Dictionary<string, UserDataRecord>();
			foreach (KeyValuePair<string, string> pair in Player().UserData)
				if (request.Keys == null || request.Keys.Contains(pair.Key))
					data[pair.Key] = new UserDataRecord() { Value = pair.Value };
			return new GetUserDataResult() { Data = data };
		}

		internal static UpdateUserDataResult UpdateUserData(UpdateUserDataRequest request)
		{
			PlayerRecord player = Player();
			if (request.Data != null)
				foreach (KeyValuePair<string, string> pair in request.Data)
				{
					if (pair.Value == null) player.UserData.Remove(pair.Key);
					else player.UserData[pair.Key] = pair.Value;
				}
			Save();
			return new UpdateUserDataResult();
		}

		/// <summary>
		/// Only the virtual currency part of InfoRequestParameters is answered, and any other part
		/// asked for, such as user data or inventory, stays unfilled; PlayFab fills each part the
		/// parameters ask for.
		/// </summary>
		internal static GetPlayerCombinedInfoResult GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request)
		{
			PlayerRecord player = Player();
			GetPlayerCombinedInfoResultPayload payload = new GetPlayerCombinedInfoResultPayload();
			if (request.InfoRequestParameters != null && request.InfoRequestParameters.GetUserVirtualCurrency)
				payload.UserVirtualCurrency = new Dictionary<string, int>(player.VirtualCurrency);
			return new GetPlayerCombinedInfoResult() { InfoResultPayload = payload };
		}

		// Add and Subtract: the balance may go below zero, as PlayFab allows with Subtract.
		internal static ModifyUserVirtualCurrencyResult ModifyVirtualCurrency(string code, int change)
		{
			PlayerRecord player = Player();
			if (code == null || !player.VirtualCurrency.ContainsKey(code))
				throw new ServerError(NewError(PlayFabErrorCode.InvalidParams, 400, "Unknown virtual currency: " + code));
			player.VirtualCurrency[code] += change;
			Save();
			return new ModifyUserVirtualCurrencyResult() { Balance = player.VirtualCurrency[code] };
		}

		/// <summary>
		/// Each value overwrites the stored one, as for a PlayFab statistic whose aggregation is
		/// Last; a title's Min, Max or Sum aggregation and statistic versions are not applied here.
		/// </summary>
		internal static UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request)
		{
			PlayerRecord player = Player();
			if (request.Statistics != null)
				foreach (StatisticUpdate update in request.Statistics)
					player.Statistics[update.StatisticName] = update.Value;
			Save();
			return new UpdatePlayerStatisticsResult();
		}

		/// <summary>
		/// The response carries no EventId, which PlayFab fills with the id of the written event.
		/// </summary>
		internal static WriteEventResponse WritePlayerEvent(WriteClientPlayerEventRequest request)
		{
			PlayerRecord player = Player();
			player.Events.Add(new EventRecord()
			{
				EventName = request.EventName,
				Timestamp = DateTime.UtcNow,
				Body = request.Body == null ? (JsonElement?)null : JsonSerializer.SerializeToElement(request.Body, StateJson),
			});
			Save();
			return new WriteEventResponse();
		}

		internal static GetUserInventoryResult GetUserInventory(GetUserInventoryRequest request)
		{
			PlayerRecord player = Player();
			List<ItemInstance> items = player.Inventory.Select(i => new ItemInstance()
			{
				ItemId = i.ItemId,
				ItemInstanceId = i.ItemInstanceId,
				ItemClass = i.ItemClass,
				DisplayName = i.DisplayName,
				RemainingUses = i.RemainingUses,
				CustomData = i.CustomData == null ? null : new Dictionary<string, string>(i.CustomData),
			}).ToList();
			return new GetUserInventoryResult() { Inventory = items, VirtualCurrency = new Dictionary<string, int>(player.VirtualCurrency) };
		}

		// Uses up ConsumeCount uses of the item; an item with no uses left is removed.
		internal static ConsumeItemResult ConsumeItem(ConsumeItemRequest request)
		{
			PlayerRecord player = Player();
			InventoryRecord item = player.Inventory.FirstOrDefault(i => i.ItemInstanceId == request.ItemInstanceId);
			if (item == null)
				throw new ServerError(NewError(PlayFabErrorCode.ItemNotFound, 400, "Item not found: " + request.ItemInstanceId));
			if (request.ConsumeCount < 1)
				throw new ServerError(NewError(PlayFabErrorCode.InvalidParams, 400, "ConsumeCount must be at least 1"));
			if (item.RemainingUses == null || item.RemainingUses < request.ConsumeCount)
				throw new ServerError(NewError(PlayFabErrorCode.NoRemainingUses, 400, "Item has not enough uses left: " + item.ItemId));
			item.RemainingUses -= request.ConsumeCount;
			if (item.RemainingUses == 0)
				player.Inventory.Remove(item);
			Save();
			return new ConsumeItemResult() { ItemInstanceId = item.ItemInstanceId, RemainingUses = item.RemainingUses.Value };
		}

		/// <summary>
		/// The request's CatalogVersion is not read, so the settings file's one catalog answers
		/// every call; PlayFab returns the catalog version asked for, or the title's primary
		/// catalog when none is given.
		/// </summary>
		internal static GetCatalogItemsResult GetCatalogItems(GetCatalogItemsRequest request)
		{
			List<CatalogItem> catalog = Settings().Catalog.Select(c => new CatalogItem()
			{
				ItemId = c.ItemId,
				ItemClass = c.ItemClass,
				DisplayName = c.DisplayName,
				Description = c.Description,
				CustomData = c.CustomData,
				VirtualCurrencyPrices = c.VirtualCurrencyPrices == null ? null : new Dictionary<string, uint>(c.VirtualCurrencyPrices),
			}).ToList();
			return new GetCatalogItemsResult() { Catalog = catalog };
		}
	}
}
