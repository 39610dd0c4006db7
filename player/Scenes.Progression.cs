// Part of player/Scenes.cs: prestige, achievements, Google Play, teams and tournaments, support, news and the
// admin popup.
using UnityEngine;

public static partial class Scenes
{
	static void Progression()
	{
		Prestige();
		Achievements();
		GooglePlay();
		Teams(Tournaments());
		Support();
		News();
		PoPUp_Admin admin = Add<PoPUp_Admin>("PoPUp_Admin", ui.DebugWindow.transform);
		Button("btn_CheckTournamentFinished", admin.transform, admin, "CHECK_TournamentFinished");
	}

	// A modal that shows and hides only its Container stays active itself; its Container starts hidden.
	static GameObject ModalContainer(UI_ModalWithContainer modal)
	{
		modal.gameObject.SetActive(true);
		modal.Container = Obj("Container", modal.transform, false);
		return modal.Container;
	}

	// A child that holds the prefabs the code clones: hidden itself, so the prefabs show nothing, while the clones
	// (made at the root) are active.
	static Transform Prefabs(Transform parent)
	{
		return Obj("Prefabs", parent, false).transform;
	}

	static void Prestige()
	{
		UI_ModalPrestige prestige = ui.ModalPrestige;
		Transform c = ModalContainer(prestige).transform;
		prestige.txtNextMultiplier = Text("txtNextMultiplier", c);
		prestige.BTN_DupMultiplier = Button("btn_DuplicateMultiplier", c, prestige, "OnClick_DuplicateMultiplier").gameObject;
		prestige.goAdBoosted_Multiplier = Obj("goAdBoosted_Multiplier", c);
		Text("txtAdBoosted", prestige.goAdBoosted_Multiplier.transform, "Boosted by the video!");
		prestige.containerTeamStuff = Obj("containerTeamStuff", c);
		prestige.spTeamAvatar = Add<tk2dSprite>("spTeamAvatar", prestige.containerTeamStuff.transform);
		prestige.txtTeamPoints = Text("txtTeamPoints", prestige.containerTeamStuff.transform);
		prestige.txtQtyPowerCard_Common = Text("txtQtyPowerCard_Common", c);
		prestige.txtQtyPowerCard_Gold = Text("txtQtyPowerCard_Gold", c);
		prestige.spRotatingDetail = Obj("spRotatingDetail", c);
		prestige.spCharacterDetail = Obj("spCharacterDetail", c);
		Button("btn_ConfirmPrestige", c, prestige, "TryPrestige");
		Button("btn_ClosePrestige", c, prestige, "Hide");

		// The player panel's prestige area opens the modal; the button sits in the area shown once prestige is
		// unlocked, and the panel turns it on only while the player is ready to go.
		UIPanel_Player panel = ui.Panel_Player;
		if (panel.Container == null) panel.Container = Obj("Container", panel.transform);
		if (panel.ContainerPrestige_Unlocked == null) panel.ContainerPrestige_Unlocked = Obj("ContainerPrestige_Unlocked", panel.Container.transform, false);
		panel.btn_OpenPrestige = GameButton("btn_OpenPrestige", panel.ContainerPrestige_Unlocked.transform, prestige, "ShowTween");
		OnClickButton<btnOpenPrestige>("btn_DebugOpenPrestige", ui.DebugWindow.transform);

		CutManager_Prestige prestigeCut = Add<CutManager_Prestige>("CutManager_Prestige");
		prestigeCut.container = Obj("container", prestigeCut.transform, false);
		prestigeCut.container_TapBlocker = Obj("container_TapBlocker", prestigeCut.transform, false);
	}

	static void Achievements()
	{
		UI_ModalIngameAchievements modal = ui.Panel_IngameAchievements;
		modal.gameObject.SetActive(false);
		modal.ContentContainer = Obj("ContentContainer", modal.transform);
		modal.txtTotalDiamonds = Text("txtTotalDiamonds", modal.transform);
		Button("btn_CloseAchievements", modal.transform, modal, "Hide");
		Button("btn_Achievements", null, ui, "Show_IngameAchievements");

		OneAchievementRow row = Add<OneAchievementRow>("AchievementRow", Prefabs(modal.transform));
		row.txtTitle = Text("txtTitle", row.transform);
		row.txtQty = Text("txtQty", row.transform);
		row.txtCollectAmount = Text("txtCollectAmount", row.transform);
		row.spLevelStars = new tk2dSprite[5];
		for (int i = 0; i < 5; i++) row.spLevelStars[i] = Add<tk2dSprite>("Star" + (i + 1), row.transform);
		row.btnCollect = Button("btnCollect", row.transform, row, "Collect");
		row.btnCollect.gameObject.AddComponent<BoxCollider>();
		row.spriteBtnCollect = Add<tk2dSlicedSprite>(row.btnCollect.gameObject);
		row.container_Incomplete = Obj("container_Incomplete", row.transform);
		row.container_Complete = Obj("container_Complete", row.transform);
		Text("txtCompleted", row.container_Complete.transform, "Completed!");
		modal.prefNewRow = row;
	}

	// The Google Play buttons of the options (the options modal itself is built with the rest of the options).
	static void GooglePlay()
	{
		Transform options = ui.ModalOptions.transform;
		btnGPlayConnect connect = OnClickButton<btnGPlayConnect>("btnGPlayConnect", options);
		connect.goCheckSP = Obj("goCheckSP", connect.transform);
		connect.txtLabel = Text("txtLabel", connect.transform);
		OnClickButton<btnGplayAchievements>("btnGplayAchievements", options);
		OnClickButton<btnGplayShowLeaderboard>("btnGplayShowLeaderboard", options);
	}

	static ModalTournaments Tournaments()
	{
		ModalTournaments tournaments = Add<ModalTournaments>("ModalTournaments");
		Transform c = ModalContainer(tournaments).transform;
		tournaments.Cont_All = c.gameObject;
		tournaments.AvatarsTeams = new tk2dSprite[5];
		tournaments.texts_TeamsPoints = new TMPro.TextMeshPro[5];
		for (int i = 0; i < 5; i++)
		{
			Transform place = Obj("Place" + (i + 1), c).transform;
			tournaments.AvatarsTeams[i] = Add<tk2dSprite>("AvatarTeam", place);
			tournaments.texts_TeamsPoints[i] = Text("txt_TeamPoints", place);
		}
		tournaments.img_YourAvatarThumb = Add<tk2dSprite>("img_YourAvatarThumb", c);
		tournaments.img_YourTeamBadget = Add<tk2dSprite>("img_YourTeamBadget", c);
		tournaments.txt_YourPoints = Text("txt_YourPoints", c);
		tournaments.txt_YourPositionInWorld = Text("txt_YourPositionInWorld", c);
		tournaments.txt_medals_gold = Text("txt_medals_gold", c);
		tournaments.txt_medals_silver = Text("txt_medals_silver", c);
		tournaments.txt_medals_bronze = Text("txt_medals_bronze", c);
		tournaments.txt_tournament_finishes_in = Text("txt_tournament_finishes_in", c);
		tournaments.txt_tournament_number = Text("txt_tournament_number", c);
		tournaments.t_TabSelectorImg0 = Button("btn_TabCurrentTournament", c, tournaments, "ShowTab_CurrentTournament").transform;
		tournaments.t_TabSelectorImg1 = Button("btn_TabPreviousTournament", c, tournaments, "ShowTab_PreviousTournament").transform;
		Button("btn_ViewTeams", c, tournaments, "OnClick_ViewTeams");
		Button("btn_CloseTournaments", c, tournaments, "Hide");

		TournamentLeaderboards board = Add<TournamentLeaderboards>("Leaderboards", c);
		board.cont_Leaderboard_Loading = Obj("cont_Leaderboard_Loading", board.transform);
		Text("txtLoading", board.cont_Leaderboard_Loading.transform, "Loading...");
		board.cont_Leaderboard_ScrollList = Obj("cont_Leaderboard_ScrollList", board.transform, false);
		board.tContainer_AllRows = Obj("AllRows", board.cont_Leaderboard_ScrollList.transform).transform;
		for (int i = 0; i < 5; i++)
		{
			PlayerPosGlobal_Row row = Add<PlayerPosGlobal_Row>("PlayerRow" + (i + 1), board.tContainer_AllRows);
			row.txt_PosNumber = Text("txt_PosNumber", row.transform, (i + 1).ToString());
			row.txt_PlayerName = Text("txt_PlayerName", row.transform);
			row.txt_PlayerPoints = Text("txt_PlayerPoints", row.transform);
		}
		tournaments.leaderboardsLogic = board;
		Button("btn_ShareMyStats", c, board, "OnClick_ShareMyStats");

		// The countdown label on the main screen opens the tournaments.
		CanvasBTN_CollectBounty countdown = OnClickButton<CanvasBTN_CollectBounty>("btn_TournamentCountdown", null);
		countdown.txt_TimeToFinish = Text("txt_TimeToFinish", countdown.transform);

		ModalTournamentBountyGot bounty = Add<ModalTournamentBountyGot>("ModalTournamentBountyGot");
		bounty.Container = Obj("Container", bounty.transform, false);
		bounty.container_CollectBounty = Obj("container_CollectBounty", bounty.Container.transform);
		bounty.container_Bounty_Init = Obj("container_Bounty_Init", bounty.container_CollectBounty.transform);
		Text("txtBountyWaits", bounty.container_Bounty_Init.transform, "The tournament finished: your bounty waits!");
		Button("btn_ViewResults", bounty.container_Bounty_Init.transform, bounty, "OnClick_ViewResults");
		bounty.container_Bounty_Standings = Obj("container_Bounty_Standings", bounty.container_CollectBounty.transform, false);
		bounty.Avatars_Bounty = new tk2dSprite[5];
		bounty.txts_Bounty_Points = new TMPro.TextMeshPro[5];
		for (int i = 0; i < 5; i++)
		{
			Transform stand = Obj("BountyStand" + (i + 1), bounty.container_Bounty_Standings.transform).transform;
			bounty.Avatars_Bounty[i] = Add<tk2dSprite>("Avatar", stand);
			bounty.txts_Bounty_Points[i] = Text("txt_Points", stand);
		}
		bounty.gos_medals = new GameObject[3];
		for (int i = 0; i < 3; i++) bounty.gos_medals[i] = Obj("Medal" + (i + 1), bounty.container_Bounty_Standings.transform);
		bounty.btn_ViewBounty = Button("btn_BountyContinue", bounty.container_Bounty_Standings.transform, bounty, "OnClick_BountyStandings_Continue").gameObject;
		bounty.container_Bounty_Reward = Obj("container_Bounty_Reward", bounty.container_CollectBounty.transform, false);
		bounty.txt_QtyDiamonds_Reward = Text("txt_QtyDiamonds_Reward", bounty.container_Bounty_Reward.transform);
		Button("btn_BountyOk", bounty.container_Bounty_Reward.transform, bounty, "OnClick_OkFinal");
		return tournaments;
	}

	static void Teams(ModalTournaments tournaments)
	{
		ModalTeams teams = Add<ModalTeams>("ModalTeams");
		Transform c = ModalContainer(teams).transform;
		teams.ModTournaments = tournaments;
		teams.TabSelectedSignal = Obj("TabSelectedSignal", c);
		teams.TabTeamIcos = new GameObject[5];
		for (int i = 0; i < 5; i++) teams.TabTeamIcos[i] = Button("Tab_" + i, c, teams, "OnClick_SelectTab").gameObject;
		teams.txtTeamTitle = Text("txtTeamTitle", c);
		teams.txtTeamDescription = Text("txtTeamDescription", c);
		teams.txtTeamPosition = Text("txtTeamPosition", c);
		teams.txtTeamPoints = Text("txtTeamPoints", c);
		teams.txtMedalsQty_Gold = Text("txtMedalsQty_Gold", c);
		teams.txtMedalsQty_Silver = Text("txtMedalsQty_Silver", c);
		teams.txtMedalsQty_Bronze = Text("txtMedalsQty_Bronze", c);
		teams.txtQtyYouPlayedWithThisTeam = Text("txtQtyYouPlayedWithThisTeam", c);
		teams.go_btnViewTournaments = Button("btn_ShowTournaments", c, teams, "OnClick_ShowTournaments").gameObject;
		Button("btn_CloseTeams", c, teams, "Hide");

		teams.Container_FirstTimeSelection = Obj("Container_FirstTimeSelection", c, false);
		Button("btn_SelectTeamFirstTime", teams.Container_FirstTimeSelection.transform, teams, "OnClick_SelectTeamFirstTime");
		teams.Confirm_ContainerFirstTime = Obj("Confirm_ContainerFirstTime", teams.Container_FirstTimeSelection.transform, false);
		Text("txtConfirmFirstTime", teams.Confirm_ContainerFirstTime.transform, "Join this team? The first team is free.");
		Button("btn_ConfirmFirstTimeTeam", teams.Confirm_ContainerFirstTime.transform, teams, "OnClick_ConfirmFirstTimeTeam");
		teams.Container_ThisIsSelected = Obj("Container_ThisIsSelected", c, false);
		Text("txtThisIsSelected", teams.Container_ThisIsSelected.transform, "This is your team");
		teams.Container_ChangeSelectToThis = Obj("Container_ChangeSelectToThis", c, false);
		teams.btn_BuyWithDiamonds = GameButton("btn_BuyWithDiamonds", teams.Container_ChangeSelectToThis.transform, teams, "OnClick_SelectTeamForDiamonds");
		teams.Confirm_txtDiamondCost = Text("Confirm_txtDiamondCost", teams.Container_ChangeSelectToThis.transform, "Switch to this team for 250 diamonds");
		teams.Confirm_ContainerChangeTeam = Obj("Confirm_ContainerChangeTeam", teams.Container_ChangeSelectToThis.transform, false);
		Button("btn_ConfirmChangeTeam", teams.Confirm_ContainerChangeTeam.transform, teams, "OnClick_ConfirmChangeTeam");
		teams.Container_ChangeSelectToThisTooLate = Obj("Container_ChangeSelectToThisTooLate", c, false);
		Text("txtTooLate", teams.Container_ChangeSelectToThisTooLate.transform, "Too late to switch in this tournament");

		// The player panel's team area opens the teams.
		Button("btn_OpenTeams", ui.Panel_Player.Container.transform, teams, "ShowTween");
	}

	static void Support()
	{
		ModalSupport support = Add<ModalSupport>("ModalSupport");
		Transform c = ModalContainer(support).transform;
		support.containerCodeActive = Obj("containerCodeActive", c);
		support.txtInputCode = Add<tk2dUITextInput>("InputSupportCode", support.containerCodeActive.transform);
		Button("btn_SendCode", support.containerCodeActive.transform, support, "OnClick_SendCode");
		support.containerCodeSent = Obj("containerCodeSent", c);
		Text("txtCodeSent", support.containerCodeSent.transform, "Checking your code...");
		support.containerCodeInvalid = Obj("containerCodeInvalid", c);
		support.txt_InvalidCode = Text("txt_InvalidCode", support.containerCodeInvalid.transform);
		support.containerCodeOk = Obj("containerCodeOk", c);
		support.txt_AnswerDescription = Text("txt_AnswerDescription", support.containerCodeOk.transform);
		support.ico_GiftBox = Obj("ico_GiftBox", c);
		Button("btn_CloseSupport", c, support, "Hide");
		OnClickButton<btnOpenSupportModal>("btnOpenSupportModal", ui.ModalOptions.transform).ModalSupportContainer = support.gameObject;
	}

	static void News()
	{
		UI_ModalNews news = ui.ModalNews;
		news.ContentContainer = Obj("ContentContainer", news.transform);
		OneNewRow row = Add<OneNewRow>("NewsRow", Prefabs(news.transform));
		row.TitleText = Text("TitleText", row.transform);
		row.TimeStampText = Text("TimeStampText", row.transform);
		row.BodyText = Text("BodyText", row.transform);
		news.prefNewRow = row;
		Button("btn_CloseNews", news.transform, news, "Hide");
		btnShowNewsPopUp showNews = Add<btnShowNewsPopUp>("btn_ShowNews", ui.ModalOptions.transform);
		showNews.IsFromOptions = true;
		tk2dUIItem showNewsItem = showNews.gameObject.AddComponent<tk2dUIItem>();
		showNewsItem.sendMessageTarget = showNews.gameObject;
		showNewsItem.SendMessageOnClickMethodName = "ShowPopup";
	}
}
