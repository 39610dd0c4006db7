using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The player's PlayFab inventory: the gift boxes waiting to be opened, the Golden Nats statue and
/// the perk catalogue whose server values override the perk buttons' own.
/// </summary>
public class InventoryManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static InventoryManager Instance;
	void Awake()
	{
		Instance = this;

		Consumable_Items = new List<ItemInstance>();
		PerksByID = new Dictionary<string, CatalogItem>();
		GoldenNats_IsAcquired = false;
		CatalogLoaded = false;
	}
	#endregion

	/// <summary>
	/// The statue lives in the inventory as a durable item; the gift box "giftbox_golden_nats" is
	/// only the box it comes in.
	/// </summary>
	public static string GOLDEN_NATS_ITEM_ID = "golden_nats";

	/// <summary>
	/// Items that still have uses left (gift boxes), in inventory order. UI_Inventory_Gifts opens
	/// index 0.
	/// </summary>
	public List<ItemInstance> Consumable_Items;

	/// <summary>
	/// Owning the statue skips rewarded ads and hides banners.
	/// </summary>
	public bool GoldenNats_IsAcquired;

	/// <summary>
	/// The statue works while the player keeps it on; the support codes STATUEON and STATUEOFF
	/// switch it (on by default).
	/// </summary>
	public bool GoldenNats_Activated
	{
		get{ return TotPlayerPref.GetBoolean("SupStatueActive", true); }
	}

	Dictionary<string, CatalogItem> PerksByID;
	bool CatalogLoaded;

	//*****************************************************************
	/// <summary>
	/// Asks the server for the inventory and dispatches OnInventory_Loaded with the result. The
	/// perk catalogue is asked once, beside it; the start does not wait for it.
	/// </summary>
	public void Load_Playfab_Inventory()
	{
		if (!CatalogLoaded)
		{
			Load_Perks_Catalog();
		}

		PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), OnInventory_Got, (PlayFabError e) => {
			Debug.Log("Playfab Inventory ERROR: " + e.ErrorMessage);
			GlobalEventsDispatcher.Instance.Dispatch_OnInventory_Loaded(false);
		}, null);
	}

	void OnInventory_Got(GetUserInventoryResult result)
	{
		Consumable_Items = new List<ItemInstance>();
		GoldenNats_IsAcquired = false;

		foreach (ItemInstance Item in result.Inventory)
		{
			if (Item.ItemId == GOLDEN_NATS_ITEM_ID)
			{
				GoldenNats_IsAcquired = true;
			}

			if (Item.RemainingUses != null && Item.RemainingUses > 0)
			{
				Consumable_Items.Add(Item);
			}
		}

		Debug.Log("Playfab Inventory: " + result.Inventory.Count + " items, " + Consumable_Items.Count + " to open");
		GlobalEventsDispatcher.Instance.Dispatch_OnInventory_Loaded(true);
	}

	//*****************************************************************
	/// <summary>
	/// Diamonds that each diamond pack gives when it is taken (the amounts UI_Inventory_Gifts shows).
	/// </summary>
	static Dictionary<string, int> Gift_Diamonds = new Dictionary<string, int>()
	{
		{ "diamonds_pack_00", 250 }, { "diamonds_pack_01", 500 }, { "diamonds_pack_02", 1250 }, { "diamonds_pack_03", 2500 },
		{ "diamonds_pack_04", 6500 }, { "diamonds_pack_05", 14000 }, { "diamonds_pack_gift", 50 }
	};

	/// <summary>
	/// Uses up one use of the gift, grants its diamonds (here and on the server) and dispatches
	/// On_PlayfabItemConsumed; on success the inventory is asked again.
	/// </summary>
	public void Consume_Gift(ItemInstance Item)
	{
		ConsumeItemRequest request = new ConsumeItemRequest()
		{
			ItemInstanceId = Item.ItemInstanceId,
			ConsumeCount = 1
		};

		PlayFabClientAPI.ConsumeItem(request, (ConsumeItemResult result) => {
			Consumable_Items.Remove(Item);
			if (Gift_Diamonds.ContainsKey(Item.ItemId))
			{
				GameLogic.Instance.AddDiamonds(Gift_Diamonds[Item.ItemId], false);
			}
			GlobalEventsDispatcher.Instance.Dispatch_PlayfabItemConsumed(true, Item.ItemId);
			Load_Playfab_Inventory();
		}, (PlayFabError e) => {
			Debug.Log("Playfab Consume ERROR: " + e.ErrorMessage);
			GlobalEventsDispatcher.Instance.Dispatch_PlayfabItemConsumed(false, Item.ItemId);
		}, null);
	}

	//*****************************************************************
	//    PERKS: catalogue items whose ItemId is the EPerkType name
	//*****************************************************************
	void Load_Perks_Catalog()
	{
		PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest(), (GetCatalogItemsResult result) => {
			PerksByID = new Dictionary<string, CatalogItem>();
			foreach (CatalogItem Item in result.Catalog)
			{
				PerksByID[Item.ItemId] = Item;
			}
			CatalogLoaded = true;
		}, (PlayFabError e) => {
			Debug.Log("Playfab Catalog ERROR: " + e.ErrorMessage);
		}, null);
	}

	/// <summary>
	/// The perk's price in diamonds ("GD"), or 0 when the server has none.
	/// </summary>
	public int GetPerk_DiamondsCost(string PerkID)
	{
		if (!PerksByID.ContainsKey(PerkID) || PerksByID[PerkID].VirtualCurrencyPrices == null || !PerksByID[PerkID].VirtualCurrencyPrices.ContainsKey("GD"))
		{
			return 0;
		}
		return (int)PerksByID[PerkID].VirtualCurrencyPrices["GD"];
	}

	/// <summary>
	/// "cooldown|moneySeconds" in seconds, from the item's custom data, or "NONE".
	/// </summary>
	public string GetPerk_Info(string PerkID)
	{
		if (!PerksByID.ContainsKey(PerkID) || string.IsNullOrEmpty(PerksByID[PerkID].CustomData))
		{
			return "NONE";
		}
		return PerksByID[PerkID].CustomData;
	}

	public string GetPerk_Title(string PerkID)
	{
		if (!PerksByID.ContainsKey(PerkID) || string.IsNullOrEmpty(PerksByID[PerkID].DisplayName))
		{
			return "NONE";
		}
		return PerksByID[PerkID].DisplayName;
	}

	public string GetPerk_Description(string PerkID)
	{
		if (!PerksByID.ContainsKey(PerkID) || string.IsNullOrEmpty(PerksByID[PerkID].Description))
		{
			return "NONE";
		}
		return PerksByID[PerkID].Description;
	}
}
