/*
 * A serializable record of a player's summary profile; money, diamonds, fragments and time values
 * are carried as strings rather than numbers.
 */
using System;

[Serializable]
public class JSON_PlayerGenericData
{
	public string PlayerName;
	public string SelectedSkin;
	public int PlayerLevel;
	public int Prestiges;
	public int LoginTimes;
	public string Ads;
	public string TimeSinceCreation;
	public string TotalTimeOnline;
	public string CurrentMoney;
	public int ClickersDiscovered;
	public string APKVersion;
	public string QtyDiamonds;
	public string QtyFragments;
}
