/*
 * Plain serializable records with only public fields, for friend lists, one friend's profile and
 * leaderboard pages. Field-based serializers match these names to keys, so renaming a field breaks
 * loading.
 */
using System;

[Serializable]
public class JSON_FriendFacebookInfo
{
	public string FacebookId;
	public string FullName;
}

[Serializable]
public class JSON_OneFriend
{
	public string FriendPlayFabId;
	public string Skin;
	public string PlayerName;
	public int PlayerLevel;
	public int Prestiges;
	public JSON_FriendFacebookInfo FacebookInfo;
	public string SelectedTeam;
	public double PointsNow;// Ganancia total.
	public double PointsLast;// Ganancia del último torneo.
	public double CurrentPlayingTournament;	// Torneo al que esta jugando actualmente o el último en el que jugó.
}
[Serializable]
public class JSON_OneFriendLoadedData
{
	public string PlayfabID;
	public string Skin;
	public string PlayerName;
	public int PlayerLevel;
	public string SelectedTeam;
	public int Prestiges;
}

[Serializable]
public class JSON_FriendsList
{
	public JSON_OneFriend[] Friends;
}

[Serializable]
public class JSON_OnePlayer
{
	public string PlayFabId;
	public string PlayerName;
	/// <summary>
	/// The stat value and position arrive as strings, while the page's own player position and
	/// points are numeric.
	/// </summary>
	public string StatValue;
	public string Position;
	public string Skin;
	public int PlayerLevel;
	public string SelectedTeam;
}
[Serializable]
public class JSON_LeaderBoardPlayerList
{
	public int ThisPlayerPosition;
	public double ThisPlayerPoints;
	public JSON_OnePlayer[] playersList;
}
