/*
 * Fetches the current and previous tournament leaderboards through two concurrent cloud script
 * calls and fills a fixed pool of row objects with whichever one the tournaments modal has
 * selected. AskLeaderBoards clears both answers, shows a loading overlay and starts a coroutine
 * that waits until both callbacks have stored something; a script error stores an empty answer so
 * the wait still ends. UpdateWithCurrentTournament also writes the player's own points and ordinal
 * rank into the modal, and OnClick_ShareMyStats shares that rank with the skin thumbnail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

public class TournamentLeaderboards : MonoBehaviour {

    public GameObject cont_Leaderboard_ScrollList;
    public GameObject cont_Leaderboard_Loading;

    /// <summary>
    /// Filled in Start from the children of tContainer_AllRows; the row count caps how many players
    /// can be shown.
    /// </summary>
    public List<PlayerPosGlobal_Row> AllPlayerRows;

    public Transform tContainer_AllRows;


    /// <summary>
    /// Null means the answer is still pending; an answer with null data means the request returned
    /// an error.
    /// </summary>
    JSON_Answer<JSON_LeaderBoardPlayerList> ListOfPlayers_Leaderboard_Current;
    JSON_Answer<JSON_LeaderBoardPlayerList> ListOfPlayers_Leaderboard_Previous;


    public void ShowLoading()
    {
        cont_Leaderboard_ScrollList.SetActive(false);
        cont_Leaderboard_Loading.SetActive(true);
    }
    public void HideLoading()
    {
        cont_Leaderboard_ScrollList.SetActive(true);
        cont_Leaderboard_Loading.SetActive(false);
    }

    void Start()
    {
        AllPlayerRows = new List<PlayerPosGlobal_Row>();
        for (int x = 0; x < tContainer_AllRows.childCount; x++)
        {
            AllPlayerRows.Add(tContainer_AllRows.GetChild(x).GetComponent<PlayerPosGlobal_Row>());
        }
    }

    public void AskLeaderBoards()
    {
        // Nulling both first makes the coroutine wait for fresh answers instead of ending on the
        // old ones.
        ListOfPlayers_Leaderboard_Current = null;
        ListOfPlayers_Leaderboard_Previous = null;

        StartCoroutine("WaitForLeaderboard_ToQuitOverlay");
        ShowLoading();

        ExecuteCloudScriptRequest request_Current = new ExecuteCloudScriptRequest()
        {
            FunctionName = "Get_LeaderboardForTournament",
            FunctionParameter = new { TournamentNumber = TeamsManager.Instance.CurrentTournamentNumber },
        };
        ExecuteCloudScriptRequest request_Previous = new ExecuteCloudScriptRequest()
        {
            FunctionName = "Get_LeaderboardForTournament",
            FunctionParameter = new { TournamentNumber = TeamsManager.Instance.CurrentTournamentNumber - 1 },
        };
        // Both requests run at once; their answers can arrive in either order because the
        // coroutine waits for both.
        PlayFabClientAPI.ExecuteCloudScript(request_Current, OnLeadeboardRetrieved_Current, null, null);
        PlayFabClientAPI.ExecuteCloudScript(request_Previous, OnLeadeboardRetrieved_Previous, null, null);
    }
    public void OnLeadeboardRetrieved_Current(ExecuteCloudScriptResult result)
    {
        Debug.Log("Playfab: Leaderboard Current Result");
        Debug.Log(result.FunctionResult);
        if (result.Error != null)
        {
            // The empty answer is non-null so the wait ends, while its null data makes the update
            // methods hide every row.
            ListOfPlayers_Leaderboard_Current = new JSON_Answer<JSON_LeaderBoardPlayerList>();
        }
        else
        {
            string JSONString = result.FunctionResult.ToString().Replace(@"\", string.Empty);
            ListOfPlayers_Leaderboard_Current = JsonUtility.FromJson<JSON_Answer<JSON_LeaderBoardPlayerList>>(JSONString);
        }
    }

    IEnumerator WaitForLeaderboard_ToQuitOverlay()
    {
        // WaitUntil checks the condition once per frame.
        yield return new WaitUntil(() => (ListOfPlayers_Leaderboard_Current != null && ListOfPlayers_Leaderboard_Previous != null));

        cont_Leaderboard_ScrollList.SetActive(true);
        cont_Leaderboard_Loading.SetActive(false);

        // Tab 0 shows the current tournament; any other value shows the previous one.
        if (ModalTournaments.Instance.SelectedTournamentTab == 0)
        {
            UpdateWithCurrentTournament();
        }
        else
        {
            UpdateWithPreviousTournament();
        }

    }

    public void UpdateWithCurrentTournament()
    {
        if (ListOfPlayers_Leaderboard_Current != null && ListOfPlayers_Leaderboard_Current.data != null)
        {
            for (int x = 0; x < AllPlayerRows.Count; x++)
            {
                // Rows beyond the player list are hidden, and players beyond the row count are
                // left out.
                if (x < ListOfPlayers_Leaderboard_Current.data.playersList.Length)
                {
                    AllPlayerRows[x].gameObject.SetActive(true);

                    JSON_OnePlayer Player = ListOfPlayers_Leaderboard_Current.data.playersList[x];
                    AllPlayerRows[x].txt_PlayerName.text = Player.PlayerName;
                    AllPlayerRows[x].txt_PlayerPoints.text = Player.StatValue;

                    // The player's skin ID selects the entry whose image name builds the thumbnail
                    // sprite name.
                    string skinPath = "Char_" + SkinsManager.Instance.SkinsSelectorBySkinID[Player.Skin].MySkin.ImageName + "_Thumb";
                    AllPlayerRows[x].img_PlayerSkin.SetSprite(skinPath);

                    // The team arrives as a string and is parsed to the index TeamsInfo expects.
                    OneTeamInfo InfoTeam = TeamsInfo.Instance.GetInfoByIndex(int.Parse(Player.SelectedTeam));
                    AllPlayerRows[x].img_TeeamAvatar.SetSprite(InfoTeam.AvatarImage);

                }
                else
                {
                    AllPlayerRows[x].gameObject.SetActive(false);
                }
            }

            ModalTournaments.Instance.txt_YourPoints.text = ListOfPlayers_Leaderboard_Current.data.ThisPlayerPoints.ToString() + "Pts";

            // Zero points counts as unranked; otherwise the 0-based position gets +1, so 0 shows
            // "1st".
            if (ListOfPlayers_Leaderboard_Current.data.ThisPlayerPoints > 0)
            {
                ModalTournaments.Instance.txt_YourPositionInWorld.text = Ordinal(ListOfPlayers_Leaderboard_Current.data.ThisPlayerPosition+1) + " in Global Ranking";
            }
            else
            {
                ModalTournaments.Instance.txt_YourPositionInWorld.text = "No Ranking";
            }
        }
        else
        {
            ModalTournaments.Instance.txt_YourPoints.text = string.Empty;
            ModalTournaments.Instance.txt_YourPositionInWorld.text = "No Ranking";
            for (int x = 0; x < AllPlayerRows.Count; x++)
            {
                AllPlayerRows[x].gameObject.SetActive(false);
            }
        }

    }
    public void UpdateWithPreviousTournament()
    {
        if (ListOfPlayers_Leaderboard_Previous != null && ListOfPlayers_Leaderboard_Previous.data != null)
        {
            for (int x = 0; x < AllPlayerRows.Count; x++)
            {
                if (x < ListOfPlayers_Leaderboard_Previous.data.playersList.Length)
                {
                    AllPlayerRows[x].gameObject.SetActive(true);

                    JSON_OnePlayer Player = ListOfPlayers_Leaderboard_Previous.data.playersList[x];
                    // Only this view writes the position numbers; the current-tournament view
                    // leaves txt_PosNumber untouched.
                    AllPlayerRows[x].txt_PosNumber.text = (x + 1).ToString();
                    AllPlayerRows[x].txt_PlayerName.text = Player.PlayerName;
                    AllPlayerRows[x].txt_PlayerPoints.text = Player.StatValue;

                    string skinPath = "Char_" + SkinsManager.Instance.SkinsSelectorBySkinID[Player.Skin].MySkin.ImageName + "_Thumb";
                    AllPlayerRows[x].img_PlayerSkin.SetSprite(skinPath);

                    OneTeamInfo InfoTeam = TeamsInfo.Instance.GetInfoByIndex(int.Parse(Player.SelectedTeam));
                    AllPlayerRows[x].img_TeeamAvatar.SetSprite(InfoTeam.AvatarImage);
                }
                else
                {
                    AllPlayerRows[x].txt_PosNumber.text = (x + 1).ToString();
                    AllPlayerRows[x].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int x = 0; x < AllPlayerRows.Count; x++)
            {
                AllPlayerRows[x].gameObject.SetActive(false);
            }
        }
    }
    public void OnLeadeboardRetrieved_Previous(ExecuteCloudScriptResult result)
    {
        if (result.Error != null)
        {
            ListOfPlayers_Leaderboard_Previous = new JSON_Answer<JSON_LeaderBoardPlayerList>();
        }
        else
        {
            Debug.Log("Playfab: Leaderboard Previous Result");
            Debug.Log(result.FunctionResult);
            string JSONString = result.FunctionResult.ToString().Replace(@"\", string.Empty);
            ListOfPlayers_Leaderboard_Previous = JsonUtility.FromJson<JSON_Answer<JSON_LeaderBoardPlayerList>>(JSONString);
        }
    }

    public void OnClick_ShareMyStats()
    {
        Texture2D TexToUse;

        // Loaded from Resources by a path built from the selected skin's image name.
        TexToUse = (Texture2D)Resources.Load("Skins/Characters/Char_" + SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName + "_Thumb", typeof(Texture2D));

        string PositionInWorld;
        // Nothing is shared while the board is loading or after its request failed.
        if (ModalTournaments.Instance.SelectedTournamentTab == 0)
        {
            if (ListOfPlayers_Leaderboard_Current == null || ListOfPlayers_Leaderboard_Current.data == null) return;
            PositionInWorld = Ordinal(ListOfPlayers_Leaderboard_Current.data.ThisPlayerPosition+1) + " in Global Ranking";
        }
        else
        {
            if (ListOfPlayers_Leaderboard_Previous == null || ListOfPlayers_Leaderboard_Previous.data == null) return;
            PositionInWorld = Ordinal(ListOfPlayers_Leaderboard_Previous.data.ThisPlayerPosition+1) + " in Global Ranking";
        }

        // The last argument names the app package that receives the share.
        AndroidSocialGate.StartShareIntent("Idle Master Tournament Position", 
            PositionInWorld,
            TexToUse,
            "facebook.katana");

    }

    // 1st, 2nd, 3rd, 4th ... 11th, 12th, 13th ... 21st, 22nd, 23rd, 24th ...
    static string Ordinal(int Pos)
    {
        // Teens and final digits above 3 take "th": 12 gives 12 % 100 / 10 = 1, so "12th"; 23
        // gives final digit 3, so "rd"; 111 gives 11 / 10 = 1, so "111th"; 0 gives index 0, so
        // "th".
        if (Pos % 100 / 10 == 1 || Pos % 10 > 3) return Pos + "th";
        return Pos + new string[] { "th", "st", "nd", "rd" }[Pos % 10];
    }

}
