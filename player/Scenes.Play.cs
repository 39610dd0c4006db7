// Part of player/Scenes.cs: the mini-games (their scenes too), clicker skills, skins and worlds.
using UnityEngine;

public static partial class Scenes
{
	static void Play()
	{
		Skins();
		Skills();
		WorldsManager worlds = Add<WorldsManager>("WorldsManager");
		worlds.AllWorlds = new OneWorldItem[0];
	}

	static void Skins()
	{
		SkinsManager skins = Add<SkinsManager>("SkinsManager");
		skins.t_Cont_Skins = Obj("Cont_Skins", skins.transform).transform;
		OneSkinSelectorContainer card = Add<OneSkinSelectorContainer>("prefabSkinSelector", skins.transform, false);
		card.btn_Buy = GameButton("btn_Buy", card.transform, card, "OnClick");
		card.btn_Select = GameButton("btn_Select", card.transform, card, "OnClick");
		card.btn_NoBtn_Selected = GameButton("btn_NoBtn_Selected", card.transform, card, "OnClick");
		skins.prefabSkinSelector = card;
		skins.PopUp_BuyOrNot = Obj("PopUp_BuyOrNot", skins.transform, false);
		skins.spPopUp_Avatar = Add<tk2dSprite>("spPopUp_Avatar", skins.PopUp_BuyOrNot.transform);
		skins.txtPopUp_SkinName = Text("txtPopUp_SkinName", skins.PopUp_BuyOrNot.transform);
		skins.txtPopUp_Ability = Text("txtPopUp_Ability", skins.PopUp_BuyOrNot.transform);
		skins.txtPopUp_Cost = Text("txtPopUp_Cost", skins.PopUp_BuyOrNot.transform);
		Button("btn_BuySkin", skins.PopUp_BuyOrNot.transform, skins, "OnClick_BuySkin");
		Button("btn_CancelBuySkin", skins.PopUp_BuyOrNot.transform, skins, "OnClick_CancelBuy");
	}

	static void Skills()
	{
		ClickerSkillsManager skills = Add<ClickerSkillsManager>("ClickerSkillsManager");
		skills.PopUp_SkillInfo = Obj("PopUp_SkillInfo", skills.transform, false);
		skills.spSkillIcon = Add<tk2dSprite>("spSkillIcon", skills.PopUp_SkillInfo.transform);
		skills.txtSkillTitle = Text("txtSkillTitle", skills.PopUp_SkillInfo.transform);
		skills.txtSkillName = Text("txtSkillName", skills.PopUp_SkillInfo.transform);
		skills.txtSkillDescription = Text("txtSkillDescription", skills.PopUp_SkillInfo.transform);
		Button("btn_CloseSkillInfo", skills.PopUp_SkillInfo.transform, skills, "OnClick_CloseSkillInfo");
		ClickerSkill_Caffeine caffeine = Add<ClickerSkill_Caffeine>("ClickerSkill_Caffeine");
		caffeine.CardsObjects = new GameObject[3];
		caffeine.CardsFrontSprites = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			caffeine.CardsObjects[i] = Obj("CoffeeCard" + i, caffeine.transform, false);
			caffeine.CardsFrontSprites[i] = Add<tk2dSprite>("CardFront", caffeine.CardsObjects[i].transform);
		}
		Add<ClickerSkill_Evolution>("ClickerSkill_Evolution");
		Add<ClickerSkill_Fantasy>("ClickerSkill_Fantasy");
		Add<ClickerSkill_Galaxy>("ClickerSkill_Galaxy");
		Add<ClickerSkill_GameDev>("ClickerSkill_GameDev");
		Add<ClickerSkill_Heroes>("ClickerSkill_Heroes");
		Add<ClickerSkill_IdleOfIdles>("ClickerSkill_IdleOfIdles");
		Add<ClickerSkill_Kitty>("ClickerSkill_Kitty");
		Add<ClickerSkill_Magnate>("ClickerSkill_Magnate");
		Add<ClickerSkill_Martial>("ClickerSkill_Martial");
		Add<ClickerSkill_Maths>("ClickerSkill_Maths");
		Add<ClickerSkill_Music>("ClickerSkill_Music");
		ClickerSkill_Pie pie = Add<ClickerSkill_Pie>("ClickerSkill_Pie");
		pie.goMovingPie = Add<MovingPie>("MovingPie", pie.transform);
		Add<ClickerSkill_Racing>("ClickerSkill_Racing");
		Add<ClickerSkill_Social>("ClickerSkill_Social");
		Add<ClickerSkill_Sports>("ClickerSkill_Sports");
		Add<ClickerSkill_Tubers>("ClickerSkill_Tubers");
		ClickerSkill_Zombie zombie = Add<ClickerSkill_Zombie>("ClickerSkill_Zombie");
		zombie.prefabWalkingZombie = Add<Zombie_WalkingZombie>("prefabWalkingZombie", zombie.transform, false);
		zombie.t_SpawnPoint = Obj("t_SpawnPoint", zombie.transform).transform;
		zombie.t_SpawnPoint.localPosition = new Vector3(-6, 0, 0);
	}
}
