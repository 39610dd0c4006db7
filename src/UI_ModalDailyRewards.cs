using System;
using PlayFab;
using PlayFab.ClientModels;
using TMPro;
using UnityEngine;

/// <summary>
/// Ten-day calendar of daily rewards. The server decides which calendar day the player is due:
/// once RewardsManager.TimeForDailyEnableToCollect reaches zero, collecting asks the cloud
/// function "CollectDailyReward", grants that day's reward and asks the server for the next time.
/// </summary>
public class UI_ModalDailyRewards : UI_PopupModal
{
	public static UI_ModalDailyRewards Instance;

	// One label per calendar day, 10 in all.
	public TextMeshPro[] txt_Days;
	public TextMeshPro txtTimeToNext;
	public TextMeshPro txtCollected;

	public tk2dUIItem btn_Collect;
	public tk2dUIItem btn_Close;

	bool WaitingServer = false;

	private void Awake()
	{
		Instance = this;

		btn_Collect.sendMessageTarget = gameObject;
		btn_Collect.SendMessageOnClickMethodName = "OnClick_Collect";
		btn_Close.sendMessageTarget = gameObject;
		btn_Close.SendMessageOnClickMethodName = "Hide";
	}

	// The object must be active when the scene loads so Instance is set; it closes itself here.
	void Start()
	{
		gameObject.SetActive(false);
	}

	public override void Show(bool WithTween = true)
	{
		for (int i = 0; i < txt_Days.Length; i++)
		{
			DailyRewardType Reward = GameLogic.Instance.ManagerRewards.GetRewardTypeByDay(i);
			txt_Days[i].text = "Day " + (i + 1) + "\n" + Reward.Description;
		}
		txtCollected.text = string.Empty;
		Update_Timer();

		base.Show(WithTween);
	}

	void Update()
	{
		Update_Timer();
	}

	void Update_Timer()
	{
		double Seconds = GameLogic.Instance.ManagerRewards.TimeForDailyEnableToCollect;

		ToolBox.GameObject_SetActive(btn_Collect.gameObject, Seconds <= 0 && !WaitingServer);

		if (Seconds <= 0)
		{
			txtTimeToNext.text = "Your Daily Reward is ready!";
		}
		else if (Seconds > 86400)
		{
			// Longer than a day only before the server answered (RewardsManager.Init's value).
			txtTimeToNext.text = "Daily Reward not available yet";
		}
		else
		{
			TimeSpan t = TimeSpan.FromSeconds(Seconds);
			txtTimeToNext.text = "Next Reward in " + string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}
	}

	public void OnClick_Collect()
	{
		if (WaitingServer || GameLogic.Instance.ManagerRewards.TimeForDailyEnableToCollect > 0)
		{
			return;
		}

		WaitingServer = true;
		CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);

		var request = new ExecuteCloudScriptRequest()
		{
			FunctionName = "CollectDailyReward"
		};
		PlayFabClientAPI.ExecuteCloudScript(request, On_RewardCollected, OnApiCallError, null);
	}

	/// <summary>
	/// Status "OK" means the server gave the reward of RewardNumberOnCalendar (0 to 9) and moved on
	/// its day and time. Either way the time of the next reward is asked again, because collecting
	/// must set the timer again.
	/// </summary>
	void On_RewardCollected(ExecuteCloudScriptResult result)
	{
		WaitingServer = false;
		CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);

		if (result.Error != null)
		{
			Debug.Log("Playfab: Daily Reward not collected " + result.Error.Message);
			return;
		}

		JSON_Answer<JSON_RewaredCollected> Answer = JsonUtility.FromJson<JSON_Answer<JSON_RewaredCollected>>(result.FunctionResult.ToString());

		if (Answer.data.Status != "OK")
		{
			txtCollected.text = "Not yet!";
		}
		else
		{
			DailyRewardType Reward = GameLogic.Instance.ManagerRewards.GetRewardTypeByDay(Answer.data.RewardNumberOnCalendar);
			GrantReward(Reward);
			txtCollected.text = "Day " + (Answer.data.RewardNumberOnCalendar + 1) + ": You got " + Reward.Description;
		}

		// Holds the collect until the server tells the new time.
		GameLogic.Instance.ManagerRewards.TimeForDailyEnableToCollect = 6.5465465465654e+13;
		PlayFabManager.Instance.GetPlayfab_CheckDailyRewards();
	}

	void OnApiCallError(PlayFabError err)
	{
		WaitingServer = false;
		CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
		PlayFabManager.Instance.OnApiCallError(err);
	}

	/// <summary>
	/// Diamonds go to the server too. For a PROFIT_BOOST, Qty is the multiplier and the boost is the
	/// 24 hours of double profit. "PowerCardGold" days give rare cards, the others common ones.
	/// </summary>
	void GrantReward(DailyRewardType Reward)
	{
		switch (Reward.Type)
		{
			case DailyRewardType.ETYPE.DIAMONDS:
				GameLogic.Instance.AddDiamonds(Reward.Qty, false);
				break;

			case DailyRewardType.ETYPE.PROFIT_BOOST:
				GameLogic.Instance.ManagerRewards.ActivateDoubleBoost_DailyRewards();
				break;

			case DailyRewardType.ETYPE.POWERCARD:
				EPowerCardRarity Rarity = Reward.Name == "PowerCardGold" ? EPowerCardRarity.RARE : EPowerCardRarity.COMMON;
				for (int i = 0; i < Reward.Qty; i++)
				{
					// GetNewRandomCard never returns while no card of the rarity can be drawn.
					if (!CanDrawCard(Rarity))
					{
						break;
					}
					PowerCardsManager.Instance.GetNewRandomCard(Rarity);
				}
				break;
		}

		GameLogic.Instance.QuickSaveGame();
	}

	bool CanDrawCard(EPowerCardRarity Rarity)
	{
		foreach (OnePowerCard Card in PowerCardsManager.Instance.AllPowerCards)
		{
			if (Card.Rarity == Rarity && Card.DISCOVERED && !Card.IsMaxed())
			{
				return true;
			}
		}
		return false;
	}
}
