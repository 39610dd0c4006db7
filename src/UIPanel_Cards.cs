/*
 * Builds the power-card catalogue from a table of strings, keeps each card's owned count and gift
 * flag in local saves, and shows each card as a thumbnail in the cards panel.
 * PowerCardsManager.Initialize must run first to create the cards, then LoadData restores saved
 * counts and replays every owned level through ApplyCard, which folds card values into multipliers
 * held by GameLogic, TapManager and the manager itself. Buying or gifting a card raises its count,
 * applies the new level and saves. OneCardThumb reads its OnePowerCard to pick sprite, frame and
 * quantity text, and opens the card popup on click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Linq;

using TMPro;


public class OneCardThumb: MonoBehaviour{
	public tk2dSprite MySprite;
	public TextMeshPro txtQty;
	public tk2dSprite spRarityFrame;

	public OnePowerCard MyPowerCard;

	tk2dUIItem btn_ClickMe;

	public GameObject SignalNew;
	
	bool Initialized;
	/// <summary>
	/// Needs MyPowerCard set beforehand. Discovered cards show their art, at 0.3 alpha while none
	/// are owned, with a gold frame only for RARE; undiscovered cards show the cover and lose their
	/// click.
	/// </summary>
	public void Initialize(){
	
		btn_ClickMe = GetComponent<tk2dUIItem>();

		if (MyPowerCard.DISCOVERED) {
			
			if (MyPowerCard.Adquired) {

				MySprite.SetSprite ("PowerCards" + MyPowerCard.ImageName );
				MySprite.color = new Color( 1 , 1 , 1 , 1 );
		
			} else {
				MySprite.SetSprite( "PowerCards" + MyPowerCard.ImageName );
				MySprite.color = new Color( 1 , 1 , 1 , 0.3f );
			}

			spRarityFrame.gameObject.SetActive(true);
			if( MyPowerCard.Rarity == EPowerCardRarity.RARE ){
				spRarityFrame.SetSprite ("Frame_Gold");
			} else {
				spRarityFrame.SetSprite ("Frame_Comun");
			}
			
		}else{
			btn_ClickMe.enabled = false;
			MySprite.SetSprite("PowerCards_Cover" );

			spRarityFrame.gameObject.SetActive(false);

			txtQty.text = string.Empty;
			spRarityFrame.gameObject.SetActive(false);
		}
		
		// The gift flag is consumed here: it is cleared in memory only, so it persists as false
		// once SaveData next runs. The marker punches after 0.5 s, then shrinks to zero from 4.5
		// s.
		if (MyPowerCard.NotifyGifted) {
			MyPowerCard.NotifyGifted = false;
			
			SignalNew.SetActive(true );
			SignalNew.transform.localScale = new Vector3 (1, 1, 1);
			iTween.PunchScale (SignalNew, iTween.Hash ("amount", new Vector3 (1.5f, 1.5f, 2), "delay", 0.5f, "time", 2));
			iTween.ScaleTo (SignalNew,   iTween.Hash ("scale",new Vector3 (0,0,2),"delay",4.5f,"time",0.5f)  );
		} else {
			SignalNew.SetActive (false);
		}
		
		Initialized = true;
	}
	
	public void OnClick(){
		UIPanel_Cards.Instance.OpenPopUpOneCard( MyPowerCard  );
	}
	
	/// <summary>
	/// Each frame resets the text to "0" and re-enables the button, then narrows it: an owned count
	/// replaces the text, and an undiscovered card gets empty text and a disabled button again.
	/// </summary>
	void Update(){
		if (! gameObject.activeSelf && ! Initialized) {
			return;
		}

		txtQty.text = "0";
		btn_ClickMe.enabled = true;

			if (MyPowerCard.QtyAdquired > 0) {
				txtQty.text = MyPowerCard.QtyAdquired.ToString ();
		} else {
			
			
			
			if (!MyPowerCard.DISCOVERED) {				
				btn_ClickMe.enabled = false;
				
					txtQty.text = string.Empty;
			}
		}


	}

}

/// <summary>
/// One card's static data from the table plus its saved count; levels run 1 to 10, where level
/// equals QtyAdquired.
/// </summary>
public class OnePowerCard {

	public string ID;
	public string Name;
	public EPowerCardType Type;

	public string ImageName;
	
	public string[] AffectsTo;
	public double[] AffectsToValues;
	
	public string Quote;
	public string Description_Level_1;
	public string Description_Level_2_to_10;
	
	public int DiamondCost;
	public EPowerCardRarity Rarity;
	
	public bool IsGlobal;
	public bool DISCOVERED;

	public bool NotifyGifted;

	public int QtyAdquired;

	public bool Adquired{
		get{
			return QtyAdquired > 0;
		}
	}

	public void Initialize(){
		QtyAdquired = 0;
	}

	public void DeleteData(){
		TotPlayerPref.DeleteKey("CardNotifyGifted" + ID);
		TotSaver.DeleteKey ("CardData" + ID + "_Qty");
	}

	/// <summary>
	/// The gift flag goes to TotPlayerPref and the count to TotSaver, both keyed by ID, so IDs must
	/// be unique across the table.
	/// </summary>
	public void SaveData(){

		TotPlayerPref.SetBoolean ("CardNotifyGifted" + ID, NotifyGifted);

		TotSaver.SaveInt ("CardData" + ID + "_Qty", QtyAdquired );
	}

	public void LoadData(){

		NotifyGifted = TotPlayerPref.GetBoolean ("CardNotifyGifted" + ID , false);
		QtyAdquired = TotSaver.LoadInt ("CardData" + ID + "_Qty", false, 0);
	}

	/// <summary>
	/// Does not check CanBuy itself. A paid buy deducts DiamondCost; a free one marks the card as
	/// gifted for the thumbnail marker instead.
	/// </summary>
	public void Buy(bool ForFree = false){

		if (!ForFree) {
						GameLogic.Instance.AddDiamonds (-DiamondCost, false);
				} else {
						NotifyGifted = true;
				}


		QtyAdquired++;
		PowerCardsManager.Instance.PowerCardsAdquired++;

		AchievementsManager.Instance.RegisterValue (EAchievementType.POWERCARDS_GOT, PowerCardsManager.Instance.PowerCardsAdquired, false);

		// Applies only the new level's factor; earlier levels were already folded into the
		// multipliers.
		PowerCardsManager.Instance.ApplyCard (this , QtyAdquired );
		SaveData ();
	}

	public bool CanBuy(){

		if (GameLogic.Instance.QtyDiamonds < DiamondCost) {
			return false;
		}

		if (IsMaxed ()) {
			return false;
		}

		return true;
	}

	public bool IsMaxed(){
		return QtyAdquired >= 10;
	}


}

public class PowerCardsManager: MonoBehaviour {

	public static PowerCardsManager Instance;

	/// <summary>
	/// Every card from the table, discovered or not; PowerCards_ByType lists only discovered ones.
	/// </summary>
	public List< OnePowerCard > AllPowerCards;

	public Dictionary< EPowerCardType , List< OnePowerCard > > PowerCards_ByType;

	/// <summary>
	/// Total of all buys and gifts across cards, saved under its own key and fed to the
	/// POWERCARDS_GOT achievement.
	/// </summary>
	public int PowerCardsAdquired;

	public bool HasNewCardToNotify;

	public double AdBoostMultiplier_Costs;
	public double AdBoostMultiplier_Profits;

	void Awake(){
		Instance = this;
	}


	/// <summary>
	/// Resets the ad boost multipliers to 1 before the replay so saved levels are not applied twice
	/// on top of old values.
	/// </summary>
	public void LoadData( ){

		PowerCardsAdquired = TotSaver.LoadInt ("PowerCardsAdquired", true, 0 );

		HasNewCardToNotify = false;

		AdBoostMultiplier_Costs = 1;
		AdBoostMultiplier_Profits = 1;

		foreach (OnePowerCard MyCard in AllPowerCards) {
			MyCard.LoadData();
			
			HasNewCardToNotify = HasNewCardToNotify || MyCard.NotifyGifted;
		}

		Calculate_OnInit_Values ();

	}

	public void SaveData(){	
		TotSaver.SaveInt ("PowerCardsAdquired", PowerCardsAdquired);
		
		foreach (OnePowerCard MyCard in AllPowerCards) {
			MyCard.SaveData();
		}
	}

	public void DeleteData(){
		TotSaver.DeleteKey ("PowerCardsAdquired");
		
		foreach (OnePowerCard MyCard in AllPowerCards) {
			MyCard.DeleteData();
		}
	}

	/// <summary>
	/// Data is indexed [field row, column]. Column 0 and the last column are skipped: with 7
	/// columns, cards come from columns 1 to 5. Enum.Parse and double.Parse throw on any unknown
	/// type, rarity or number.
	/// </summary>
	public void Initialize( string[,] Data ){
		

		AllPowerCards = new List<OnePowerCard> ();

		PowerCards_ByType = new Dictionary<EPowerCardType, List<OnePowerCard>> ();

		// Every type a discovered card can carry needs a key here, or the Add further down throws.
		PowerCards_ByType.Add (EPowerCardType.ADBOOST_COST, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.ADBOOST_PROFITS, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.ADBOOST_TIME, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.CLICKER_INSIDE_PROFIT, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.CLICKER_OUTSIDE_COSTS, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.CLICKER_OUTSIDE_PROFIT, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.CLICKER_OUTSIDE_SPEED, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.PRESTIGE_FRAGMENTS, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.TEAM_MULTIPLIER, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.TAP_MULTIPLIER, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.HOLD_AUTOTAP_POWER, new List<OnePowerCard> ());
		PowerCards_ByType.Add (EPowerCardType.PRESTIGE_MULTIPLIER, new List<OnePowerCard> ());

		int qtyPowerCards = Data.GetLength (1) - 2;

		HasNewCardToNotify = false;
		// A first start loads no save, so the ad boost multipliers start at 1 here as LoadData sets them.
		AdBoostMultiplier_Costs = 1;
		AdBoostMultiplier_Profits = 1;

		for (int i = 0; i < qtyPowerCards; i++) {
			OnePowerCard MyCard = new OnePowerCard();

			MyCard.ID = Data [0, i + 1];
			MyCard.Name = Data [1, i + 1];


			string tipo = Data [2, i + 1];

			MyCard.Type = (EPowerCardType)Enum.Parse (typeof(EPowerCardType), tipo);

			// Targets and their values are '*'-separated lists, e.g. "A*B" with "1.5*2"; ApplyCard
			// only reads the first value.
			MyCard.AffectsTo = Data [3, i + 1].Split (new char[]{ '*' });

			string[] values = Data [4, i + 1].Split (new char[]{ '*' });
			MyCard.AffectsToValues = new double[values.Length];
			for (int k = 0; k < values.Length; k++) {
				MyCard.AffectsToValues[k] = double.Parse (values [k]);
			}

			MyCard.Quote = Data [5, i + 1];
			MyCard.Description_Level_1 = Data [6, i + 1];
			MyCard.Description_Level_2_to_10 = Data [7, i + 1];
			
			MyCard.ImageName = Data [8, i + 1];

			
			MyCard.Rarity = (EPowerCardRarity) Enum.Parse (typeof(EPowerCardRarity) , Data [10, i + 1]);

			
			// Cards of neither listed rarity keep this cost of 500.
			MyCard.DiamondCost = (int)(500);
			
			
			
			
			if (MyCard.Rarity == EPowerCardRarity.COMUN) {
				MyCard.DiamondCost = (int)(ConfigFile.PowerCards_Cost_Common);
			} else if (MyCard.Rarity == EPowerCardRarity.RARE ) {
				MyCard.DiamondCost = (int)(ConfigFile.PowerCards_Cost_Rare);
			}
			
			
			MyCard.DISCOVERED = Data [11 , i+ 1 ] == "YES"; 

			MyCard.IsGlobal = false;
			// A first target of "ALL" makes the card affect the global multipliers instead of
			// named clickers.
			if (MyCard.AffectsTo.Length > 0) {
					if (MyCard.AffectsTo [0] == "ALL") {
							MyCard.IsGlobal = true;
					}
			}

			AllPowerCards.Add( MyCard );

			if( MyCard.DISCOVERED ){
				PowerCards_ByType[ MyCard.Type ].Add( MyCard );
			}

			MyCard.Initialize();
		}
	}



	/// <summary>
	/// Draws uniformly until it hits a discovered, unmaxed card of the asked rarity, so it never
	/// returns if no card qualifies. The chosen card is granted free.
	/// </summary>
	public OnePowerCard GetNewRandomCard( EPowerCardRarity Rarity ){

		OnePowerCard MyCard = null;

		int btn_ClickMe = UnityEngine.Random.Range (0, AllPowerCards.Count);
		MyCard = AllPowerCards[btn_ClickMe];

		while ( (MyCard.Rarity != Rarity || !MyCard.DISCOVERED ) || MyCard.IsMaxed ()   ) {

			btn_ClickMe = UnityEngine.Random.Range (0, AllPowerCards.Count);
			MyCard = AllPowerCards[btn_ClickMe];
		}

		MyCard.Buy ( true );


		return MyCard;
	}
	/// <summary>
	/// Replays levels 1 to QtyAdquired, so a card's total effect is the product of every level's
	/// factor.
	/// </summary>
	private void Calculate_OnInit_Values( ){

		foreach (OnePowerCard MyCard in AllPowerCards) {
					
			for( int i = 1 ; i <= MyCard.QtyAdquired ; i++ ){
				ApplyCard( MyCard , i );
			}
		}
	}
	/// <summary>
	/// Multiplies one level's factor into the target. For most types the factor is base +
	/// base*(Level-1)/10: base 2 at level 3 gives 2 + 0.4 = 2.4, so levels 1 to 3 give 2 * 2.2 *
	/// 2.4 = 10.56.
	/// </summary>
	public void ApplyCard( OnePowerCard Card , int Level ){

		switch (Card.Type) {

				case EPowerCardType.ADBOOST_PROFITS:
					 
					if( Level == 1 ){
						AdBoostMultiplier_Profits *= Card.AffectsToValues [0] ;
							} else {
						double ReduceValue = Card.AffectsToValues [0] ;
						ReduceValue += Card.AffectsToValues [0] * (Level - 1)/10;
									AdBoostMultiplier_Profits *= ReduceValue;
					}
					
					break;

				// Every level multiplies by the same base value, e.g. 0.9 per level gives 0.9^3 =
				// 0.729 at level 3.
				case EPowerCardType.ADBOOST_COST:
					
					
					if( Level == 1 ){
						AdBoostMultiplier_Costs *= Card.AffectsToValues [0] ;
					} else {
									double ReduceValue = Card.AffectsToValues [0] ;
						AdBoostMultiplier_Costs *= ReduceValue;
					}
					break;

				case EPowerCardType.CLICKER_OUTSIDE_SPEED:
			double ManCostValue = Card.AffectsToValues [0];
						if( Level > 1 ){
							double ReduceValue = Card.AffectsToValues [0] ;
							ReduceValue += Card.AffectsToValues [0] * (Level - 1)/10;
							ManCostValue = ReduceValue;
						}

						if( Card.IsGlobal ){
							// Speed stores the inverse: a factor of 1.25 multiplies the speed
							// value by 0.8.
							GameLogic.Instance.GlobalMultiplier_CalculateOnInit_Speed *= ( 1f /  ManCostValue );
					}else{
					for( int k = 0 ; k < Card.AffectsTo.Length ; k++ ){
							// Each target name must be a key in AllClickersByAvatarName or the
							// lookup throws.
							GameLogic.Instance.AllClickersByAvatarName [Card.AffectsTo[k]].Multiplier_CalculateOnInit_Speed *=  (1f / ManCostValue );
						}
					}

					  break;

				case EPowerCardType.CLICKER_OUTSIDE_COSTS:
			double ManCostValue1 = Card.AffectsToValues [0];
						if( Level > 1 ){
							double ReduceValue = Card.AffectsToValues [0] ;
							// Costs shrink instead: base 0.9 at level 3 gives 0.9 - 0.18 = 0.72,
							// and level 10 leaves a tenth of the base.
							ReduceValue -= Card.AffectsToValues [0] * (Level - 1)/10;
							ManCostValue1 = ReduceValue;
						}

						if( Card.IsGlobal ){
							GameLogic.Instance.GlobalMultiplier_CalculateOnInit_Costs *= ManCostValue1;
					}else{
					for( int l = 0 ; l < Card.AffectsTo.Length ; l++ ){
							GameLogic.Instance.AllClickersByAvatarName [Card.AffectsTo[l]].Multiplier_CalculateOnInit_Cost *=  ManCostValue1;
						}
					}
					break;
				
				case EPowerCardType.CLICKER_OUTSIDE_PROFIT:
			double ManProfitValue = Card.AffectsToValues [0];
						if( Level > 1 ){
							double ReduceValue = Card.AffectsToValues [0] ;
							ReduceValue += Card.AffectsToValues [0] * (Level - 1)/10;
							ManProfitValue = ReduceValue;
						}

						if( Card.IsGlobal ){
							GameLogic.Instance.GlobalMultiplier_CalculateOnInit_Profits *= ManProfitValue;
					}else{
					for( int m = 0 ; m < Card.AffectsTo.Length ; m++ ){
							GameLogic.Instance.AllClickersByAvatarName [Card.AffectsTo[m]].Multiplier_CalculateOnInit_Profits *= ManProfitValue;
						}
					}
					break;
				case EPowerCardType.TAP_MULTIPLIER:
			double TapMultiplierValue =  Card.AffectsToValues [0];
					if( Level > 1 ){
							double ReduceValue = Card.AffectsToValues [0] ;
							ReduceValue += Card.AffectsToValues [0] * (Level - 1)/10;
							TapMultiplierValue = ReduceValue;
						}

						
						
						TapManager.Instance.TapPowerMultiplier_CalculateOnInit *= TapMultiplierValue;
					
					
					break;
				// Types without a case here, this one included, change nothing.
				case EPowerCardType.HOLD_AUTOTAP_POWER:
					break;
		}

		// Saves after every level, so the replay in LoadData saves once per owned level.
		GameLogic.Instance.QuickSaveGame (false);
	}
}
