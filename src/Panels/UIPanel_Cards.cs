using System.Collections.Generic;
using UnityEngine;

using TMPro;


/// <summary>
/// PowerCards panel: one OneCardThumb per card, the pop-up of one card with its buy, and the
/// booster that draws a random card for diamonds. Everything stays locked below
/// ConfigFile.PowerCards_LevelToUnlock.
/// </summary>
public class UIPanel_Cards : UIPanel {

	public static UIPanel_Cards Instance;

	[Header("Cards")]
	// Kept inactive: a thumb runs its Update only once it has a card.
	public OneCardThumb preCardThumb;
	public GameObject Container_Cards;
	public GameObject Container_Locked;
	public TextMeshPro txtLocked;

	[Header("Booster")]
	public tk2dUIItem btn_Booster;
	public TextMeshPro txtBoosterCost;

	[Header("PopUp One Card")]
	public GameObject PopUp_OneCard;
	public tk2dSprite spCard;
	public tk2dSprite spCardRarityFrame;
	public TextMeshPro txtCardName;
	public TextMeshPro txtCardQuote;
	public TextMeshPro txtCardDescription;
	public TextMeshPro txtCardQty;
	public TextMeshPro txtCardCost;
	public tk2dUIItem btn_BuyCard;
	public tk2dUIItem btn_ClosePopUp;

	List<OneCardThumb> AllThumbs;
	OnePowerCard CardInPopUp;

	void Awake(){
		Instance = this;

		btn_Booster.sendMessageTarget = gameObject;
		btn_Booster.SendMessageOnClickMethodName = "OnClick_BuyBooster";
		btn_BuyCard.sendMessageTarget = gameObject;
		btn_BuyCard.SendMessageOnClickMethodName = "OnClick_BuyCard";
		btn_ClosePopUp.sendMessageTarget = gameObject;
		btn_ClosePopUp.SendMessageOnClickMethodName = "OnClick_ClosePopUp";
	}

	public override void Show(bool WithTween = true){
		base.Show(true);

		PopUp_OneCard.SetActive(false);

		bool Unlocked = IsUnlocked();
		Container_Locked.SetActive(!Unlocked);
		Container_Cards.SetActive(Unlocked);
		btn_Booster.gameObject.SetActive(Unlocked);

		if (!Unlocked) {
			txtLocked.text = "Reach Level " + ConfigFile.PowerCards_LevelToUnlock + " to unlock PowerCards";
			return;
		}

		txtBoosterCost.text = "Booster " + ConfigFile.PowerCards_BoosterDiamondCost;

		UpdateThumbs();

		// The tutorial saves this key as false when it is finished.
		if (TotSaver.LoadBoolean("FirstTime_PanelCards", true, true)) {
			TutorialManager.Instance.ShowTutorial_PowerCards();
		}
	}

	bool IsUnlocked(){
		return GameLogic.Instance.Player_MaxLevelReached >= ConfigFile.PowerCards_LevelToUnlock;
	}

	/// <summary>
	/// The thumbs are created on the first show, one per card in file order, and refreshed on
	/// every later one.
	/// </summary>
	void UpdateThumbs(){

		if (AllThumbs == null) {
			AllThumbs = new List<OneCardThumb>();

			for (int i = 0; i < PowerCardsManager.Instance.AllPowerCards.Count; i++) {
				OnePowerCard Card = PowerCardsManager.Instance.AllPowerCards[i];

				OneCardThumb Thumb = Instantiate(preCardThumb) as OneCardThumb;
				Thumb.gameObject.name = "CardThumb_" + Card.ID;
				Thumb.transform.SetParent(Container_Cards.transform);
				// Four thumbs per row.
				Thumb.transform.localPosition = new Vector3((i % 4) * 1.2f, -(i / 4) * 1.6f, 0);
				Thumb.MyPowerCard = Card;

				tk2dUIItem ThumbItem = Thumb.GetComponent<tk2dUIItem>();
				ThumbItem.sendMessageTarget = Thumb.gameObject;
				ThumbItem.SendMessageOnClickMethodName = "OnClick";

				Thumb.gameObject.SetActive(true);
				AllThumbs.Add(Thumb);
			}
		}

		foreach (OneCardThumb Thumb in AllThumbs) {
			Thumb.Initialize();
		}
	}

	public void OpenPopUpOneCard(OnePowerCard Card){
		CardInPopUp = Card;
		PopUp_OneCard.SetActive(true);
		UpdatePopUpOneCard();
	}

	void UpdatePopUpOneCard(){
		spCard.SetSprite("PowerCards" + CardInPopUp.ImageName);
		spCardRarityFrame.SetSprite(CardInPopUp.Rarity == EPowerCardRarity.RARE ? "Frame_Gold" : "Frame_Comun");

		txtCardName.text = CardInPopUp.Name;
		txtCardQuote.text = CardInPopUp.Quote;

		// The text tells what the next copy gives: level 1 before the first copy.
		if (CardInPopUp.QtyAdquired == 0) {
			txtCardDescription.text = CardInPopUp.Description_Level_1;
		} else {
			txtCardDescription.text = CardInPopUp.Description_Level_2_to_10;
		}

		txtCardQty.text = CardInPopUp.QtyAdquired + "/10";

		if (CardInPopUp.IsMaxed()) {
			txtCardCost.text = "MAX";
		} else {
			txtCardCost.text = CardInPopUp.DiamondCost.ToString();
		}
	}

	/// <summary>
	/// Only a discovered card opens this pop-up. CanBuy checks the diamonds and the 10 copies.
	/// </summary>
	public void OnClick_BuyCard(){
		if (!CardInPopUp.CanBuy()) {
			return;
		}

		CardInPopUp.Buy(false);

		UpdatePopUpOneCard();
		UpdateThumbs();
	}

	public void OnClick_ClosePopUp(){
		PopUp_OneCard.SetActive(false);
	}

	/// <summary>
	/// Pays ConfigFile.PowerCards_BoosterDiamondCost for one common card, drawn by
	/// PowerCardsManager, and shows it in the pop-up.
	/// </summary>
	public void OnClick_BuyBooster(){
		if (!IsUnlocked()) {
			return;
		}

		if (GameLogic.Instance.QtyDiamonds < ConfigFile.PowerCards_BoosterDiamondCost) {
			return;
		}

		// GetNewRandomCard draws until it finds a discovered, unmaxed card of the rarity, so it
		// is only called while one exists.
		if (!CanDrawCard(EPowerCardRarity.COMMON)) {
			return;
		}

		GameLogic.Instance.AddDiamonds(-ConfigFile.PowerCards_BoosterDiamondCost, false);
		OnePowerCard NewCard = PowerCardsManager.Instance.GetNewRandomCard(EPowerCardRarity.COMMON);

		UpdateThumbs();
		OpenPopUpOneCard(NewCard);
	}

	bool CanDrawCard(EPowerCardRarity Rarity){
		foreach (OnePowerCard Card in PowerCardsManager.Instance.AllPowerCards) {
			if (Card.Rarity == Rarity && Card.DISCOVERED && !Card.IsMaxed()) {
				return true;
			}
		}
		return false;
	}
}
