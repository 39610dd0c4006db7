using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// The list bar for the player's tap power. It refreshes its texts every frame and lets the player
/// buy tap upgrades.
/// </summary>
public class UpdateTapPlayer_BarOnList : MonoBehaviour {


    /// <summary>
    /// Set in Awake to the last instance awakened; other code reaches the bar through it.
    /// </summary>
    public static UpdateTapPlayer_BarOnList Instance;
    bool Inited = false;
    
    public tk2dSprite spAvatarPlayer;

    public TextMeshPro txt_PlayerName;
    public TextMeshPro txt_TapLevel;
    public TextMeshPro txt_TapPower;
    public TextMeshPro txt_UpgradeCost;

    public TextMeshPro txt_btnBuyQty;
    public tkUI_ButtonExtended btn_Upgrade;

    /// <summary>
    /// Filled by GetUpgradeTap_Cost with how many upgrades the chosen buy multiplier actually
    /// affords.
    /// </summary>
    double Real_TapBuyQty; //Esta variable es leida por el TapManager

    //Senal que indica que esta el magnate activo
    public GameObject Signal_OnSale;



    Currency PrintCurrency;


    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        PrintCurrency = new Currency();
    }


    /// <summary>
    /// Until this is called, Update leaves the texts and the button as they are.
    /// </summary>
    public void Initialize()
    {
        Inited = true;
    }



    /// <summary>
    /// The cost is computed again here so Real_TapBuyQty matches the current money and multiplier
    /// before the upgrade is applied.
    /// </summary>
    public void UpgradeTap_OnClick()
    {
        SoundManager.Instance.PlaySFX_SimpleClick();

        //Actualizamos el costo
        double Cost = TapManager.Instance.GetUpgradeTap_Cost(GameLogic.Instance.BuyMultiplier, ref Real_TapBuyQty);
        

        //Upgradeamos
        TapManager.Instance.UpdgradeTap(GameLogic.Instance.BuyMultiplier, Real_TapBuyQty);		//Mandamos la cantidad de upgrades posibles
    }


    // Update is called once per frame
    void Update ()
    {
        if (Inited == false) return;
        // Skipped while a minigame is open so the bar does not refresh behind it.
        if (UI_Manager.MINIGAME_OPENED == true) return;

        //Name
        txt_PlayerName.text = GameLogic.Instance.PlayerUserName;


        //Level
        this.PrintCurrency.Value = TapManager.Instance.TapPower_Calculated;
        // One Currency object is reused for each value, so Value must be set and Rebase called
        // before every GetString.
        PrintCurrency.Rebase();
        txt_TapPower.text = PrintCurrency.GetString();

        //Level del Tap
        this.PrintCurrency.Value = TapManager.Instance.TapPower_LevelUpgraded;
        PrintCurrency.Rebase();
        txt_TapLevel.text = PrintCurrency.GetIntStringFor10KOrLess();


        //Predicciones de cuanto cuesta la mejora
        double Cost = TapManager.Instance.GetUpgradeTap_Cost(GameLogic.Instance.BuyMultiplier, ref Real_TapBuyQty);
        this.PrintCurrency.Value = Real_TapBuyQty; this.PrintCurrency.Rebase();
        this.txt_btnBuyQty.text = "LvlUp x" + this.PrintCurrency.GetString(true);

        //Costo de la mejora
        this.PrintCurrency.Value = Cost; PrintCurrency.Rebase();
        txt_UpgradeCost.text = PrintCurrency.GetString();

        //Actualizamos el estado del boton de la mejora		
        bool IsAnotherCanvasHidingIt = this.transform.position.y > UI_ListOfClickers.Instance.t_ReferenceToBlockBuys.transform.position.y;
        // Money equal to the cost is enough.
        this.btn_Upgrade.Interactable =  (IsAnotherCanvasHidingIt == false) && (Cost <= GameLogic.Instance.CurrentMoney);



        ToolBox.GameObject_SetActive(Signal_OnSale, ClickerSkill_Magnate.Instance.bIsSaleOn);
    }

}
