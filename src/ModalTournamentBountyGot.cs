/*
 * Drives the tournament reward popup in steps. Show opens the intro panel, and the view-results
 * click asks TeamsManager to collect the last tournament's bounty. The one-shot callback then lays
 * out the five teams by their last position. Continue hides every row except the player's team. A
 * coroutine raises that row, grants the diamond prize and requests fresh team data, and the final
 * OK closes the popup and reopens ModalTournaments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Slate;


public class ModalTournamentBountyGot : MonoBehaviour 
{

	// -------------------------------------------------
	#region SINGLETON

	public static ModalTournamentBountyGot Instance;
	#endregion SINGLETON
	// -------------------------------------------------
	#region REFERENCES
	
	public GameObject Container; // The actual thing we need to control
	
	public GameObject container_CollectBounty;

	public GameObject container_Bounty_Init;

	public GameObject container_Bounty_Standings;
	public GameObject container_Bounty_Reward;
	public tk2dSprite [] Avatars_Bounty;
	public TMPro.TextMeshPro [] txts_Bounty_Points;
	
	public GameObject btn_ViewBounty;
	public GameObject [] gos_medals;

	public TMPro.TextMeshPro txt_QtyDiamonds_Reward;

	public Cutscene cutscene_bounty_standings; 
	
	#endregion REFERENCES
	// -------------------------------------------------
	#region VARIABLES
	
	Currency ToPrint;
	
	#endregion VARIABLES
	// -------------------------------------------------


	void Awake()
	{
		// ModalTournaments calls Show and toggles Container through this static reference.
		Instance = this;

		// Created once here and reused for each team's last points.
		ToPrint		= new Currency();
	}
	
	// -------------------------------------------------
	#region POP UP STATUS AND CONTROL


	public void Show()
	{
		Container.SetActive(true);
		Debug.Log("Showing bounty Popup");

		OneTeamInfo InfoSelected = TeamsInfo.Instance.GetInfoByIndex(int.Parse(TeamsManager.Instance.GetSelectedTeamIndex()));

		// Starts on the intro panel; the standings and reward panels appear later in the flow.
		container_Bounty_Init.SetActive(true);
		container_Bounty_Standings.SetActive(false);
		container_Bounty_Reward.SetActive(false);

	}

	
	public void Hide()
	{
		Container.SetActive(false);
	}

	#endregion POP UP STATUS AND CONTROL
	// -------------------------------------------------
	// -------------------------------------------------	
	#region INPUT EVENTS

	public void OnClick_ViewResults() // INPUT EVENT
	{
		this.CollectBounty();

	}

	#endregion INPUT EVENTS
	// -------------------------------------------------
	// -------------------------------------------------
	#region SERVER RESPONSE AND SHOW

	private void CollectBounty()
	{
		// The overlay blocks input until the collect callback turns it off.
		CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
		// First, Call the collection on the server
		TeamsManager.Instance.OnBountyCollected += ShowBountyGotPopUp_AfterCollection;
		Debug.Log("Server. Trying to Collect Tournament Bounty...");
		TeamsManager.Instance.CollectLastTournamentBounty();
	}

	public void ShowBountyGotPopUp_AfterCollection(bool Ok)
	{

		CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
		// Unsubscribed first so the handler runs once per collection; on failure the popup simply
		// closes.
		TeamsManager.Instance.OnBountyCollected -= ShowBountyGotPopUp_AfterCollection;

		if (!Ok)
		{
			Hide();
			return;
		}

		container_CollectBounty.SetActive(true);
		container_Bounty_Init.SetActive(false);
		container_Bounty_Standings.SetActive(true);

		// Each team's row slot is LastPos - 1, so a team that finished 1st fills slot 0 and one
		// that finished 5th fills slot 4.
		for (int i = 0; i < 5 ; i++)
		{
			OneTeamInfo TheTeam = TeamsInfo.Instance.GetInfoByIndex(i);

			// Parents are activated by loop index, so after five passes every slot's row is
			// visible, whichever team lands in it.
			Avatars_Bounty[i].transform.parent.gameObject.SetActive(true); ;

			int CurrentPos			= TeamsInfo.Instance.GetPosOfTeam(TheTeam);
			Avatars_Bounty[(int) TheTeam.LastPos - 1].SetSprite(TheTeam.AvatarImage);
			ToPrint.Value			= TheTeam.LastPoints;
			ToPrint.Rebase();
			string PointsString		= ToPrint.GetIntStringFor10KOrLess() + " Points";
			txts_Bounty_Points[(int) TheTeam.LastPos - 1].text = PointsString;
		}
	}

	public void OnClick_BountyStandings_Continue()
	{
		btn_ViewBounty.SetActive(false);
		foreach(GameObject go in gos_medals)
		{
			go.SetActive(false);
		}
		// Only the slot at the player's team LastPos - 1 keeps its row visible.
		for (int i = 0; i < 5 ; i++)
		{
			// Hide all teams stuff
			if ((int) TeamsManager.Instance.GetSelectedTeamInfo().LastPos - 1 != i)
			{
				Avatars_Bounty[i].transform.parent.gameObject.SetActive(false); 				
			}
		}

		// Started by name, so the coroutine method must keep the name ShowRewards.
		StartCoroutine("ShowRewards");
	}

	IEnumerator ShowRewards()
	{
		yield return new WaitForSeconds(0.1f);

		// Tweens the player's row to local y 2.2 over one second; the wait below lets the tween
		// finish before the reward panel shows.
		iTween.MoveTo(Avatars_Bounty[(int) TeamsManager.Instance.GetSelectedTeamInfo().LastPos - 1].transform.parent.gameObject, iTween.Hash("y" , 2.2f , "islocal" , true , "time" , 1));
		yield return new WaitForSeconds(1.00f);
		container_Bounty_Reward.SetActive(true);

		int Pos					= (int) TeamsManager.Instance.GetSelectedTeamInfo().LastPos;
		// The prize comes from a per-position table indexed from 0, so position 2 reads index 1.
		int QtyDiamondsReward	= ConfigFile.Tournament_Prize_PerPos[Pos - 1];

		// If he are in a S tournament increase the reward
		if (TeamsManager.Instance.CurrentTournamentNumber % 2 == 0)
			QtyDiamondsReward = (int) ((double)QtyDiamondsReward * 3.00d);

		// Even tournament numbers triple the prize, so 10 becomes 30 before it is added and
		// printed.
		GameLogic.Instance.AddDiamonds(QtyDiamondsReward);
		txt_QtyDiamonds_Reward.text = QtyDiamondsReward.ToString();
		// Update to the actual data once the animation has showed
		TeamsManager.Instance.AskTeamsAndTournamentsData();
	}

	public void OnClick_OkFinal()
	{
		Hide();
		// Closes this popup and reopens the tournaments modal behind it.
		ModalTournaments.Instance.Hide();
		ModalTournaments.Instance.Show();
	}

	#endregion SERVER RESPONSE AND SHOW
	// -------------------------------------------------
	// -------------------------------------------------	

}
