/*
 * Drives the UI card for one OneSkin. While active, it refreshes every frame through
 * UpdateContainer, which also sets Unlocked on listed skins once the player's max level or
 * prestige count reaches the threshold. A click on an acquired skin selects it, and a click on an
 * unlocked but unacquired skin opens SkinsManager's buy popup. Select works with
 * SkinsManager.SelectedSkinContainer so the previous card is unselected and this one is
 * registered. SkinsManager.SelectSkin is called, and an event is logged once GameLogic is INITED.
 */
using UnityEngine;

public class OneSkinSelectorContainer : MonoBehaviour {

	public OneSkin MySkin;

	public GameObject ContainerUnlocked;
	public GameObject ContainerLocked;
	public tkUI_ButtonExtended btn_Buy;
	public tkUI_ButtonExtended btn_Select;
	public tkUI_ButtonExtended btn_NoBtn_Selected;
	public tk2dSprite spAvatar;
	public TMPro.TextMeshPro txtSkinName;
	public TMPro.TextMeshPro txtAbility;
	public GameObject ico_diamonds;
	public GameObject ico_fragments;
	public TMPro.TextMeshPro txtCost;
	public TMPro.TextMeshPro txtUnlockAt;

	/// <summary>
	/// Reused formatter for fragment costs; created in Initialize, so Initialize must run before a
	/// fragment-priced skin is displayed.
	/// </summary>
	private Currency ToPrint;

	public bool IsSelected;

	public void Initialize()
	{
		ToPrint = new Currency();
		IsSelected = false;
		UpdateContainer ();
	}

	public void OnClick()
	{
		Debug.Log ("Skin Selector Clicked");
		if (MySkin.Adquired) 
		{
			Select ();
		} 
		else 
		{	//No adquired, let's see if we can afford it
			if (MySkin.Unlocked) 
			{
				SkinsManager.Instance.ShowPopUpBuyOrNot_Container (MySkin);
			}
		}
	}
	public void Buy()
	{
		SkinsManager.Instance.ShowPopUpBuyOrNot_Container (MySkin);
	}
	public void Select()
	{
		// If this card is already the selected one, it is unselected here and then reselected on
		// the next line.
		if (null != SkinsManager.Instance.SelectedSkinContainer) 
		{
			SkinsManager.Instance.SelectedSkinContainer.UnSelect ();
		}
		IsSelected = true;
		// Reselecting the current card only refreshes visuals; SelectSkin and the log event run
		// only on a change of selection.
		if (SkinsManager.Instance.SelectedSkinContainer != this) 
		{
			SkinsManager.Instance.SelectedSkinContainer = this;
			SkinsManager.Instance.SelectSkin (MySkin);

			if (GameLogic.Instance.INITED)
			{
				PlayFabManager.Instance.LogEvent ("SKIN_SELECTED_" + MySkin.ImageName, null, false);
			}
		}

		UpdateContainer ();
	}
	public void UnSelect()
	{
		IsSelected = false;
		UpdateContainer ();
	}

	public void UpdateContainer()
	{
		// For a locked skin, this block shows the locked layout and may set Unlocked, so the block
		// below shows the unlocked layout in the same call. It sets the flag but does not call
		// SaveData.
		if (!MySkin.Unlocked) 
		{
			ContainerLocked.SetActive (true);
			ContainerUnlocked.SetActive (false);

			txtAbility.text = string.Empty;
			txtSkinName.text = "?????????";
			spAvatar.SetSprite ("Char_" + MySkin.ImageName + "_Thumb");

			//We haven't unlocked it, let's see if the next condition is true
			if (MySkin.UnlockType == OneSkin.UNBLOCK_TYPE.SECRET) {
				spAvatar.color = new Color (0f, 0f, 1f, 0.1f);
				MySkin.Unlocked = false;
			} else {	//LISTED S kin, let's see if we  reached the required level
				spAvatar.color = new Color (1f, 1f, 1f, 0.1f);
				// A threshold of zero disables that condition; with UnlockAtLevel 50 and max level
				// 52, the skin unlocks. The level is checked before prestiges.
				if (MySkin.UnlockAtLevel > 0 && GameLogic.Instance.Player_MaxLevelReached >= MySkin.UnlockAtLevel) {
					MySkin.Unlocked = true;
				} else if (MySkin.UnlockAtPrestiges > 0 && PrestigeManager.Instance.PrestigesQty >= MySkin.UnlockAtPrestiges) {
					MySkin.Unlocked = true;
				}
			}
		}

		if (MySkin.Unlocked) 
		{
			ContainerLocked.SetActive (false);
			ContainerUnlocked.SetActive (true);

			txtSkinName.text = MySkin.Name;
			spAvatar.SetSprite ("Char_" + MySkin.ImageName + "_Thumb");
			txtAbility.text = MySkin.AbilityText;

			if (MySkin.Adquired) 
			{	//Hide the btn Buy and show select BTN
				btn_Buy.gameObject.SetActive (false);
				// Exactly one of Select or the selected marker shows, depending on IsSelected.
				btn_Select.gameObject.SetActive (!IsSelected);
				btn_NoBtn_Selected.gameObject.SetActive (IsSelected);
				spAvatar.color = new Color (1f, 1f, 1f, 1f);
			} 
			else 
			{	//Not adquired, check to see if we can buy it!
				spAvatar.color = new Color (1f, 1f, 1f, 0.1f);
				btn_Select.gameObject.SetActive (false);
				btn_Buy.gameObject.SetActive (true);

				switch (MySkin.CostType) {
				case OneSkin.COST_TYPE.DIAMONDS:
					txtCost.text = MySkin.CostDiamond.ToString ();
					ico_diamonds.SetActive (true);
					ico_fragments.SetActive (false);
					// The Buy button is interactable only with enough diamonds; the fragments case
					// leaves Interactable unchanged.
					btn_Buy.Interactable = (MySkin.CostDiamond <= GameLogic.Instance.QtyDiamonds);
					break;
				case OneSkin.COST_TYPE.FRAGMENTS:
					// The fragment cost goes through the shared Currency: Value is set, then
					// Rebase, then GetString(true) for the label.
					ToPrint.Value = MySkin.CostFragments;
					ToPrint.Rebase ();
					txtCost.text = ToPrint.GetString (true);
					ico_diamonds.SetActive (false);
					ico_fragments.SetActive (true);
					break;
				}
			}
		}
		else
		{
			ContainerLocked.SetActive (true);
			ContainerUnlocked.SetActive (false);

			if (MySkin.UnlockType == OneSkin.UNBLOCK_TYPE.LISTED)
			{
				if (MySkin.UnlockAtLevel > 0) 
				{
					// UnlockAtLevel 50 shows "Unlock at \n Level 50"; otherwise the prestige count
					// is shown.
					txtUnlockAt.text = "Unlock at \n Level " + MySkin.UnlockAtLevel.ToString ();
				} 
				else 
				{
					txtUnlockAt.text = "Unlock at \n " + MySkin.UnlockAtPrestiges.ToString() + " prestiges";
				}
			} 
			else 
			{
				txtUnlockAt.text = "SECRET SKIN";
			}
		}
	}

	/// <summary>
	/// Per-frame refresh keeps unlock state and affordability in step with live player values.
	/// </summary>
	void Update()
	{
		if (gameObject.activeSelf) 
		{
			UpdateContainer ();
		}
	}

}
