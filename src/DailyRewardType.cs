//-----------------------------------------
//     One daily reward of the calendar
//-----------------------------------------
public class DailyRewardType
{
	public enum ETYPE
	{
		DIAMONDS,
		PROFIT_BOOST,
		POWERCARD
	}

	/// <summary>
	/// Each reward pairs one of these three kinds with a name, description and two integer amounts.
	/// </summary>
	public ETYPE Type;
	public string Name;
	public string Description;
	public int Qty;
	public int Duration;
}
