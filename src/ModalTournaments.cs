/*
 * Shows the tournaments screen. BeforeShow blocks input, asks TeamsManager for team and tournament
 * data, and puts the leaderboards into a loading state. When the one-shot callback succeeds, it
 * fills the player's avatar and medal counts. It then opens or hides the bounty popup depending on
 * MustCollectTournamentReward, draws the current-tournament tab and only then asks for
 * leaderboards. The two tabs fill the same five rows, one by current points and one by last
 * results; SelectedTournamentTab tells Update which tournament text to refresh each frame.
 */
using UnityEngine;
using System;

public class ModalTournaments : UI_ModalWithContainer {

	public static ModalTournaments Instance;
	
	public GameObject Cont_All;

	/* -----------------------------------*/
	/* TEAMS DATA                         */
	/* -----------------------------------*/
	
	public tk2dSprite [] AvatarsTeams; // Ordered by Position (by ID)
	/// <summary>
	/// Row i shows the team ranked i + 1 on the open tab.
	/// </summary>
	public TMPro.TextMeshPro [] texts_TeamsPoints; // Same as above

	public tk2dSprite img_YourAvatarThumb;
	/// <summary>
	/// Set to the avatar of the team at LastSelectedTeam whenever a tab is drawn.
	/// </summary>
	public tk2dSprite img_YourTeamBadget;

	public TMPro.TextMeshPro txt_YourPoints;
	public TMPro.TextMeshPro txt_YourPositionInWorld;


	/* -----------------------------------*/
	/* MEDALS DATA                         */
	/* -----------------------------------*/
	
	public TMPro.TextMeshPro txt_medals_gold;
	public TMPro.TextMeshPro txt_medals_silver;
	public TMPro.TextMeshPro txt_medals_bronze;

	
	/* -----------------------------------*/
	/* TOURNAMENTS DATA                   */
	/* -----------------------------------*/

	public TMPro.TextMeshPro txt_tournament_finishes_in; // e.g 2d 00:05:04
	
	// # of tournament played. Even: S   Odd: M    example 106s or 101m
	public TMPro.TextMeshPro txt_tournament_number; 


	/* -----------------------------------*/
	/* TABS CONTROL                       */
	/* -----------------------------------*/

	public Transform t_TabSelectorImg0; // current
	public Transform t_TabSelectorImg1; // previous
	/// <summary>
	/// Holds 0 for the current tournament and 1 for the previous one; Update reads it to choose the
	/// timer text.
	/// </summary>
	public int SelectedTournamentTab;




	/// <summary>
	/// Created anew in each ShowTab method rather than in Awake, so rows must be drawn through
	/// those methods.
	/// </summary>
	Currency ToPrint;

	// -------------------------------------
	#region SCORE VARS
	public TournamentLeaderboards leaderboardsLogic ;

	#endregion SCORE
	// -------------------------------------

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
	}

	// -------------------------------------
	#region INPUT EVENTS

	public void OnClick_ViewTeams()
	{
		// Only the container is turned off here before ModalTeams opens.
		this.Container.SetActive(false);
		ModalTeams.Instance.Show();
		
	}


	#endregion INPUT EVENTS
	// -------------------------------------
	// -------------------------------------
	#region OVERRIDED METHODS FOR UI_ModalWithBlackPanel
	
	public override void BeforeShow()
	{
		base.BeforeShow();
		// We will initially show the data of the figthing tournament
		// Ask the server for,
		/*
		 * Teams standings,
		 * Teams amount earned per Medal Color
		 * Last tournament Position
		 * Last tournament Medal (first time ever none)
		 * Current Tournament time for finish
		 * Previous tournament #
		 * Current tournament #
		 * 
		 */

		CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
		// Subscribed before the request; On_TeamsData_Loaded removes the handler as its first
		// step.
		TeamsManager.Instance.OnDataRetrieved += On_TeamsData_Loaded;
		Debug.Log("Opening Modal Teams&Tournaments. Requesting Server Data...");
		TeamsManager.Instance.AskTeamsAndTournamentsData();
		AdsManager.Instance.ShowBanner(false);


		// Prepare the second container with the loading sign
		this.leaderboardsLogic.ShowLoading();		
	}

	private void On_TeamsData_Loaded(bool Ok)
	{
		// Unsubscribing first keeps later data requests, such as the one ModalTournamentBountyGot
		// makes after granting a reward, from running this again.
		TeamsManager.Instance.OnDataRetrieved -= On_TeamsData_Loaded;

		if (!Ok)
		{
			PlayFabManager.Instance.LogEvent("ModalTournamente_FailedData", null, false);
			// On failure the overlay is released here, because the success path releases it only
			// further down.
			CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
			Container.SetActive(false);
			return;
		}

		Debug.Log("Current Tournament Number: " + TeamsManager.Instance.CurrentTournamentNumber);
		Debug.Log("LastCollected Tournament Number: " + TeamsManager.Instance.LastTournamentCollectedNumber);

		// Your avatar - Same to the one selected on the shop, Radio Thumb!
		img_YourAvatarThumb.SetSprite("Char_" + SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName + "_Thumb");

		// Show Medals of the player
		string CurrentTeamString		=	TeamsManager.Instance.GetSelectedTeamIndex();

		// Medals Earned
		txt_medals_gold.text = TeamsManager.Instance.YourMedalsByPos(1).ToString ();
		// YourMedalsByPos takes a 1-based finishing position, so 2 here is silver and 3 below is
		// bronze.
		txt_medals_silver.text = TeamsManager.Instance.YourMedalsByPos(2).ToString ();
		txt_medals_bronze.text = TeamsManager.Instance.YourMedalsByPos(3).ToString ();


		PlayFabManager.Instance.LogEvent("ModalTournamente_Opened", null, false);

		TutorialManager.Instance.ShowTutorial_Tournaments();
		
		// When a reward is pending, the bounty popup opens over this screen; otherwise its
		// container is forced off so it cannot linger from an earlier show.
		if (TeamsManager.Instance.MustCollectTournamentReward)
		{
			Debug.Log("***--------- Teams: Show Bounty Popup. Must be Collected");
			ModalTournamentBountyGot.Instance.Show();
		}
		else
		{
			ModalTournamentBountyGot.Instance.Container.SetActive(false);
		}

		CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);

		// The current tab is drawn before leaderboards are requested, so the team rows fill while
		// the leaderboards load.
		this.ShowTab_CurrentTournament();

		// Begin to get the data
		this.leaderboardsLogic.AskLeaderBoards();


	}

	#endregion OVERRIDED METHODS FOR UI_ModalWithBlackPanel
	// -------------------------------------
	// -------------------------------------
	#region TABS CONTROL AND DATA DISPLAY


	public void ShowTab_CurrentTournament()
	{
		ToPrint	= new Currency();

		// The tab state is set first so that Update starts refreshing the countdown.
		this.SelectedTournamentTab = 0;
		this.t_TabSelectorImg0.gameObject.SetActive(true);
		this.t_TabSelectorImg1.gameObject.SetActive(false);

		for (int i = 0; i < 5 ; i++)
		{
			OneTeamInfo TheTeam = TeamsInfo.Instance.GetInfoByIndex(i);

			int CurrentPos			= TeamsInfo.Instance.GetPosOfTeam(TheTeam);
			// Rows are ordered by the current ranking; equal points give teams the same position,
			// so each team of equal points before this one moves it a row down.
			for (int j = 0; j < i ; j++)
			{
				// With points 10, 10, 5, 3, 1, GetPosOfTeam gives 1 to both leading teams; the
				// second has one equal team before it and moves to 2, so no row index is used
				// twice.
				if (TeamsInfo.Instance.GetInfoByIndex(j).Points == TheTeam.Points) CurrentPos++;
			}
			AvatarsTeams[CurrentPos - 1].SetSprite(TheTeam.AvatarImage);
			ToPrint.Value			= TheTeam.Points;
			ToPrint.Rebase();
			string PointsString	= ToPrint.GetIntStringFor10KOrLess();
			texts_TeamsPoints[CurrentPos - 1].text = PointsString;

			// LastSelectedTeam is the player's team index; -1 never matches, which leaves the
			// badge unchanged.
			if (TeamsManager.Instance.LastSelectedTeam == i)
			{
				img_YourTeamBadget.SetSprite(TheTeam.AvatarImage);
			}
		}

		// Tournaments Data
		if (TeamsManager.Instance.CurrentFinishTime > 0)
		{
			// CurrentFinishTime is read as seconds, so 93784 gives 1 day, 2 h, 3 m, 4 s.
			TimeSpan t = TimeSpan.FromSeconds(TeamsManager.Instance.CurrentFinishTime);
			string FinishText			= string.Format("{0:D2}h {1:D2}m {2:D2}s",
				t.Hours, 
				t.Minutes, 
				t.Seconds);
			
			// The hours component only runs from 0 to 23, so whole days are prefixed; the example
			// reads "1days 02h 03m 04s".
			if (t.Days > 0)
			{
				FinishText = t.Days.ToString() + "days " + FinishText;
			}
			txt_tournament_finishes_in.text = "Finishes in " + FinishText;
			txt_tournament_number.text	= "ID " + TeamsManager.Instance.CurrentTournamentNumber.ToString();
		}
		else
		{
			txt_tournament_finishes_in.text = "Finished"; // countdown at 0
			txt_tournament_number.text = "Collect Bounty";
		}
	}

	
	public void ShowTab_PreviousTournament()
	{
		ToPrint	= new Currency();
		this.SelectedTournamentTab = 1;
		this.t_TabSelectorImg1.gameObject.SetActive(true);
		this.t_TabSelectorImg0.gameObject.SetActive(false);

		for (int i = 0; i < 5 ; i++)
		{
			OneTeamInfo TheTeam = TeamsInfo.Instance.GetInfoByIndex(i);

			int CurrentPos			= TeamsInfo.Instance.GetPosOfTeam(TheTeam);
			// This tab places rows by the server's LastPos rather than recomputing ranks, so ties
			// are not split here.
			AvatarsTeams[(int) TheTeam.LastPos - 1].SetSprite(TheTeam.AvatarImage);
			ToPrint.Value			= TheTeam.LastPoints;
			ToPrint.Rebase();
			string PointsString	= ToPrint.GetIntStringFor10KOrLess();
			texts_TeamsPoints[(int) TheTeam.LastPos - 1].text = PointsString;

			if (TeamsManager.Instance.LastSelectedTeam == i)
			{
				img_YourTeamBadget.SetSprite(TheTeam.AvatarImage);
			}
		}
		
		// Tournaments Data
		TimeSpan t = TimeSpan.FromSeconds(TeamsManager.Instance.CurrentFinishTime);
		txt_tournament_finishes_in.text			= "This Tournament already finished";
		// The previous tournament is labelled with the current number minus one.
		txt_tournament_number.text	= "ID " + (TeamsManager.Instance.CurrentTournamentNumber - 1).ToString();
	}

	
	public void ChangeTo_TeamPopUp()
	{
		ModalTeams.Instance.Show();
		this.Hide();
	}

	#endregion TABS CONTROL AND DATA DISPLAY
	// -------------------------------------
	// -------------------------------------
	#region UPDATE TIMERS

	void Update()
	{
		// Nothing refreshes while the modal is closed.
		if (!Container.activeSelf) return;
		
		// Tournaments Data
		if (this.SelectedTournamentTab == 0)
		{
			// Same formatting as ShowTab_CurrentTournament, repeated each frame so the countdown
			// follows CurrentFinishTime as it changes.
			if (TeamsManager.Instance.CurrentFinishTime > 0)
			{
				TimeSpan t = TimeSpan.FromSeconds(TeamsManager.Instance.CurrentFinishTime);
				string FinishText			= string.Format("{0:D2}h {1:D2}m {2:D2}s",
				                                            t.Hours, 
				                                            t.Minutes, 
				                                            t.Seconds);
				
				if (t.Days > 0)
				{
					FinishText = t.Days.ToString() + "days " + FinishText;
				}
				txt_tournament_finishes_in.text = "Finishes in " + FinishText;
				txt_tournament_number.text	= "ID " + TeamsManager.Instance.CurrentTournamentNumber.ToString();
			}
			else
			{
				txt_tournament_finishes_in.text = "Finished"; // countdown at 0
				txt_tournament_number.text = "Collect Bounty";
			}
		}
		else
		{
			// Don't update the tournament countdown for the previous tournament!
			// Already Finished
			txt_tournament_finishes_in.text			= "This Tournament already finished";
			txt_tournament_number.text	= "ID " + (TeamsManager.Instance.CurrentTournamentNumber - 1).ToString();
		}
	}

	#endregion UPDATE TIMERS
	// -------------------------------------

}
