using UnityEngine;

/// <summary>
/// The game's side of Google Play: sign-in (remembered in PlayerPrefs "GPlayConnected", on by
/// default, as the options toggle reads it), the achievements and leaderboards UIs. It lives
/// through scene loads, so the sign-in made at the first start holds after a prestige reload,
/// which skips Initialize.
/// </summary>
public class GPlayManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static GPlayManager Instance;
	void Awake()
	{
		// A copy brought in by reloading the loader scene removes itself; the first one stays.
		if (null != Instance && this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	#endregion

	public bool IsConnected;
	/// <summary>
	/// Achievement states are readable once signed in.
	/// </summary>
	public bool GPLay_AchsLoaded;

	//*****************************************************************
	/// <summary>
	/// Signs in at start unless the player switched Google Play off in the options.
	/// </summary>
	public void Initialize()
	{
		if (PlayerPrefs.GetInt("GPlayConnected", 1) == 1)
		{
			Connect();
		}
	}

	public void Connect()
	{
		PlayerPrefs.SetInt("GPlayConnected", 1);

		IsConnected = true;
		GPLay_AchsLoaded = true;
		Debug.Log("GPlay: Connected");
	}

	public void Disconnect()
	{
		PlayerPrefs.SetInt("GPlayConnected", 0);

		IsConnected = false;
		GPLay_AchsLoaded = false;
		Debug.Log("GPlay: Disconnected");
	}

	//*****************************************************************
	public void ShowAchievements()
	{
		if (!IsConnected)
		{
			Connect_and_UI_Achievements();
			return;
		}
		GooglePlayManager.Instance.ShowAchievementsUI();
	}

	/// <summary>
	/// Signs in first, then opens the achievements.
	/// </summary>
	public void Connect_and_UI_Achievements()
	{
		Connect();
		GooglePlayManager.Instance.ShowAchievementsUI();
	}

	/// <summary>
	/// Signs in first, then opens the leaderboards.
	/// </summary>
	public void Connect_and_UI_Leaderboard()
	{
		Connect();
		GooglePlayManager.Instance.ShowLeaderBoardsUI();
	}

	//*****************************************************************
	/// <summary>
	/// Called at the end of the start and after each teams data load: while signed in, the max
	/// level reached goes to its leaderboard (named like the server's statistic).
	/// </summary>
	public void Leaderboards_Update()
	{
		if (!IsConnected)
		{
			return;
		}
		GooglePlayManager.Instance.SubmitScore("MaxLevel", GameLogic.Instance.Player_MaxLevelReached);
		Debug.Log("GPlay: Leaderboards Updated, Max Level " + GameLogic.Instance.Player_MaxLevelReached);
	}
}
