// Stand-in for the PlayFab SDK's PlayFab.ClientModels: the requests the game builds and the results it reads, plain
// fields with the SDK's names (plus the inventory and catalog calls that InventoryManager makes).
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	// ---------------------------------------------------------------- login
	public class LoginWithCustomIDRequest
	{
		public string TitleId;
		public string CustomId;
		public bool? CreateAccount;
	}

	/// <summary>
	/// Unlike the SDK, where every result derives from PlayFabResultCommon and carries the Request
	/// and CustomData of its call, the results here have no base class and hold only the fields
	/// shown.
	/// </summary>
	public class LoginResult
	{
		public string PlayFabId;
		public bool NewlyCreated;
	}

	// ---------------------------------------------------------------- title data and news
	public class GetTitleDataRequest
	{
		public List<string> Keys;
	}

	public class GetTitleDataResult
	{
		public Dictionary<string, string> Data;
	}

	public class GetTitleNewsRequest
	{
	}

	public class GetTitleNewsResult
	{
		public List<TitleNewsItem> News;
	}

	public class TitleNewsItem
	{
		public string Title;
		public string Body;
		public DateTime Timestamp;
	}

	// ---------------------------------------------------------------- user data
	public class GetUserDataRequest
	{
		public List<string> Keys;
	}

	public class GetUserDataResult
	{
		public Dictionary<string, UserDataRecord> Data;
	}

	public class UserDataRecord
	{
		/// <summary>
		/// The SDK's record also holds LastUpdated and Permission; this stub keeps only the value.
		/// </summary>
		public string Value;
	}

	public class UpdateUserDataRequest
	{
		public Dictionary<string, string> Data;
	}

	public class UpdateUserDataResult
	{
	}

	// ---------------------------------------------------------------- combined info, currency, statistics, events
	public class GetPlayerCombinedInfoRequest
	{
		public string PlayFabId;
		public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
	}

	public class GetPlayerCombinedInfoRequestParams
	{
		public bool GetUserVirtualCurrency;
	}

	public class GetPlayerCombinedInfoResult
	{
		public GetPlayerCombinedInfoResultPayload InfoResultPayload;
	}

	public class GetPlayerCombinedInfoResultPayload
	{
		public Dictionary<string, int> UserVirtualCurrency;
	}

	public class AddUserVirtualCurrencyRequest
	{
		public string VirtualCurrency;
		public int Amount;
	}

	public class SubtractUserVirtualCurrencyRequest
	{
		public string VirtualCurrency;
		public int Amount;
	}

	public class ModifyUserVirtualCurrencyResult
	{
		public int Balance;
	}

	public class UpdatePlayerStatisticsRequest
	{
		public List<StatisticUpdate> Statistics;
	}

	public class StatisticUpdate
	{
		public string StatisticName;
		public int Value;
	}

	public class UpdatePlayerStatisticsResult
	{
	}

	public class WriteClientPlayerEventRequest
	{
		public string EventName;
		public Dictionary<string, object> Body;
	}

	public class WriteEventResponse
	{
	}

	// ---------------------------------------------------------------- cloud script
	public class ExecuteCloudScriptRequest
	{
		public string FunctionName;
		public object FunctionParameter;
	}

	public class ExecuteCloudScriptResult
	{
		/// <summary>The handler's answer: a JSON text (its ToString() is what the game parses), or a plain string.</summary>
		public object FunctionResult;
		public List<LogStatement> Logs;
		public ScriptExecutionError Error;
	}

	public class ScriptExecutionError
	{
		public string Error;
		public string Message;
	}

	public class LogStatement
	{
		public string Message;
		public object Data;
	}

	// ---------------------------------------------------------------- inventory and catalog
	public class ItemInstance
	{
		public string ItemId;
		public string ItemInstanceId;
		public string ItemClass;
		public string DisplayName;
		public int? RemainingUses;
		public Dictionary<string, string> CustomData;
	}

	public class GetUserInventoryRequest
	{
	}

	public class GetUserInventoryResult
	{
		public List<ItemInstance> Inventory;
		public Dictionary<string, int> VirtualCurrency;
	}

	public class ConsumeItemRequest
	{
		public string ItemInstanceId;
		public int ConsumeCount;
	}

	public class ConsumeItemResult
	{
		public string ItemInstanceId;
		public int RemainingUses;
	}

	public class GetCatalogItemsRequest
	{
	}

	public class GetCatalogItemsResult
	{
		public List<CatalogItem> Catalog;
	}

	public class CatalogItem
	{
		public string ItemId;
		public string ItemClass;
		public string DisplayName;
		public string Description;
		public string CustomData;
		public Dictionary<string, uint> VirtualCurrencyPrices;
	}
}
