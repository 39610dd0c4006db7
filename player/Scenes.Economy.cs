// Part of player/Scenes.cs: the core economy (clicker list, world canvas, minions panel, tap bar, level icons).
using UnityEngine;

public static partial class Scenes
{
	static void Economy()
	{
		ClickerList();
		Canvas(logic);
		UIPanel_Minions minions = ui.Panel_Minions;
		minions.Container_Minions = Obj("Container_Minions", minions.transform);
		OneMinionRowExtended minionRow = Add<OneMinionRowExtended>("MinionRow", minions.Container_Minions.transform);
		minionRow.btnHire = GameButton("btnHire", minionRow.transform, minionRow, "Buy");
		minions.preMinionRow = minionRow;
		minions.TabIndicators = new GameObject[3];
		minions.TabSignals = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			minions.TabIndicators[i] = Obj("TabIndicator" + i, minions.transform);
			minions.TabSignals[i] = Obj("TabSignal" + i, minions.transform);
		}
		UpdateTapPlayer_BarOnList tapBar = Add<UpdateTapPlayer_BarOnList>("UpdateTapPlayer_BarOnList");
		tapBar.btn_Upgrade = GameButton("btn_UpgradeTap", tapBar.transform, tapBar, "UpgradeTap_OnClick");
		Add<TopPanel>("TopPanel");
		Add<TopMasterIcons>("TopMasterIcons");
		Add<UI_PopUp_ClickerDiscovered>("PopUp_ClickerDiscovered");
		Add<PopUp_ClickerAscension>("PopUp_ClickerAscension");
		Add<NotificationPopUp>("NotificationPopUp");
		EffectsManager effects = Add<EffectsManager>("EffectsManager");
		effects.Prefab_TapSparks = Add<TapZap>("Prefab_TapSparks", effects.transform, false).gameObject;
		effects.Prefab_TapCriticalFX = Add<FXCriticalTap>("Prefab_TapCriticalFX", effects.transform, false);
		effects.Prefab_TapCriticalFXSmall = Add<FXCriticalTap>("Prefab_TapCriticalFXSmall", effects.transform, false);
		effects.prefab_FXCurvedFlyingDiamond = Add<fxCurvedFlyingDiamond>("prefab_FXCurvedFlyingDiamond", effects.transform);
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
	}

	static void Canvas(GameLogic logic)
	{
		CanvasManager canvas = Add<CanvasManager>("CanvasManager");
		canvas.prefabCanvasInfoBar = Add<OneInfoBar>("prefabCanvasInfoBar", canvas.transform, false);
		canvas.FloatingPhones = new System.Collections.Generic.List<OneFloatingPhone>();
		canvas.AllInfoBars = new System.Collections.Generic.List<OneInfoBar>();
		canvas.LevelUpPlayerArrows = new ArrowLeveling[0];
	}
}
