using TMPro;
using UnityEngine;

/// <summary>
/// Asks before ascending a clicker. The price is the one its row shows at the ascension level:
/// 500 times the cost of level LevelBoosts[ASCENSION_BOOST_NUMBER]. Confirming pays it and ascends.
/// </summary>
public class PopUp_ClickerAscension : UI_ModalWithContainer
{
	public static PopUp_ClickerAscension Instance;

	public tk2dSprite spClickerAvatar;
	public TextMeshPro txtClickerName;
	public TextMeshPro txtPrice;

	// Inside Container.
	public tk2dUIItem btn_Confirm;
	public tk2dUIItem btn_Cancel;

	OneClickerGame MyClicker;
	double Price;
	Currency PriceToPrint;

	private void Awake()
	{
		Instance = this;
		PriceToPrint = new Currency();

		btn_Confirm.sendMessageTarget = gameObject;
		btn_Confirm.SendMessageOnClickMethodName = "OnClick_Confirm";
		btn_Cancel.sendMessageTarget = gameObject;
		btn_Cancel.SendMessageOnClickMethodName = "Hide";
	}

	void Start()
	{
		Container.SetActive(false);
	}

	public void Open_For(OneClickerGame Clicker)
	{
		MyClicker = Clicker;
		Price = Clicker.GetCostForLevel(ClickersBoost_Data.LevelBoosts[ClickersBoost_Data.ASCENSION_BOOST_NUMBER]) * 500;

		spClickerAvatar.SetSprite("Avatar_" + Clicker.AvatarImage + "_Gold");
		txtClickerName.text = Clicker.ClickerName;
		PriceToPrint.Value = Price;
		PriceToPrint.Rebase();
		txtPrice.text = "Ascend for " + PriceToPrint.GetString();

		Show();
	}

	public void OnClick_Confirm()
	{
		if (Price > GameLogic.Instance.CurrentMoney)
			return;

		GameLogic.Instance.AddMoney(-Price);
		MyClicker.DoAscension();
		GameLogic.Instance.QuickSaveGame();

		Hide();
	}
}
