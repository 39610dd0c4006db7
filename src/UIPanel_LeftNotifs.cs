using UnityEngine;

/// <summary>
/// Side icons that tell the player something waits: newer news, gifts in the inventory and a
/// daily reward ready to collect. Tapping an icon opens what it tells of.
/// </summary>
public class UIPanel_LeftNotifs : MonoBehaviour
{
	public static UIPanel_LeftNotifs Instance;

	public tk2dUIItem btn_NotifNews;
	public tk2dUIItem btn_NotifGifts;
	public tk2dUIItem btn_NotifDailyRewards;

	bool Inited = false;

	void Awake()
	{
		Instance = this;

		btn_NotifNews.sendMessageTarget = gameObject;
		btn_NotifNews.SendMessageOnClickMethodName = "OnClick_News";
		btn_NotifGifts.sendMessageTarget = gameObject;
		btn_NotifGifts.SendMessageOnClickMethodName = "OnClick_Gifts";
		btn_NotifDailyRewards.sendMessageTarget = gameObject;
		btn_NotifDailyRewards.SendMessageOnClickMethodName = "OnClick_DailyRewards";
	}

	/// <summary>
	/// The news icon waits for ShowNotifIcon_News; the other two follow their state every frame
	/// from here on.
	/// </summary>
	public void Initialize()
	{
		btn_NotifNews.gameObject.SetActive(false);
		btn_NotifGifts.gameObject.SetActive(false);
		btn_NotifDailyRewards.gameObject.SetActive(false);
		Inited = true;
	}

	void Update()
	{
		if (!Inited)
			return;

		ToolBox.GameObject_SetActive(btn_NotifGifts.gameObject, InventoryManager.Instance.Consumable_Items.Count > 0);
		// Zero means the server allows the next daily reward now.
		ToolBox.GameObject_SetActive(btn_NotifDailyRewards.gameObject, GameLogic.Instance.ManagerRewards.TimeForDailyEnableToCollect <= 0);
	}

	public void ShowNotifIcon_News()
	{
		btn_NotifNews.gameObject.SetActive(true);
	}

	public void OnClick_News()
	{
		btn_NotifNews.gameObject.SetActive(false);
		UI_Manager.Instance.ShowModal(EModalPopUpType.NEWS, true);
	}

	public void OnClick_Gifts()
	{
		UI_Inventory_Gifts.Instance.Show_To_Open();
	}

	public void OnClick_DailyRewards()
	{
		UI_Manager.Instance.ShowModal(EModalPopUpType.DAILY_REWARD, true);
	}
}
