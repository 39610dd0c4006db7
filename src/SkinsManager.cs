using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins the player can wear. Builds the skin list and one selector card per skin, keeps the
/// selected skin (saved) and runs the buy-or-not popup. Listed skins unlock by level or prestiges
/// in their card, secret ones only through UnlockSecretSkin; every skin but the first costs
/// diamonds.
/// </summary>
public class SkinsManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static SkinsManager Instance;
	void Awake()
	{
		Instance = this;
		INITED = false;
	}
	#endregion

	/// <summary>
	/// Each value is the ImageName (and ID) of one secret skin in the list.
	/// </summary>
	public enum ESecretSkinName
	{
		Ameli,
		Corgi,
		Eduardo,
		Hongo,
		Mommy,
		Panda,
		Patrick,
		Pistolero
	};

	public bool INITED;

	[Header("Selector Cards")]
	public OneSkinSelectorContainer prefabSkinSelector;
	public Transform t_Cont_Skins;
	public float CardsSeparation = 3.5f;

	[Header("PopUp Buy Or Not")]
	public GameObject PopUp_BuyOrNot;
	public tk2dSprite spPopUp_Avatar;
	public TMPro.TextMeshPro txtPopUp_SkinName;
	public TMPro.TextMeshPro txtPopUp_Ability;
	public TMPro.TextMeshPro txtPopUp_Cost;

	public List<OneSkin> AllSkins;
	/// <summary>
	/// Keyed by skin ID, which is also its ImageName: the server keeps the ImageName a player
	/// wears, and the leaderboards look other players' skins up by that value.
	/// </summary>
	public Dictionary<string, OneSkinSelectorContainer> SkinsSelectorBySkinID;
	public OneSkinSelectorContainer SelectedSkinContainer;

	/// <summary>
	/// Raised when a secret skin unlocks, cleared when a skin is selected; the player panel shows
	/// its signal while it is set.
	/// </summary>
	public bool FlagNewUnlockedSkin;

	OneSkin SkinToBuy;

	//*****************************************************************
	public void Initialize()
	{
		INITED = false;
		FlagNewUnlockedSkin = false;

		PopUp_BuyOrNot.SetActive(false);

		CreateSkins();

		SkinsSelectorBySkinID = new Dictionary<string, OneSkinSelectorContainer>();
		SelectedSkinContainer = null;

		// One card per skin, cloned from the prefab into the container and laid out in a column.
		for (int i = 0; i < AllSkins.Count; i++)
		{
			OneSkin Skin = AllSkins[i];
			Skin.Initialize();

			OneSkinSelectorContainer Card = (OneSkinSelectorContainer)GameObject.Instantiate(prefabSkinSelector);
			Card.name = "Skin_" + Skin.ID;
			Card.transform.parent = t_Cont_Skins;
			Card.transform.localPosition = new Vector3(0, -i * CardsSeparation, 0);
			Card.transform.localScale = Vector3.one;
			Card.gameObject.SetActive(true);
			Card.MySkin = Skin;
			Card.Initialize();

			SkinsSelectorBySkinID.Add(Skin.ID, Card);
		}

		// A new player wears the first skin, which is owned from the start.
		string SelectedID = TotSaver.LoadString("SelectedSkin", true, AllSkins[0].ID);
		SkinsSelectorBySkinID[SelectedID].Select();

		INITED = true;
	}

	//*****************************************************************
	/// <summary>
	/// Called by the card once the selection changes; saves it and tells the character views.
	/// </summary>
	public void SelectSkin(OneSkin Skin)
	{
		FlagNewUnlockedSkin = false;

		TotSaver.SaveString("SelectedSkin", Skin.ID);

		CanvasManager.Instance.UpdateSkin();

		GlobalEventsDispatcher.Instance.Dispatch_SkinSelected(Skin.ImageName);
	}

	//*****************************************************************
	/// <summary>
	/// Unlocks a secret skin once; later calls for the same skin do nothing, so callers may call
	/// it every frame. The skin still has to be bought.
	/// </summary>
	public void UnlockSecretSkin(ESecretSkinName SkinName)
	{
		OneSkinSelectorContainer Card = SkinsSelectorBySkinID[SkinName.ToString()];
		if (Card.MySkin.Unlocked)
		{
			return;
		}

		Card.MySkin.Unlocked = true;
		Card.MySkin.SaveData();
		Card.UpdateContainer();

		FlagNewUnlockedSkin = true;
	}

	//*****************************************************************
	public void ShowPopUpBuyOrNot_Container(OneSkin Skin)
	{
		SkinToBuy = Skin;

		spPopUp_Avatar.SetSprite("Char_" + Skin.ImageName + "_Thumb");
		txtPopUp_SkinName.text = Skin.Name;
		txtPopUp_Ability.text = Skin.AbilityText;
		txtPopUp_Cost.text = Skin.CostDiamond.ToString();

		PopUp_BuyOrNot.SetActive(true);
		ToolBox.TweenLocalScale_XY_PopUps(PopUp_BuyOrNot, .5f);
	}

	/// <summary>
	/// Buy button of the popup: takes the diamonds, acquires the skin and wears it. Nothing happens
	/// while the diamonds are not enough.
	/// </summary>
	public void OnClick_BuySkin()
	{
		if (null == SkinToBuy || !SkinToBuy.CanBeBough())
		{
			return;
		}

		GameLogic.Instance.AddDiamonds(-SkinToBuy.CostDiamond, false);

		SkinToBuy.Adquired = true;
		SkinToBuy.SaveData();

		PopUp_BuyOrNot.SetActive(false);

		SkinsSelectorBySkinID[SkinToBuy.ID].Select();
		SkinToBuy = null;

		GameLogic.Instance.QuickSaveGame(false);
	}

	public void OnClick_CancelBuy()
	{
		SkinToBuy = null;
		PopUp_BuyOrNot.SetActive(false);
	}

	//*****************************************************************
	/// <summary>
	/// Removes every skin's saved state and the saved selection (game reset).
	/// </summary>
	public void DeleteData()
	{
		for (int i = 0; i < AllSkins.Count; i++)
		{
			AllSkins[i].DeleteData();
		}
		TotSaver.DeleteKey("SelectedSkin");
	}

	//*****************************************************************
	/// <summary>
	/// The skin list. The first skin has no level and no prestige threshold, so OneSkin.Initialize
	/// makes it owned from the start. Secret skins keep a level threshold above zero only so they
	/// are not owned from the start; their card ignores it.
	/// </summary>
	void CreateSkins()
	{
		AllSkins = new List<OneSkin>();

		//     ID / ImageName    Name              Diamonds  Level  Prestiges  Unlock                           Ability
		AddSkin("Master",       "Master",          0,        0,     0,         OneSkin.UNBLOCK_TYPE.LISTED,     OneSkin.ABILITY_TYPE.TAP_POWER,             1,    "No Special Ability");
		AddSkin("Apprentice",   "Apprentice",      100,      10,    0,         OneSkin.UNBLOCK_TYPE.LISTED,     OneSkin.ABILITY_TYPE.TAP_POWER,             1.5,  "Tap Power x1.5");
		AddSkin("Tycoon",       "Tycoon",          250,      25,    0,         OneSkin.UNBLOCK_TYPE.LISTED,     OneSkin.ABILITY_TYPE.COLLECTS_MULTIPLIER,   1.5,  "Collects Profits x1.5");
		AddSkin("Sensei",       "Sensei",          500,      0,     3,         OneSkin.UNBLOCK_TYPE.LISTED,     OneSkin.ABILITY_TYPE.SPEED_MULTIPLIER,      0.8,  "All Clickers Speed +25%");
		AddSkin("Legend",       "Legend",          1000,     0,     10,        OneSkin.UNBLOCK_TYPE.LISTED,     OneSkin.ABILITY_TYPE.COLLECTS_MULTIPLIER,   3,    "Collects Profits x3");

		AddSkin("Ameli",        "Ameli",           150,      1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.COLLECTS_MULTIPLIER,   2,    "Collects Profits x2");
		AddSkin("Corgi",        "Corgi",           50,       1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.TAP_POWER,             2,    "Tap Power x2");
		AddSkin("Eduardo",      "Eduardo",         300,      1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.COLLECTS_MULTIPLIER,   2.5,  "Collects Profits x2.5");
		AddSkin("Hongo",        "Hongo",           150,      1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.SPEED_MULTIPLIER,      0.9,  "All Clickers Speed +11%");
		AddSkin("Mommy",        "Mommy",           300,      1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.COLLECTS_MULTIPLIER,   2,    "Collects Profits x2");
		AddSkin("Panda",        "Panda",           200,      1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.SPEED_MULTIPLIER,      0.85, "All Clickers Speed +17%");
		AddSkin("Patrick",      "Patrick",         50,       1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.COLLECTS_MULTIPLIER,   1.5,  "Collects Profits x1.5");
		AddSkin("Pistolero",    "Pistolero",       200,      1,     0,         OneSkin.UNBLOCK_TYPE.SECRET,     OneSkin.ABILITY_TYPE.TAP_POWER,             3,    "Tap Power x3");
	}

	void AddSkin(string ID, string Name, double CostDiamond, double UnlockAtLevel, double UnlockAtPrestiges, OneSkin.UNBLOCK_TYPE UnlockType, OneSkin.ABILITY_TYPE AbilityType, double AbilityValue, string AbilityText)
	{
		OneSkin Skin = new OneSkin();
		Skin.ID = ID;
		Skin.ImageName = ID;
		Skin.Name = Name;
		Skin.CostDiamond = CostDiamond;
		Skin.CostFragments = 0;
		Skin.UnlockAtLevel = UnlockAtLevel;
		Skin.UnlockAtPrestiges = UnlockAtPrestiges;
		Skin.UnlockType = UnlockType;
		Skin.AbilityType = AbilityType;
		Skin.AbilityValue = AbilityValue;
		Skin.AbilityText = AbilityText;
		AllSkins.Add(Skin);
	}
}
