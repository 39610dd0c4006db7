// Part of player/Scenes.cs: the mini-games (their scenes too), clicker skills, skins and worlds.
using UnityEngine;

public static partial class Scenes
{
	static void Play()
	{
		Skins();
		Skills();
		Worlds();
		MiniGamesPanel();
		CircusButton();
	}

	// The three mini-game scenes, loaded additively over GameMainScene.
	static void RegisterMiniGames()
	{
		Engine.RegisterScene("Circus_Scene", CircusScene);
		Engine.RegisterScene("Flappy_Scene", FlappyScene);
		Engine.RegisterScene("LoopyRoads_Scene", LoopyRoadsScene);
	}

	static void Skins()
	{
		SkinsManager skins = Add<SkinsManager>("SkinsManager");
		skins.t_Cont_Skins = Obj("Cont_Skins", skins.transform).transform;
		// one card per skin is cloned from this one and named "Skin_<ID>": tap e.g. Skin_Apprentice/btn_Buy
		OneSkinSelectorContainer card = Add<OneSkinSelectorContainer>("prefabSkinSelector", skins.transform, false);
		card.ContainerLocked = Obj("ContainerLocked", card.transform);
		card.txtUnlockAt = Text("txtUnlockAt", card.ContainerLocked.transform);
		card.ContainerUnlocked = Obj("ContainerUnlocked", card.transform);
		card.txtSkinName = Text("txtSkinName", card.transform);
		card.txtAbility = Text("txtAbility", card.transform);
		card.btn_Buy = GameButton("btn_Buy", card.ContainerUnlocked.transform, card, "OnClick");
		card.txtCost = Text("txtCost", card.btn_Buy.transform);
		card.btn_Select = GameButton("btn_Select", card.ContainerUnlocked.transform, card, "OnClick");
		card.btn_NoBtn_Selected = GameButton("btn_NoBtn_Selected", card.ContainerUnlocked.transform, card, "OnClick");
		Text("txtSelected", card.btn_NoBtn_Selected.transform, "Selected");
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
		caffeine.goNotifCard = Button("btn_CoffeeNotif", caffeine.transform, caffeine, "OnClick_CardNotif").gameObject;
		caffeine.goNotifCard.SetActive(false);
		caffeine.goPopupCards = Obj("PopupCoffeeCards", caffeine.transform, false);
		caffeine.txtChooseYourCoffeeFlavor = Text("txtChooseYourCoffeeFlavor", caffeine.goPopupCards.transform, "Choose your coffee flavor");
		caffeine.CardsObjects = new GameObject[3];
		caffeine.CardsFrontSprites = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			// the card's slot is read from its name after the '_'
			caffeine.CardsObjects[i] = Obj("CoffeeCard_" + i, caffeine.goPopupCards.transform);
			caffeine.CardsObjects[i].transform.localPosition = new Vector3(i - 1, 0, 0);
			caffeine.CardsFrontSprites[i] = Add<tk2dSprite>("CardFront", caffeine.CardsObjects[i].transform);
			Button("btn_CoffeeCard" + i, caffeine.CardsObjects[i].transform, caffeine, "OnCard_Selected");
		}
		caffeine.goContainerDataAfterFlip = Obj("ContainerDataAfterFlip", caffeine.goPopupCards.transform, false);
		caffeine.txtCardTitle = Text("txtCardTitle", caffeine.goContainerDataAfterFlip.transform);
		caffeine.txtCardEffect = Text("txtCardEffect", caffeine.goContainerDataAfterFlip.transform);
		Button("btn_CoffeeThanks", caffeine.goContainerDataAfterFlip.transform, caffeine, "OnClick_Thanks");
		caffeine.ContainerInfoEffect = Obj("ContainerInfoEffect", caffeine.transform);
		caffeine.txtEffectValue = Text("txtEffectValue", caffeine.ContainerInfoEffect.transform);

		Add<ClickerSkill_Evolution>("ClickerSkill_Evolution");
		Add<ClickerSkill_Fantasy>("ClickerSkill_Fantasy");
		Add<ClickerSkill_Galaxy>("ClickerSkill_Galaxy");
		Add<ClickerSkill_GameDev>("ClickerSkill_GameDev");
		Add<ClickerSkill_Heroes>("ClickerSkill_Heroes");
		Add<ClickerSkill_IdleOfIdles>("ClickerSkill_IdleOfIdles");

		ClickerSkill_Kitty kitty = Add<ClickerSkill_Kitty>("ClickerSkill_Kitty");
		kitty.goKittyNotificationIcon = Button("btn_FortuneCat", kitty.transform, kitty, "OnClick_NotifCat").gameObject;
		kitty.goKitt = Obj("FortuneCat", kitty.transform);
		kitty.goKitt_Fantasy = Obj("FantasyCat", kitty.transform);

		ClickerSkill_Magnate magnate = Add<ClickerSkill_Magnate>("ClickerSkill_Magnate");
		magnate.goSignalContainer = Obj("FlashSaleSignal", magnate.transform);
		magnate.txtSaleLabel = Add<tk2dTextMesh>("txtSaleLabel", magnate.goSignalContainer.transform);

		Add<ClickerSkill_Martial>("ClickerSkill_Martial");
		Add<ClickerSkill_Maths>("ClickerSkill_Maths");
		Add<ClickerSkill_Music>("ClickerSkill_Music");

		ClickerSkill_Pie pie = Add<ClickerSkill_Pie>("ClickerSkill_Pie");
		pie.goMovingPie = Add<MovingPie>("PowerCupCake", pie.transform, false);
		tk2dUIItem pieTap = pie.goMovingPie.gameObject.AddComponent<tk2dUIItem>();
		pieTap.sendMessageTarget = pie.gameObject;
		pieTap.SendMessageOnClickMethodName = "OnClickMovingPie";
		pie.goMovingPie.transform.localPosition = new Vector3(-20, 0, 0);
		pie.MovingSpeed = 0.1f;
		pie.goSignalMultiplier = Obj("CupCakeSignal", pie.transform);
		pie.txtIcoEffectBuffPower = Text("txtIcoEffectBuffPower", pie.goSignalMultiplier.transform);

		Add<ClickerSkill_Racing>("ClickerSkill_Racing");
		Add<ClickerSkill_Social>("ClickerSkill_Social");
		Add<ClickerSkill_Sports>("ClickerSkill_Sports");

		ClickerSkill_Tubers tubers = Add<ClickerSkill_Tubers>("ClickerSkill_Tubers");
		tubers.ContainerTuber = Obj("ContainerTuber", tubers.transform);
		Button("btn_Tuber", tubers.ContainerTuber.transform, tubers, "OnClick");
		tubers.containerCollect = Obj("containerCollect", tubers.ContainerTuber.transform);
		tubers.txtQtyCollect = Text("txtQtyCollect", tubers.containerCollect.transform);

		ClickerSkill_Zombie zombie = Add<ClickerSkill_Zombie>("ClickerSkill_Zombie");
		// each zombie is a clone: tap it by its clone's name, WalkingZombie(Clone)
		zombie.prefabWalkingZombie = Add<Zombie_WalkingZombie>("WalkingZombie", zombie.transform, false);
		zombie.prefabWalkingZombie.collider = zombie.prefabWalkingZombie.gameObject.AddComponent<BoxCollider>();
		zombie.prefabWalkingZombie.txtMoneyEarned = Text("txtMoneyEarned", zombie.prefabWalkingZombie.transform);
		zombie.t_SpawnPoint = Obj("t_SpawnPoint", zombie.transform).transform;
		zombie.t_SpawnPoint.localPosition = new Vector3(-6, 0, 0);
	}

	static void Worlds()
	{
		WorldsManager worlds = Add<WorldsManager>("WorldsManager");
		Transform list = Obj("Cont_Worlds", worlds.transform).transform;
		string[] names = { "Clicker Town", "Idle Island", "Tap Mountain" };
		int[] levels = { 1, 10, 25 };
		worlds.AllWorlds = new OneWorldItem[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			OneWorldItem world = OnClickButton<OneWorldItem>("World_" + (i + 1), list);
			world.transform.localPosition = new Vector3(0, -i * 2, 0);
			world.MyID = (i + 1).ToString();
			world.MyWorldName = names[i];
			world.Unlock_Level = levels[i];
			world.txtName = Text("txtName", world.transform);
			world.icoSelected = Obj("icoSelected", world.transform);
			worlds.AllWorlds[i] = world;
		}
	}

	static void MiniGamesPanel()
	{
		UIPanel_MiniGames panel = ui.Panel_MiniGames;
		panel.Container = Obj("Container", panel.transform);
		panel.btn_Flappy = Add<tk2dUIItem>("btn_Flappy", panel.Container.transform);
		panel.txt_Flappy = Text("txt_Flappy", panel.btn_Flappy.transform);
		panel.btn_LoopyRoads = Add<tk2dUIItem>("btn_LoopyRoads", panel.Container.transform);
		panel.btn_LoopyRoads.transform.localPosition = new Vector3(0, -2, 0);
		panel.txt_LoopyRoads = Text("txt_LoopyRoads", panel.btn_LoopyRoads.transform);
	}

	// The circus icon shows while the circus is ready (max level 5); its popup asks before opening it.
	static void CircusButton()
	{
		btn_OpenCircus circus = Add<btn_OpenCircus>("CircusIcon");
		circus.container = Obj("Container_OpenCircus", circus.transform, false);
		Button("btn_OpenCircus", circus.container.transform, circus, "OnClick");
		UI_Modal_OpenCircus modal = Add<UI_Modal_OpenCircus>("ModalOpenCircus");
		modal.Container = Obj("Container", modal.transform, false);
		Text("txtCircusInvite", modal.Container.transform, "The circus is in town! Feed the clown for 30 seconds to earn a profit multiplier.");
		Button("btn_CircusConfirm", modal.Container.transform, modal, "OnClick_Confirm");
		Button("btn_CircusLater", modal.Container.transform, modal, "Hide");
		Button("btn_CircusInfo", circus.container.transform, modal, "ShowTween");
	}

	// ---------------------------------------------------------------- Circus_Scene
	// The host throws food from the left; everything thrown falls on the fat clown's belly, which spans the floor.
	static void CircusScene()
	{
		Transform root = Obj("Circus", null).transform;
		root.position = new Vector3(0, 100, 0);

		Circus_UI cui = Add<Circus_UI>("Circus_UI", root);
		cui.Container_Before = Obj("Container_Before", cui.transform);
		Text("txtCircusWelcome", cui.Container_Before.transform, "Tap to throw food to the clown!");
		Button("btn_CircusStart", cui.Container_Before.transform, cui, "OnClick_Start");
		cui.Container_OnTapping = Obj("Container_OnTapping", cui.transform);
		cui.txt_TimeToFinish = Text("txt_TimeToFinish", cui.Container_OnTapping.transform);
		cui.txt_3_2_1_Go = Text("txt_3_2_1_Go", cui.Container_OnTapping.transform);
		GameObject sensor = Obj("CircusTapSensor", root);
		sensor.AddComponent<OnCircus_TapSensor>();
		sensor.AddComponent<BoxCollider>().size = new Vector3(20, 12, 1);
		sensor.transform.localPosition = new Vector3(0, 0, 5);
		cui.Container_OnFinished = Obj("Container_OnFinished", cui.transform, false);
		Text("txtFoodDone", cui.Container_OnFinished.transform, "Food eaten:");
		cui.txt_TapsDone = Text("txt_TapsDone", cui.Container_OnFinished.transform);
		Text("txtMultiplier", cui.Container_OnFinished.transform, "Your multiplier:");
		cui.txt_YourMultiplier = Text("txt_YourMultiplier", cui.Container_OnFinished.transform);
		Button("btn_CircusFinish", cui.Container_OnFinished.transform, cui, "OnClick_Finish");
		cui.Circus_Music = new AudioClip { name = "Circus_Music" };
		cui.Circus_Ovation = new AudioClip { name = "Circus_Ovation" };

		CircusManager circus = Add<CircusManager>("CircusManager", root);
		circus.sfx_clown_laughts = new[] { new AudioClip { name = "ClownLaugh1" }, new AudioClip { name = "ClownLaugh2" } };
		circus.animPresentador = Add<tk2dSpriteAnimator>("Presentador", root);
		circus.animPresentador.transform.localPosition = new Vector3(-4, 0, 0);
		circus.t_Host_foodLaunch_point = Obj("FoodLaunchPoint", circus.animPresentador.transform).transform;
		circus.t_Host_foodLaunch_point.localPosition = new Vector3(0.5f, 0.5f, 0);
		circus.animFatClown = Add<tk2dSpriteAnimator>("FatClown", root);
		circus.animFatClown.gameObject.tag = "CircusFatClown";
		circus.animFatClown.transform.localPosition = new Vector3(0, -4, 0);
		circus.animFatClown.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 1, 1);

		OneCircusFood food = Add<OneCircusFood>("CircusFood", root, false);
		food.MySprite = Add<tk2dSprite>(food.gameObject);
		food.gameObject.AddComponent<Rigidbody>().mass = 0.5f;
		food.gameObject.AddComponent<SphereCollider>().radius = 0.2f;
		circus.prefab_OneFood = food.MySprite;

		// the helpers (Timmies) join after 2, 5, 10, 25 and 50 plays, throwing from both sides
		int timmies = 5;
		circus.All_TimmyArtists = new OneCircus_Timmy[timmies];
		cui.Times_To_Unlock_Textes = new TMPro.TextMeshPro[timmies];
		cui.Unlocked_Textes = new GameObject[timmies];
		for (int i = 0; i < timmies; i++)
		{
			OneCircus_Timmy timmy = Add<OneCircus_Timmy>("Timmy" + (i + 1), root);
			timmy.IsOnLeft = i % 2 == 0;
			timmy.transform.localPosition = new Vector3(timmy.IsOnLeft ? -5 : 5, i * 0.3f, 0);
			timmy.LaunchPoint = timmy.transform;
			timmy.Animation_Name = "Timmy" + (i + 1);
			timmy.animTimmy = Add<tk2dSpriteAnimator>("animTimmy", timmy.transform);
			circus.All_TimmyArtists[i] = timmy;
			cui.Times_To_Unlock_Textes[i] = Text("txt_TimmyToUnlock" + (i + 1), cui.Container_Before.transform);
			cui.Unlocked_Textes[i] = Obj("TimmyUnlocked" + (i + 1), cui.Container_Before.transform);
			Text("txt", cui.Unlocked_Textes[i].transform, "Helper " + (i + 1) + " unlocked!");
		}
	}

	// ---------------------------------------------------------------- Flappy_Scene
	// The seagull flies between two walls; the walls sit 2.5 to each side of their own position (which the game
	// shifts by half a unit), each with ten spikes that the game switches on, and spikes line the floor and ceiling.
	static void FlappyScene()
	{
		Transform root = Obj("Flappy", null).transform;
		root.position = new Vector3(0, 200, 0);

		Flappy_Manager flappy = Add<Flappy_Manager>("Flappy_Manager", root);
		flappy.All_Container = Obj("All_Container", flappy.transform);
		Transform all = flappy.All_Container.transform;
		Button("btn_FlappyTap", all, flappy, "OnTap");
		Button("btn_FlappyClose", all, flappy, "OnClick_CloseMinigame");
		flappy.txt_CurrentScore = Text("txt_CurrentScore", all);
		flappy.Container_UI_GameOver = Obj("Container_UI_GameOver", all);
		Transform over = flappy.Container_UI_GameOver.transform;
		Text("txtGameOver", over, "Game Over - tap to play again");
		flappy.txt_FinalScore = Text("txt_FinalScore", over);
		flappy.txt_HighScore = Text("txt_HighScore", over);
		flappy.txt_CurrentMultiplier = Text("txt_CurrentMultiplier", over);
		flappy.txt_ExpiresIn = Text("txt_ExpiresIn", over);
		flappy.sfx_ScorePoint = new AudioClip { name = "sfx_ScorePoint" };
		flappy.sfx_SeagullDead = new AudioClip { name = "sfx_SeagullDead" };

		Flappy_Avatar avatar = Add<Flappy_Avatar>("FlappySeagull", all);
		avatar.Speed_X = 3f;
		avatar.anim_Flappy = Add<tk2dSpriteAnimator>("anim_Flappy", avatar.transform);
		avatar.gameObject.AddComponent<Rigidbody>().useGravity = false;
		avatar.coll = avatar.gameObject.AddComponent<SphereCollider>();
		avatar.coll.radius = 0.3f;
		avatar.coll.isTrigger = true;
		avatar.gameObject.AddComponent<Flappy_Sensor>().MyFlappy = avatar;
		flappy.MyFlappyAvatar = avatar;

		Transform walls = Obj("Walls", all).transform;
		flappy.Wall_Left = FlappyWall("Wall_Left", walls, -1);
		flappy.Wall_Right = FlappyWall("Wall_Right", walls, 1);
		FlappySpikes("Floor", walls, -5.5f);
		FlappySpikes("Ceiling", walls, 5.5f);
	}

	static Transform FlappyWall(string name, Transform parent, int side)
	{
		Transform wall = Obj(name, parent).transform;
		wall.localPosition = new Vector3(0.5f * side, 0, 0);
		wall.gameObject.tag = "FlappyWall";
		BoxCollider box = wall.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(2.5f * side, 0, 0);
		box.size = new Vector3(0.2f, 12, 1);
		for (int i = 0; i < 10; i++)
		{
			GameObject spike = Obj("Spike" + (i + 1), wall);
			spike.tag = "FlappySpike";
			spike.transform.localPosition = new Vector3(2.2f * side, -4.5f + i, 0);
			spike.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.5f, 1);
		}
		return wall;
	}

	static void FlappySpikes(string name, Transform parent, float y)
	{
		GameObject spikes = Obj(name, parent);
		spikes.tag = "FlappySpike";
		spikes.transform.localPosition = new Vector3(0, y, 0);
		spikes.AddComponent<BoxCollider>().size = new Vector3(12, 1, 1);
	}

	// ---------------------------------------------------------------- LoopyRoads_Scene
	// Two round roads of radius 2 cross at two points: the player's loop (centre x -1) and the AI cars' loop (centre
	// x +1). A car sits 2 above its container, which turns; the lap line is just behind the player's start.
	static void LoopyRoadsScene()
	{
		Transform root = Obj("LoopyRoads", null).transform;
		root.position = new Vector3(0, 300, 0);

		// the cars must be in place before the game's Awake reads the player's start
		Transform playerLoop = Obj("PlayerLoop", root).transform;
		playerLoop.localPosition = new Vector3(-1, 0, 0);
		LoopyOne_CarContainer player = Add<LoopyOne_CarContainer>("PlayerCarContainer", playerLoop);
		player.IsPlayer = true;
		GameObject playerCar = Obj("PlayerCar", player.transform);
		playerCar.transform.localPosition = new Vector3(0, 2, 0);
		playerCar.AddComponent<SphereCollider>().radius = 0.3f;
		playerCar.AddComponent<Rigidbody>().isKinematic = true;
		playerCar.AddComponent<Loopy_PlayerCar_Sensor>();
		GameObject lap = Obj("LoopyLapScoreCollider", playerLoop);
		lap.transform.localPosition = Quaternion.Euler(0, 0, 20) * new Vector3(0, 2, 0);
		lap.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);

		Transform aiLoop = Obj("AILoop", root).transform;
		aiLoop.localPosition = new Vector3(1, 0, 0);
		Transform reference = Obj("AICarReference", aiLoop).transform;
		reference.localRotation = Quaternion.Euler(0, 0, 180);
		LoopyOne_CarContainer ai = Add<LoopyOne_CarContainer>("AICarContainer", root, false);
		GameObject aiCar = Obj("AICar", ai.transform);
		aiCar.transform.localPosition = new Vector3(0, 2, 0);
		aiCar.layer = 11;
		aiCar.AddComponent<SphereCollider>().radius = 0.3f;
		ai.PossibleCars = new[] { Obj("Car_Red", aiCar.transform), Obj("Car_Blue", aiCar.transform), Obj("Car_Truck", aiCar.transform) };

		Loopy_GameLogic loopy = Add<Loopy_GameLogic>("Loopy_GameLogic", root);
		loopy.Car_Player = player;
		loopy.prefab_AI_Car = ai;
		loopy.t_AI_CarReference = reference;
		loopy.All_Container = Obj("All_Container", loopy.transform);
		Transform all = loopy.All_Container.transform;
		loopy.txt_CurrentScore_Counter = Text("txt_CurrentScore_Counter", all);
		loopy.txt_YourBestScore = Text("txt_YourBestScore", all);
		loopy.txt_CurrentMultiplier = Text("txt_CurrentMultiplier", all);
		loopy.txt_YourBestExpiresIn = Text("txt_YourBestExpiresIn", all);
		loopy.txt_DiamondsThisRun = Text("txt_DiamondsThisRun", all);
		loopy.container_TapToStart = Obj("container_TapToStart", all);
		Text("txtTapToStart", loopy.container_TapToStart.transform, "Tap to start");
		Button("btn_LoopyStart", loopy.container_TapToStart.transform, loopy, "OnTap_Start");
		loopy.container_NewHighScore = Obj("container_NewHighScore", all);
		Text("txtNewHighScore", loopy.container_NewHighScore.transform, "New High Score!");
		tk2dUIItem accel = Button("btn_LoopyAccel", all, loopy, "");
		accel.SendMessageOnDownMethodName = "OnTap_Accel";
		accel.SendMessageOnReleaseMethodName = "OnRelease_Accel";
		tk2dUIItem brake = Button("btn_LoopyBrake", all, loopy, "");
		brake.SendMessageOnDownMethodName = "OnTap_DeAccel";
		brake.SendMessageOnReleaseMethodName = "OnRelease_DeAccel";
		Button("btn_LoopyClose", all, loopy, "OnClose_LoopyRoads");
		loopy.sfx_ScorePoints = new AudioClip { name = "sfx_ScorePoints" };
		loopy.sfx_Accel = new AudioClip { name = "sfx_Accel" };
		loopy.sfx_Brake = new AudioClip { name = "sfx_Brake" };
		loopy.sfx_CarCrash = new AudioClip { name = "sfx_CarCrash" };
	}
}
