// Part of player/Scenes.cs: prestige, achievements, teams and tournaments, support, news and the admin popup.
using UnityEngine;

public static partial class Scenes
{
	static void Progression()
	{
		ModalTournaments tournaments = Add<ModalTournaments>("ModalTournaments");
		tournaments.AvatarsTeams = new tk2dSprite[5];
		tournaments.texts_TeamsPoints = new TMPro.TextMeshPro[5];
		for (int i = 0; i < 5; i++)
		{
			tournaments.AvatarsTeams[i] = Add<tk2dSprite>("AvatarTeam" + (i + 1), tournaments.transform);
			tournaments.texts_TeamsPoints[i] = Text("txt_TeamPoints" + (i + 1), tournaments.transform);
		}
		tournaments.leaderboardsLogic = Add<TournamentLeaderboards>("Leaderboards", tournaments.transform);
		ModalTeams teams = Add<ModalTeams>("ModalTeams");
		teams.ModTournaments = tournaments;
		teams.TabTeamIcos = new GameObject[5];
		for (int i = 0; i < 5; i++) teams.TabTeamIcos[i] = Obj("TabTeamIco" + (i + 1), teams.transform);
		teams.btn_BuyWithDiamonds = GameButton("btn_BuyWithDiamonds", teams.transform, teams, "OnClick_SelectTeamForDiamonds");
		ModalTournamentBountyGot bounty = Add<ModalTournamentBountyGot>("ModalTournamentBountyGot");
		bounty.Avatars_Bounty = new tk2dSprite[5];
		bounty.txts_Bounty_Points = new TMPro.TextMeshPro[5];
		bounty.gos_medals = new GameObject[3];
		for (int i = 0; i < 5; i++)
		{
			Transform stand = Obj("BountyStand" + (i + 1), bounty.transform).transform;
			bounty.Avatars_Bounty[i] = Add<tk2dSprite>("Avatar", stand);
			bounty.txts_Bounty_Points[i] = Text("txt_Points", stand);
		}
		for (int i = 0; i < 3; i++) bounty.gos_medals[i] = Obj("Medal" + (i + 1), bounty.transform);
		CutManager_Prestige prestigeCut = Add<CutManager_Prestige>("CutManager_Prestige");
		prestigeCut.container = Obj("container", prestigeCut.transform, false);
		prestigeCut.container_TapBlocker = Obj("container_TapBlocker", prestigeCut.transform, false);
	}
}
