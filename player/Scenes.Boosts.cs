// Part of player/Scenes.cs: boosts, ads, the seagull, perks, power cards, gifts and daily rewards.
using UnityEngine;

public static partial class Scenes
{
	static void Boosts()
	{
		Seagull();
		AdBoosts();
		Perks();
		Cards();
		DailyRewards();
		Gifts();
	}

	// The Nats icon, its popup of ad boosts and the popup that tells the Golden Nats statue skipped an ad.
	static void AdBoosts()
	{
		NatsIconController nats = Add<NatsIconController>("NatsIcon");
		nats.gameObject.AddComponent<BoxCollider>().enabled = false;	// tappable once it slides in
		tk2dUIItem natsTap = nats.gameObject.AddComponent<tk2dUIItem>();
		natsTap.sendMessageTarget = ui.gameObject;
		natsTap.SendMessageOnClickMethodName = "ShowAdsPopup";

		UI_ModalAdBoost modal = ui.ModalAdBosts;
		// the modal's object stays active (its Update bails out while the container is hidden)
		modal.gameObject.SetActive(true);
		modal.Container = Obj("Container", modal.transform, false);
		Transform c = modal.Container.transform;
		Text("txtAdBoostTitle", c, "Watch a video: a boost for 4 hours");
		Button("btn_CloseAdBoost", c, modal, "Hide");

		modal.txt_Profits_Amount = Text("txt_Profits_Amount", c);
		modal.txtRemainingTime_boostx2 = Text("txtRemainingTime_boostx2", c);
		tk2dUIItem profits = Button("btn_ViewProfitsx2", c, modal, "OnClick_ViewProfitsx2");
		modal.txtBTN_Boostx2 = Text("txtBTN_Boostx2", profits.transform);

		modal.Container_Speed_Active = Obj("Container_Speed_Active", c);
		modal.txt_Speed_Amount = Text("txt_Speed_Amount", modal.Container_Speed_Active.transform);
		modal.txtRemainingTime_Timex2 = Text("txtRemainingTime_Timex2", modal.Container_Speed_Active.transform);
		tk2dUIItem speed = Button("btn_ViewTimex2", modal.Container_Speed_Active.transform, modal, "OnClick_ViewTimex2");
		modal.txtBTN_Timex2 = Text("txtBTN_Timex2", speed.transform);
		modal.Container_Speed_Blocked = Obj("Container_Speed_Blocked", c);
		Text("txtSpeedBlocked", modal.Container_Speed_Blocked.transform, "Collect Speed: unlocks at Level 8");

		modal.Container_Costs_Active = Obj("Container_Costs_Active", c);
		modal.txt_Costs_Amount = Text("txt_Costs_Amount", modal.Container_Costs_Active.transform);
		modal.txtRemainingTime_Cost085 = Text("txtRemainingTime_Cost085", modal.Container_Costs_Active.transform);
		tk2dUIItem costs = Button("btn_ViewCostsx085", modal.Container_Costs_Active.transform, modal, "OnClick_ViewCostsx085");
		modal.txtBTN_Cost085 = Text("txtBTN_Cost085", costs.transform);
		modal.Container_Costs_Blocked = Obj("Container_Costs_Blocked", c);
		Text("txtCostsBlocked", modal.Container_Costs_Blocked.transform, "Clickers Cost: unlocks at Level 13");

		modal.container_GoldenNats = Obj("container_GoldenNats", c, false);
		Text("txtGoldenNats", modal.container_GoldenNats.transform, "Golden Nats Statue");
		modal.txtGoldenNatsActivated = Text("txtGoldenNatsActivated", modal.container_GoldenNats.transform);

		GameObject golden = Obj("Popup_GoldenNats_Activated", null, false);
		ui.UI_Popup_GoldenNats_Activated = golden;
		Text("txtGoldenNatsSkipped", golden.transform, "The Golden Nats Statue watched the ad for you: reward granted!");
		Button("btn_CloseGoldenNats", golden.transform, ui, "Hide_Autogranted_NatsGolden");
	}

	static void Seagull()
	{
		AnimatedSeagull seagull = Add<AnimatedSeagull>("Seagull");
		seagull.gameObject.AddComponent<BoxCollider>();
		seagull.gameObject.AddComponent<tk2dSpriteAnimator>();
		seagull.gameObject.AddComponent<MeshRenderer>();
		tk2dUIItem seagullItem = seagull.gameObject.AddComponent<tk2dUIItem>();
		seagullItem.sendMessageTarget = seagull.gameObject;
		seagullItem.SendMessageOnClickMethodName = "OnClick";

		// the offer popups start closed (an open popup does not show again)
		Seagull_OfferPopUp offer = Add<Seagull_OfferPopUp>("Seagull_OfferPopUp", null, false);
		Text("txtOfferTitle", offer.transform, "Watch a video for this gift?");
		offer.txtReward = Text("txtReward", offer.transform);
		offer.cont_Duration_info = Obj("cont_Duration_info", offer.transform);
		offer.txtDuration = Text("txtDuration", offer.cont_Duration_info.transform);
		Button("btn_AcceptOffer", offer.transform, offer, "OnClick_Accept");
		Button("btn_DeclineOffer", offer.transform, offer, "OnClick_Decline");
		seagull.OfferPopup = offer;

		Seagull_OfferPopUpCollect collect = Add<Seagull_OfferPopUpCollect>("Seagull_OfferPopUpCollect", null, false);
		Text("txtCollectTitle", collect.transform, "You got:");
		collect.txtReward = Text("txtReward", collect.transform);
		collect.cont_Duration_info = Obj("cont_Duration_info", collect.transform);
		collect.txtDuration = Text("txtDuration", collect.cont_Duration_info.transform);
		Button("btn_CloseOfferCollect", collect.transform, collect, "Hide");
		seagull.OfferPopupCollect = collect;

		// a prefab: active itself, under an inactive holder, so its copies (the floating value) run
		GameObject prefabs = Obj("Prefabs_Seagull", null, false);
		seagull.prefabOnClickBounty = Add<TapEffect_DiamondsGot>("prefabOnClickBounty", prefabs.transform);
		seagull.prefabOnClickBounty.txtQty = Text("txtQty", seagull.prefabOnClickBounty.transform);

		SeagullBountyItem bountyItem = Add<SeagullBountyItem>("SeagullBounty");
		bountyItem.gameObject.AddComponent<Rigidbody>();
		bountyItem.gameObject.AddComponent<tk2dSprite>();
		tk2dUIItem bountyTap = bountyItem.gameObject.AddComponent<tk2dUIItem>();
		bountyTap.sendMessageTarget = bountyItem.gameObject;
		bountyTap.SendMessageOnClickMethodName = "OnClick";
	}

	// The perks panel: three profit perks, two make-it-rain perks and the hold tap power, each with its buy button,
	// its countdown and its confirm dialog.
	static void Perks()
	{
		UIPanel_Perks panel = ui.Panel_Perks;
		panel.Container = Obj("Container", panel.transform);
		Transform c = panel.Container.transform;
		Text("txtPerksTitle", c, "Perks");
		string[] names = { "x2", "x4", "x7" };
		EPerkType[] types = { EPerkType.PROFITS24HS_X2, EPerkType.PROFITS24HS_X4, EPerkType.PROFITS24HS_X7 };
		for (int i = 0; i < 3; i++)
		{
			btnPerk_MultiplyProfit perk = Add<btnPerk_MultiplyProfit>("Perk_" + names[i], c);
			perk.Type = types[i];
			perk.txtMyTitle = Text("txtMyTitle", perk.transform);
			perk.txtMyDescription = Text("txtMyDescription", perk.transform);
			perk.ContainerButton = Obj("ContainerButton", perk.transform);
			perk.btn_Buy = GameButton("btn_BuyPerk_" + names[i], perk.ContainerButton.transform, perk, "OnClick");
			perk.txtMyCost = Text("txtMyCost", perk.btn_Buy.transform);
			perk.ContainerCooldown = Obj("ContainerCooldown", perk.transform, false);
			perk.txtMyCooldown = Text("txtMyCooldown", perk.ContainerCooldown.transform);
			perk.Confirm_Dialog = PerkConfirmDialog(names[i], perk);
		}

		string[] rains = { "Rain12", "Rain24" };
		EPerkType[] rainTypes = { EPerkType.MAKEITRAIN_12HS, EPerkType.MAKEITRAIN_24HS };
		string[] rainHours = { "12", "24" };
		for (int i = 0; i < 2; i++)
		{
			btnPerk_MakeItRain rain = Add<btnPerk_MakeItRain>("Perk_" + rains[i], c);
			rain.Type = rainTypes[i];
			rain.txtMyTitle = Text("txtMyTitle", rain.transform, "Make it Rain");
			rain.txtMyDescription = Text("txtMyDescription", rain.transform, "Get " + rainHours[i] + " hours of collects now");
			rain.txtMoneyToEarn = Text("txtMoneyToEarn", rain.transform);
			rain.ContainerBuy = Obj("ContainerBuy", rain.transform);
			rain.btn_Buy = GameButton("btn_BuyPerk_" + rains[i], rain.ContainerBuy.transform, rain, "OnClick");
			rain.txtMyCost = Text("txtMyCost", rain.btn_Buy.transform);
			rain.ContainerCooldown = Obj("ContainerCooldown", rain.transform, false);
			rain.txtMyCooldown = Text("txtMyCooldown", rain.ContainerCooldown.transform);
			rain.Confirm_Dialog = PerkConfirmDialog(rains[i], rain);
		}

		btn_Perk_HoldTapPower hold = Add<btn_Perk_HoldTapPower>("Perk_HoldTap", c);
		hold.txtMyTitle = Text("txtMyTitle", hold.transform, "Hold Tap Power");
		hold.txtMyDescription = Text("txtMyDescription", hold.transform, "Hold your tap for auto taps during 1 hour");
		hold.ContainerButton = Obj("ContainerButton", hold.transform);
		hold.btn_Buy = GameButton("btn_BuyPerk_HoldTap", hold.ContainerButton.transform, hold, "OnClick");
		hold.txtMyCost = Text("txtMyCost", hold.btn_Buy.transform);
		hold.ContainerCooldown = Obj("ContainerCooldown", hold.transform, false);
		hold.txtMyCooldown = Text("txtMyCooldown", hold.ContainerCooldown.transform);
		hold.Confirm_Dialog = PerkConfirmDialog("HoldTap", hold);
	}

	static GameObject PerkConfirmDialog(string name, Component perk)
	{
		GameObject dialog = Obj("Confirm_Dialog", perk.transform, false);
		Text("txtConfirm", dialog.transform, "Spend your diamonds on this perk?");
		Button("btn_ConfirmPerk_" + name, dialog.transform, perk, "On_Confirm");
		Button("btn_CancelPerk_" + name, dialog.transform, perk, "On_Cancel");
		return dialog;
	}

	// The power cards panel: the thumbs (copies of preCardThumb), the booster and the popup of one card.
	static void Cards()
	{
		UIPanel_Cards cards = ui.Panel_Cards;
		cards.Container = Obj("Container", cards.transform);
		Transform c = cards.Container.transform;
		cards.Container_Locked = Obj("Container_Locked", c);
		cards.txtLocked = Text("txtCardsLocked", cards.Container_Locked.transform);
		cards.Container_Cards = Obj("Container_Cards", c);
		cards.btn_Booster = Add<tk2dUIItem>("btn_CardsBooster", c);
		cards.txtBoosterCost = Text("txtBoosterCost", cards.btn_Booster.transform);

		// kept inactive: a thumb runs its Update only once it has a card
		OneCardThumb thumb = Add<OneCardThumb>("preCardThumb", cards.transform, false);
		thumb.gameObject.AddComponent<tk2dUIItem>();
		thumb.MySprite = thumb.gameObject.AddComponent<tk2dSprite>();
		thumb.txtQty = Text("txtQty", thumb.transform);
		cards.preCardThumb = thumb;

		GameObject popup = Obj("PopUp_OneCard", c, false);
		cards.PopUp_OneCard = popup;
		cards.spCard = Add<tk2dSprite>("spCard", popup.transform);
		cards.spCardRarityFrame = Add<tk2dSprite>("spCardRarityFrame", popup.transform);
		cards.txtCardName = Text("txtCardName", popup.transform);
		cards.txtCardQuote = Text("txtCardQuote", popup.transform);
		cards.txtCardDescription = Text("txtCardDescription", popup.transform);
		cards.txtCardQty = Text("txtCardQty", popup.transform);
		cards.btn_BuyCard = Add<tk2dUIItem>("btn_BuyCard", popup.transform);
		cards.txtCardCost = Text("txtCardCost", cards.btn_BuyCard.transform);
		cards.btn_ClosePopUp = Add<tk2dUIItem>("btn_CloseCardPopUp", popup.transform);
	}

	// The calendar of daily rewards, the button that opens it and the side icons (news, gifts, daily reward).
	static void DailyRewards()
	{
		UI_ModalDailyRewards daily = ui.ModalDailyRewards;
		Text("txtDailyTitle", daily.transform, "Daily Rewards");
		daily.txt_Days = new TMPro.TextMeshPro[10];
		for (int i = 0; i < 10; i++) daily.txt_Days[i] = Text("txt_Day" + (i + 1), daily.transform);
		daily.txtTimeToNext = Text("txtTimeToNext", daily.transform);
		daily.txtCollected = Text("txtCollected", daily.transform);
		daily.btn_Collect = Add<tk2dUIItem>("btn_CollectDailyReward", daily.transform);
		daily.btn_Close = Add<tk2dUIItem>("btn_CloseDailyRewards", daily.transform);
		OnClickButton<btnDailyRewardsPopUp>("btn_DailyRewards", null);

		UIPanel_LeftNotifs notifs = Add<UIPanel_LeftNotifs>("LeftNotifs");
		notifs.btn_NotifNews = Add<tk2dUIItem>("btn_NotifNews", notifs.transform);
		notifs.btn_NotifGifts = Add<tk2dUIItem>("btn_NotifGifts", notifs.transform);
		notifs.btn_NotifDailyRewards = Add<tk2dUIItem>("btn_NotifDailyRewards", notifs.transform);
	}

	// The gift box popup that opens the inventory's first consumable item.
	static void Gifts()
	{
		UI_Modal_Gifts modalGifts = Add<UI_Modal_Gifts>("Modal_Gifts");
		modalGifts.Container = Obj("Container", modalGifts.transform, false);

		UI_Inventory_Gifts gifts = Add<UI_Inventory_Gifts>("Inventory_Gifts");
		gifts.Container = Obj("Container", gifts.transform, false);
		Transform c = gifts.Container.transform;
		Text("txtGiftTitle", c, "A gift for you!");
		gifts.BoxPartTop = Obj("BoxPartTop", c);
		gifts.BoxPartBot = Obj("BoxPartBot", c);
		tk2dUIItem box = Button("btn_OpenGiftBox", c, gifts, "OnClick_OpenBox");
		gifts.CollBox = box.gameObject.AddComponent<BoxCollider>();
		gifts.cont_GiftAll = Obj("cont_GiftAll", c, false);
		gifts.spGiftIco_Object = Obj("spGiftIco", gifts.cont_GiftAll.transform);
		gifts.spGiftIco = Add<tk2dSprite>(gifts.spGiftIco_Object);
		gifts.txtGiftDescription = Text("txtGiftDescription", gifts.cont_GiftAll.transform);
		gifts.txtCustomMessage = Text("txtCustomMessage", gifts.cont_GiftAll.transform);
		gifts.cont_GiftAfterTween = Obj("cont_GiftAfterTween", gifts.cont_GiftAll.transform);
		Button("btn_TakeGift", gifts.cont_GiftAfterTween.transform, gifts, "OnClick_TaketIt");
	}
}
