using TMPro;
using UnityEngine;

/// <summary>
/// "More info" pop-up of the clicker details: the lifetime numbers of MyClicker. The details modal
/// sets MyClicker and then activates this object; the numbers follow the clicker while it is open.
/// </summary>
public class Oneclicker_MoreInfo : MonoBehaviour
{
	public OneClickerGame MyClicker;

	public TextMeshPro txtInfo;
	public tk2dUIItem btn_CloseMoreInfo;

	Currency PrintCurrency;

	void Awake()
	{
		PrintCurrency = new Currency();

		btn_CloseMoreInfo.sendMessageTarget = gameObject;
		btn_CloseMoreInfo.SendMessageOnClickMethodName = "OnClick_Close";
	}

	void Update()
	{
		if (null == MyClicker) return;

		string Info = MyClicker.ClickerName + "\n";
		Info += "Levels bought ever: " + MyClicker.LevelsLifeTime + "\n";

		PrintCurrency.Value = MyClicker.ProfitsAccumulated;
		PrintCurrency.Rebase();
		Info += "Profits this Prestige: " + PrintCurrency.GetString() + "\n";

		PrintCurrency.Value = MyClicker.ProfitsAccumulatedLifeTime;
		PrintCurrency.Rebase();
		Info += "Profits ever: " + PrintCurrency.GetString() + "\n";

		Info += "Collects ever: " + System.Math.Floor(MyClicker.QtyCollectedProfitLifeTime) + "\n";
		Info += "Boosts done: " + MyClicker.Qty_Boosts_Done + "\n";
		Info += MyClicker.IsAscended ? "Ascended" : "Not Ascended";

		txtInfo.text = Info;
	}

	public void OnClick_Close()
	{
		gameObject.SetActive(false);
	}
}
