/*
 * Shows the selected team's avatar on a small button, hidden until a successful team data fetch
 * names a team.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

public class UI_SmallButtonTeamsBadget : MonoBehaviour {

	public Button btn_MyButton;
	public Image img_MyAvatar;



	// Use this for initialization
	private void Start () 
	{
		img_MyAvatar.enabled = false;

        // Subscribing in Start relies on TeamsManager.Awake having set Instance; a fetch that
        // finished before this ran is not seen.
        TeamsManager.Instance.OnDataRetrieved += OnDataGot;
    }

    void OnDataGot(bool Ok)
    {
        if (!Ok)
        {
            img_MyAvatar.enabled = false;
        }
        else
        {
            string MyTeamOption = TeamsManager.Instance.GetSelectedTeamIndex();
            if (MyTeamOption == "NONE")
            {
                img_MyAvatar.enabled = false;
            }
            else
            {
                img_MyAvatar.enabled = true;
                OneTeamInfo InfoTeam = TeamsInfo.Instance.GetInfoByIndex(int.Parse(MyTeamOption));

                // The sprite comes from the Resources "Team/" folder, named by the cached team's
                // AvatarImage.
                img_MyAvatar.sprite = (Sprite)Resources.Load("Team/" + TeamsManager.Instance.GetSelectedTeamInfo().AvatarImage, typeof(Sprite));
            }
        }
    }
}
