// Part of player/Scenes.cs: boosts, ads, the seagull, perks, power cards, gifts and daily rewards.
using UnityEngine;

public static partial class Scenes
{
	static void Boosts()
	{
		Seagull();
		ui.Panel_Cards.preCardThumb = Add<OneCardThumb>("preCardThumb", null, false);
		ui.ModalDailyRewards.txt_Days = new TMPro.TextMeshPro[10];
		for (int i = 0; i < 10; i++) ui.ModalDailyRewards.txt_Days[i] = Text("txt_Day" + (i + 1), ui.ModalDailyRewards.transform);
		Add<UIPanel_LeftNotifs>("LeftNotifs");
		Add<UI_Modal_Gifts>("Modal_Gifts");
		Add<NatsIconController>("NatsIconController");
		Add<UI_Inventory_Gifts>("Inventory_Gifts");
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
		seagull.OfferPopup = Add<Seagull_OfferPopUp>("Seagull_OfferPopUp");
		seagull.OfferPopupCollect = Add<Seagull_OfferPopUpCollect>("Seagull_OfferPopUpCollect");
		seagull.prefabOnClickBounty = Add<TapEffect_DiamondsGot>("prefabOnClickBounty", null, false);
		SeagullBountyItem bountyItem = Add<SeagullBountyItem>("SeagullBountyItem");
		bountyItem.gameObject.AddComponent<Rigidbody>();
		bountyItem.gameObject.AddComponent<tk2dSprite>();
		tk2dUIItem bountyTap = bountyItem.gameObject.AddComponent<tk2dUIItem>();
		bountyTap.sendMessageTarget = bountyItem.gameObject;
		bountyTap.SendMessageOnClickMethodName = "OnClick";
	}
}
