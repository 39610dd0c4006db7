using UnityEngine;

public class CanvasBTN_CollectBounty : MonoBehaviour {
	public TMPro.TextMeshPro txt_TimeToFinish;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Both branches show the same CurrentFinishTime. Only the reward state adds spaces and a days
	// prefix; the other counts the days in its hours.
	if (TeamsManager.Instance.MustCollectTournamentReward)
	{
			// FromSeconds: 90061 seconds gives 1 day, 1 h, 1 m, 1 s, shown as "1days 01h 01m 01s".
			System.TimeSpan t = System.TimeSpan.FromSeconds(TeamsManager.Instance.CurrentFinishTime);
			string FinalTime = string.Format("{0:D2}h {1:D2}m {2:D2}s", 
								t.Hours, 
								t.Minutes, 
								t.Seconds);
			if (t.Days>0)
			{
			FinalTime=t.Days.ToString()+"days "+FinalTime;
			}

			txt_TimeToFinish.text = FinalTime;
	}
		else
		{
			System.TimeSpan t = System.TimeSpan.FromSeconds(TeamsManager.Instance.CurrentFinishTime);
			txt_TimeToFinish.text = string.Format("{0:D2}h{1:D2}m{2:D2}s", 
				(int)t.TotalHours, 
				t.Minutes, 
				t.Seconds);
		}
	}
	public void OnClick()
	{
		ModalTournaments.Instance.Show (true);
	}
}
