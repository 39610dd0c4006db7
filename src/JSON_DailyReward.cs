using System;

// Data of the server answer to "CheckDailyRewards".
[Serializable]
public class JSON_DailyReward
{
	public string TimeForNextReward;	// Seconds until the next reward can be collected, as text.
}
