using UnityEngine;

/// <summary>
/// Local notifications of the device: reminders for expired boosts and mini game multipliers, the
/// circus and the tournament end. Ids and texts come from ConfigFile; a new schedule replaces the
/// pending one with the same id.
/// </summary>
public class NotificationManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static NotificationManager Instance;
	void Awake()
	{
		Instance = this;
	}
	#endregion

	/// <summary>
	/// Read from the options toggle's key on Initialize and set by the toggle. While false nothing
	/// new is scheduled; cancelling still works.
	/// </summary>
	public bool NotificationsAreEnabled;

	/// <summary>
	/// Id of the notification the app was opened from, or -1.
	/// </summary>
	public int LoadedNotificationId = -1;

	//*****************************************************************
	public void Initialize()
	{
		NotificationsAreEnabled = PlayerPrefs.GetInt("NotifEnabledBTN", 1) == 1;
	}

	/// <summary>
	/// Asks the device which notification, if any, opened the app.
	/// </summary>
	public void GetNotificationLoadedId()
	{
		LoadedNotificationId = LocalNotifications.LaunchedFromId;
		Debug.Log("Notifications: App opened from notification " + LoadedNotificationId);
	}

	//*****************************************************************
	/// <summary>
	/// Called when a Nats boost is refreshed: the boost just refreshed is the one with the most time
	/// left, and the reminder comes when it runs out.
	/// </summary>
	public void ScheduleNotification_NatsExpired()
	{
		RewardsManager Rewards = GameLogic.Instance.ManagerRewards;

		double Seconds = Rewards.NatsBuff_Profit_RemainingTime;
		string Body = ConfigFile.NotifBoostEnded_BodyProfits;
		if (Rewards.NatsBuff_Time_RemainingTime > Seconds)
		{
			Seconds = Rewards.NatsBuff_Time_RemainingTime;
			Body = ConfigFile.NotifBoostEnded_BodyTime;
		}
		if (Rewards.NatsBuff_Costs_RemainingTime > Seconds)
		{
			Seconds = Rewards.NatsBuff_Costs_RemainingTime;
			Body = ConfigFile.NotifBoostEnded_BodyCost;
		}

		Schedule(ConfigFile.Notif_Nats_Expired_ID, (long)Seconds, ConfigFile.NotifBoostEnded_Title, Body);
	}

	/// <summary>
	/// On pause with an unlocked boost left expired: a daily reminder, starting a day later.
	/// </summary>
	public void ScheduleNotification_BoostsForgot()
	{
		RewardsManager Rewards = GameLogic.Instance.ManagerRewards;

		string Body = ConfigFile.NotifBoostEnded_BodyProfits;
		if (Rewards.NatsBuff_Profit_RemainingTime > 0d)
		{
			Body = (Rewards.NatsBuff_Time_RemainingTime <= 0d) ? ConfigFile.NotifBoostEnded_BodyTime : ConfigFile.NotifBoostEnded_BodyCost;
		}

		Schedule(ConfigFile.Notif_Nats_FORGOT_ID, ConfigFile.NotifBoostEnded_RepeatingRate, ConfigFile.NotifBoostEnded_Title, Body, ConfigFile.NotifBoostEnded_RepeatingRate);
	}

	public void CancelForgotNats()
	{
		LocalNotifications.Cancel(ConfigFile.Notif_Nats_FORGOT_ID);
	}

	public void ScheduleNotification_CircusReady(long Seconds)
	{
		Schedule(ConfigFile.Notif_CircusReady, Seconds, "Circus is Ready", "Play Again to Reactivate Multipliers!");
	}

	public void ScheduleNotification_MiniGameExpired(long Seconds, int NotifID, string Title, string Body)
	{
		Schedule(NotifID, Seconds, Title, Body);
	}

	/// <summary>
	/// SecondsToFinish is the time left in the tournament; the reminder comes an hour before the
	/// end, or at once when less is left.
	/// </summary>
	public void ScheduleNotification_TournamentIsAboutToExpire(double SecondsToFinish)
	{
		double Seconds = SecondsToFinish - 3600;
		if (Seconds < 0)
		{
			Seconds = 0;
		}
		Schedule(ConfigFile.NotifBoost_TournamentWillFinish_ID, (long)Seconds, ConfigFile.TournamentWillEnd_Title, ConfigFile.TournamentWillEnd_Body);
	}

	//*****************************************************************
	void Schedule(int NotifID, long Seconds, string Title, string Body, long RepeatSeconds = 0)
	{
		if (!NotificationsAreEnabled)
		{
			return;
		}
		LocalNotifications.Schedule(NotifID, Seconds, Title, Body, RepeatSeconds);
	}
}
