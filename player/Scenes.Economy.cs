// Part of player/Scenes.cs: the core economy (clicker list, world canvas, minions panel, tap bar, level icons).
using UnityEngine;

public static partial class Scenes
{
	static void Economy()
	{
		ClickerList();
		Canvas(logic);
		MinionsPanel(ui.Panel_Minions);
		UpdateTapPlayer_BarOnList tapBar = Add<UpdateTapPlayer_BarOnList>("UpdateTapPlayer_BarOnList");
		tapBar.btn_Upgrade = GameButton("btn_UpgradeTap", tapBar.transform, tapBar, "UpgradeTap_OnClick");
		Add<TopPanel>("TopPanel");
		TopIcons();
		Popups();
		ClickerDetails(ui.ModalOneClickerGameDetails);
		WhileAFK(ui.ModalWhileAFK);
		EffectsManager effects = Add<EffectsManager>("EffectsManager");
		effects.Prefab_TapSparks = Add<TapZap>("Prefab_TapSparks", effects.transform, false).gameObject;
		effects.Prefab_TapCriticalFX = Add<FXCriticalTap>("Prefab_TapCriticalFX", effects.transform, false);
		effects.Prefab_TapCriticalFXSmall = Add<FXCriticalTap>("Prefab_TapCriticalFXSmall", effects.transform, false);
		effects.prefab_FXCurvedFlyingDiamond = Add<fxCurvedFlyingDiamond>("prefab_FXCurvedFlyingDiamond", Obj("Prefabs_FlyingDiamond", effects.transform, false).transform);
		effects.prefab_FXCurvedFlyingDiamond.MyCurveLogic = Add<CurvedGoToPoint>(effects.prefab_FXCurvedFlyingDiamond.gameObject);
	}

	static void ClickerList()
	{
		UI_ListOfClickers list = Add<UI_ListOfClickers>("ListOfClickers");
		list.t_ReferenceToBlockBuys = Obj("ReferenceToBlockBuys", list.transform).transform;
		list.t_ReferenceToBlockBuys.localPosition = new Vector3(0, 100, 0);
		list.t_ReferenceToBlockBuys_Bottom = Obj("ReferenceToBlockBuys_Bottom", list.transform).transform;
		list.t_ReferenceToBlockBuys_Bottom.localPosition = new Vector3(0, -100, 0);
		list.t_Cont_Clickers = Obj("Cont_Clickers", list.transform).transform;
		OneClickerGame row = Add<OneClickerGame>("Clicker", list.t_Cont_Clickers, false);
		list.prefabOneClicker = row;
		row.Container_Locked = Obj("Container_Locked", row.transform);
		row.txt_ClickerName_Locked = Text("txt_ClickerName_Locked", row.Container_Locked.transform);
		row.txt_LockedRequirement = Text("txt_LockedRequirement", row.Container_Locked.transform);
		row.Container_BuyFirst = Obj("Container_BuyFirst", row.transform);
		row.txt_ClickerName_BuyFirst = Text("txt_ClickerName_BuyFirst", row.Container_BuyFirst.transform);
		row.txt_CostsBuy = Text("txt_CostsBuy", row.Container_BuyFirst.transform);
		row.btn_BuyFirstTime = GameButton("btn_BuyFirstTime", row.Container_BuyFirst.transform, row, "Upgrade");
		row.Container_ActiveUpgrading = Obj("Container_ActiveUpgrading", row.transform);
		Transform active = row.Container_ActiveUpgrading.transform;
		row.txt_ClickerName = Text("txt_ClickerName", active);
		row.txt_Level = Text("txt_Level", active);
		row.txt_Profits = Text("txt_Profits", active);
		row.txt_CollectTime = Text("txt_CollectTime", active);
		row.txt_SpecialSkillInfo = Text("txt_SpecialSkillInfo", active);
		row.goBtnUpgrade = Obj("goBtnUpgrade", active);
		row.btn_Upgrade = GameButton("btn_Upgrade", row.goBtnUpgrade.transform, row, "Upgrade");
		row.txt_CostsUpgrade = Text("txt_CostsUpgrade", row.btn_Upgrade.transform);
		row.txt_QtyUpgrade = Text("txt_QtyUpgrade", row.btn_Upgrade.transform);
		row.btn_BoostUp = GameButton("btn_BoostUp", active, row, "Upgrade");
		row.txt_CostsBoost = Text("txt_CostsBoost", row.btn_BoostUp.transform);
		row.txt_BoostDetail = Text("txt_BoostDetail", row.btn_BoostUp.transform);
		row.btn_Ascension = GameButton("btn_Ascension", active, row, "Upgrade");
		row.btn_Avatar = GameButton("btn_Avatar", row.transform, row, "ViewDetails");
		row.MinionSpots = new tk2dSprite[3];
		for (int i = 0; i < row.MinionSpots.Length; i++) row.MinionSpots[i] = Add<tk2dSprite>("MinionSpot" + i, active);
		row.All_BoostInfo_Lines = new One_ClickerBoost_Line[0];
		// x1 / x10 / x100 / MAX for the next buy
		btnBuyMultiplier multiplier = OnClickButton<btnBuyMultiplier>("btnBuyMultiplier", list.transform);
		multiplier.QtyText = Text("QtyText", multiplier.transform);
	}

	static void Canvas(GameLogic logic)
	{
		CanvasManager canvas = Add<CanvasManager>("CanvasManager");
		canvas.prefabCanvasInfoBar = Add<OneInfoBar>("prefabCanvasInfoBar", canvas.transform, false);
		canvas.FloatingPhones = new System.Collections.Generic.List<OneFloatingPhone>();
		canvas.AllInfoBars = new System.Collections.Generic.List<OneInfoBar>();
		canvas.LevelUpPlayerArrows = new ArrowLeveling[0];
		// One floating phone per clicker of the data, named "Phone_<clicker ID>" (the phone reads its ID from its name).
		string[,] grid = CSVReader.SplitCsvGrid(logic.CSV_ClickerGames.text);
		for (int n = 1; n < grid.GetLength(1) - 1; n++)
		{
			GameObject go = Obj("Phone_" + grid[0, n], canvas.transform);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<tk2dSprite>();
			go.AddComponent<tk2dUIItem>();
			go.AddComponent<BoxCollider>();
			OneFloatingPhone phone = go.AddComponent<OneFloatingPhone>();
			phone.PowerFireEffect = Obj("PowerFireEffect", go.transform);
			phone.PowerFireEffect.AddComponent<ParticleSystem>();
			phone.FXPhoneCollect = Add<EffectPhoneCollect>("FXPhoneCollect", go.transform);
			canvas.FloatingPhones.Add(phone);
		}
	}

	static void MinionsPanel(UIPanel_Minions minions)
	{
		minions.Container = Obj("Container", minions.transform);
		Transform panel = minions.Container.transform;
		minions.txtTitleTab = Text("txtTitleTab", panel);
		minions.txtDescriptionTab = Text("txtDescriptionTab", panel);
		minions.txtShowTypeBTN = Text("txtShowTypeBTN", panel);
		Button("btn_MinionsShowType", panel, minions, "OnClick_ShowType");
		minions.TabIndicators = new GameObject[3];
		minions.TabSignals = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// the tab reads its number from its name: "<name>_<n>"
			Button("MinionsTab_" + i, panel, minions, "ShowPanelNumber");
			minions.TabIndicators[i] = Obj("TabIndicator" + i, panel);
			minions.TabSignals[i] = Obj("TabSignal" + i, panel);
		}
		minions.ScrolleableArea = Add<tk2dUIScrollableArea>("ScrolleableArea", panel);
		minions.Container_Minions = Obj("Container_Minions", minions.ScrolleableArea.transform);
		minions.ScrolleableArea.contentContainer = minions.Container_Minions;
		OneMinionRowExtended minionRow = Add<OneMinionRowExtended>("MinionRow", minions.Container_Minions.transform);
		minionRow.goContainerNotAdquired = Obj("goContainerNotAdquired", minionRow.transform);
		minionRow.goContainerAdquired = Obj("goContainerAdquired", minionRow.transform, false);
		minionRow.btnHire = GameButton("btnHire", minionRow.goContainerNotAdquired.transform, minionRow, "Buy");
		minionRow.txtBtnHirePrice = Text("txtBtnHirePrice", minionRow.btnHire.transform);
		minions.preMinionRow = minionRow;
	}

	static void TopIcons()
	{
		TopMasterIcons icons = Add<TopMasterIcons>("TopMasterIcons");
		icons.cont_Leveling = Obj("cont_Leveling", icons.transform);
		icons.cont_MustTap = Obj("cont_MustTap", icons.transform);
		Text("txtTapToLevelUp", icons.cont_MustTap.transform, "Tap to Level Up!");
		icons.btn_TapToLevelUp = Add<tk2dUIItem>("btn_TapToLevelUp", icons.cont_MustTap.transform);
	}

	static void Popups()
	{
		UI_PopUp_ClickerDiscovered discovered = Add<UI_PopUp_ClickerDiscovered>("PopUp_ClickerDiscovered");
		discovered.Container = Obj("Container", discovered.transform);
		discovered.spClickerAvatar = Add<tk2dSprite>("spClickerAvatar", discovered.Container.transform);

		PopUp_ClickerAscension ascension = Add<PopUp_ClickerAscension>("PopUp_ClickerAscension");
		ascension.Container = Obj("Container", ascension.transform);
		Transform asc = ascension.Container.transform;
		ascension.spClickerAvatar = Add<tk2dSprite>("spClickerAvatar", asc);
		ascension.txtClickerName = Text("txtClickerName", asc);
		ascension.txtPrice = Text("txtPrice", asc);
		ascension.btn_Confirm = Add<tk2dUIItem>("btn_AscendConfirm", asc);
		ascension.btn_Cancel = Add<tk2dUIItem>("btn_AscendCancel", asc);

		NotificationPopUp notification = Add<NotificationPopUp>("NotificationPopUp");
		notification.Container = Obj("Container", notification.transform);
		notification.spIcon = Add<tk2dSprite>("spIcon", notification.Container.transform);
		notification.txtMessage = Text("txtMessage", notification.Container.transform);
	}

	static void ClickerDetails(UI_ModalClickerDetails details)
	{
		Transform t = details.transform;
		details.SpritesToChangeByColor = new[] { Add<tk2dSprite>("spHeader", t) };
		details.TheMinionRows = new OneMinionRow[3];
		for (int i = 0; i < 3; i++) details.TheMinionRows[i] = Add<OneMinionRow>("MinionRow" + (i + 1), t);
		details.Boost_Info_Lines = new One_ClickerBoost_Line[10];
		for (int i = 0; i < 10; i++) details.Boost_Info_Lines[i] = Add<One_ClickerBoost_Line>("BoostLine" + (i + 1), t);
		details.PopUp_MoreInfo = Add<Oneclicker_MoreInfo>("PopUp_MoreInfo", t, false);
		Button("btn_ClickerMoreInfo", t, details, "ShowMoreInfoPopUp");
		Button("btn_ClickerSkillInfo", t, details, "ShowPowerUpInfo");
		Button("btn_CloseClickerDetails", t, details, "Hide");
	}

	static void WhileAFK(UI_ModalWhileAFK afk)
	{
		afk.goBtnAdDuplicate = Obj("goBtnAdDuplicate", afk.transform);
		Text("txtAdDuplicate", afk.goBtnAdDuplicate.transform, "Watch a video: +50%");
		Button("btn_AFKDuplicateWithAd", afk.goBtnAdDuplicate.transform, afk, "DuplicateWithAd");
		Button("btn_CloseAFK", afk.transform, afk, "Hide");
	}
}
