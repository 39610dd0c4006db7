/*
 * Modal that opens a gift box for the first consumable inventory item. Show_To_Open resets the box
 * halves, shows the modal and takes Consumable_Items[0]. OnClick_OpenBox tweens the halves apart,
 * picks an icon and a description by ItemId and starts a timed reveal coroutine. OnClick_TaketIt
 * asks InventoryManager to consume the item, and OnItemConsumed, subscribed in Start, hides the
 * modal on success or shows an error dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class UI_Inventory_Gifts : UI_ModalWithContainer {

    public static UI_Inventory_Gifts Instance;

    public BoxCollider CollBox;
    public GameObject BoxPartTop;
    /// <summary>
    /// These snapshots are taken in Start, and ResetBox uses them to put the halves back after the
    /// tweens move them.
    /// </summary>
    TotInitialTransform BoxParTop_Initial;
    public GameObject BoxPartBot;
    TotInitialTransform BoxPartBot_Initial;

    public GameObject cont_GiftAll;
    public GameObject cont_GiftAfterTween;
    public GameObject spGiftIco_Object;
    public tk2dSprite spGiftIco;
    public TextMeshPro txtGiftDescription;
    public TextMeshPro txtCustomMessage;

    public enum EGiftType { SKIN, DIAMONDS};

    PlayFab.ClientModels.ItemInstance Item_ToOpen;

    /// <summary>
    /// Holds the icon's full scale. Opening shrinks the icon to 1% of it and tweens it back up.
    /// </summary>
    float Original_Gift_Ico_Scale;

    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        Instance = this;
        BoxParTop_Initial = new TotInitialTransform(BoxPartTop.transform);
        BoxPartBot_Initial = new TotInitialTransform(BoxPartBot.transform);
        Original_Gift_Ico_Scale = spGiftIco_Object.transform.localScale.x;
        Item_ToOpen = null;

        GlobalEventsDispatcher.Instance.On_PlayfabItemConsumed += OnItemConsumed;
    }

    public void Show_To_Open()
    {
        ResetBox();

        CollBox.gameObject.SetActive(true);
        cont_GiftAll.gameObject.SetActive(false);
        txtCustomMessage.text = string.Empty;
        Show_NoTween();
        AdsManager.Instance.ShowBanner(false);

        // This needs at least one consumable item in the inventory.
        Item_ToOpen = InventoryManager.Instance.Consumable_Items[0];
    }

    public void OnClick_OpenBox()
    {
        CollBox.enabled = false;

        // The halves move 0.7 units apart. The tweens start after 0.25 seconds and take 0.5
        // seconds.
        iTween.MoveBy(BoxPartTop, iTween.Hash("y", 0.7f, "time", 0.50f, "easetype", iTween.EaseType.easeInOutCubic, "delay", 0.25f));
        iTween.MoveBy(BoxPartBot, iTween.Hash("y", -0.70f, "time", 0.50f, "easetype", iTween.EaseType.easeInOutCubic, "delay", 0.25f));
        // For example, an original scale of 2 becomes 0.02.
        spGiftIco_Object.transform.localScale = new Vector3(Original_Gift_Ico_Scale * 0.01f, Original_Gift_Ico_Scale * 0.01f, Original_Gift_Ico_Scale * 0.01f);

        spGiftIco_Object.gameObject.SetActive(false);

        // An ItemId not listed here leaves the sprite and the description from the previous gift
        // in place.
        if (Item_ToOpen.ItemId == "giftbox_golden_nats")
        {
            spGiftIco.SetSprite("GoldenNats_PowerUp_Ico");
            txtGiftDescription.text = "Golden Nats Statue";
        }
        else
        if (Item_ToOpen.ItemId == "diamonds_pack_00")
        {
            spGiftIco.SetSprite("Btn_BuyDiamons_01");
            txtGiftDescription.text = Item_ToOpen.DisplayName;
            // This fixed amount replaces the display name set just above, so the amount is the
            // text that stays shown.
            txtGiftDescription.text = "250 Diamonds";
        }
        else
        if (Item_ToOpen.ItemId == "diamonds_pack_01")
        {
            spGiftIco.SetSprite("Btn_BuyDiamons_02");
            txtGiftDescription.text = Item_ToOpen.DisplayName;
            txtGiftDescription.text = "500 Diamonds";
        }
        else
        if (Item_ToOpen.ItemId == "diamonds_pack_02")
        {
            spGiftIco.SetSprite("Btn_BuyDiamons_03");
            txtGiftDescription.text = Item_ToOpen.DisplayName;
            txtGiftDescription.text = "1250 Diamonds";
        }
        else
        if (Item_ToOpen.ItemId == "diamonds_pack_03")
        {
            spGiftIco.SetSprite("Btn_BuyDiamons_03");
            txtGiftDescription.text = Item_ToOpen.DisplayName;
            txtGiftDescription.text = "2500 Diamonds";
        }
        else
        if (Item_ToOpen.ItemId == "diamonds_pack_04")
        {
            spGiftIco.SetSprite("Btn_BuyDiamons_04");
            txtGiftDescription.text = Item_ToOpen.DisplayName;
            txtGiftDescription.text = "6500 Diamonds";
        }
        else
        if (Item_ToOpen.ItemId == "diamonds_pack_05")
        {
            spGiftIco.SetSprite("Btn_BuyDiamons_04");
            txtGiftDescription.text = Item_ToOpen.DisplayName;
            txtGiftDescription.text = "14000 Diamonds";
        }
        else
        if (Item_ToOpen.ItemId == "diamonds_pack_gift")
        {
            spGiftIco.SetSprite("Btn_BuyDiamons_01");
            txtGiftDescription.text = Item_ToOpen.DisplayName;
            txtGiftDescription.text = "50 Diamonds";
        }

        txtCustomMessage.text = string.Empty;
        // The custom message appears only when CustomData exists and has the "CustomMessage" key.
        // Otherwise the field stays empty.
        if (Item_ToOpen.CustomData != null)
        {
            if (Item_ToOpen.CustomData.ContainsKey("CustomMessage"))
                txtCustomMessage.text = Item_ToOpen.CustomData["CustomMessage"];
        }
        

        StartCoroutine("OpenBoxAnimation");
    }

    /// <summary>
    /// Timing after the click: at 0.3 seconds the icon appears and grows over 0.9 seconds, at 1.4
    /// seconds the halves are hidden, and at 2.5 seconds cont_GiftAfterTween is shown.
    /// </summary>
    System.Collections.IEnumerator OpenBoxAnimation()
    {
        yield return new WaitForSeconds(0.3f);

        spGiftIco_Object.gameObject.SetActive(true);

        cont_GiftAll.gameObject.SetActive(true);
        cont_GiftAfterTween.SetActive(false);
        iTween.ScaleTo(spGiftIco_Object, iTween.Hash("scale", new Vector3(Original_Gift_Ico_Scale, Original_Gift_Ico_Scale, Original_Gift_Ico_Scale), "time", 0.90f, "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(1.1f);

        BoxPartTop.SetActive(false);
        BoxPartBot.SetActive(false);
        yield return new WaitForSeconds(1.1f);

        cont_GiftAfterTween.SetActive(true);
    }

    public void OnClick_TaketIt()
    {
        InventoryManager.Instance.Consume_Gift(Item_ToOpen);
    }

    void OnItemConsumed(bool Succeeded, string ItemId)
    {
        // On failure, the modal stays open so the player can tap again. ItemId isn't read here.
        if (!Succeeded)
        {
            AndroidMessage.Create("Error on Taking Item", "Something went wrong. Are you connected to internet? Please try again later and contact support if the problem persists.");
            return;
        }

        Hide();
    }

    public void ResetBox()
    {
        BoxPartBot_Initial.Reset_T_ToOriginal();
        BoxParTop_Initial.Reset_T_ToOriginal();
        BoxPartTop.SetActive(true);
        BoxPartBot.SetActive(true);
        CollBox.enabled = true;
    }

    /// <summary>
    /// Runs the same split tween as OnClick_OpenBox, without setting the icon, the text or the
    /// reveal.
    /// </summary>
    public void OpenBox()
    {
        CollBox.enabled = false;
        iTween.MoveBy(BoxPartTop, iTween.Hash("y", 0.7f, "time", 0.50f, "easetype", iTween.EaseType.easeInOutCubic, "delay", 0.25f));
        iTween.MoveBy(BoxPartBot, iTween.Hash("y", -0.70f, "time", 0.50f, "easetype", iTween.EaseType.easeInOutCubic, "delay", 0.25f));


    }
}
