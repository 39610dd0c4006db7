/*
 * Drives the player panel: while its container is active it refreshes level, tap power,
 * multipliers, profit per second, the selected skin's thumbnail and the prestige block every
 * frame, and it switches the teams block when team data arrives. Show resets the team containers.
 * It then either leaves teams locked (no prestige yet) or asks TeamsManager for data. That reply
 * comes back through UpdateContainer_TeamsAndTournaments, which Initialize subscribes once. Every
 * number is printed through the single PrintCurrency object, which Show recreates: set Value, call
 * Rebase, then format.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Player : UIPanel
 {
  /// <summary>
  /// Set in Start, so it stays null until this component's Start has run.
  /// </summary>
  public static UIPanel_Player Instance;

  
  [Header("User Data")]
  public tk2dSprite spAvatarPlayer;
  public TMPro.TextMeshPro txtPlayerLevel;
  public TextMeshPro txt_MaxPlayerLevel_Reached;
  public TMPro.TextMeshPro txtTapLevel;
  public TMPro.TextMeshPro txtTapPower;
  public TMPro.TextMeshPro txtTapMultiplier;
  public TMPro.TextMeshPro txtProfitsPerSec;
  public TMPro.TextMeshPro txtProfitsPerSec_Multiplider;
  public GameObject SignalNewSkin;
  public GameObject Signal_NewWorld;

  
  [Header("Teams")]
  public GameObject ContainerTeam_UnlockLocked;
  public GameObject ContainerTeam_Locked;
  public GameObject ContainerTeam_MustSelect;
  public GameObject ContainerTeam_NoInternet;
  public TextMeshPro txtTeamInfo_Position;
  public tk2dSprite spTeamInfo_Avatar;

  [Header("Prestige Player Side")]
  public GameObject ContainerPrestige_Unlocked;
  public GameObject ContainerPrestige_Locked;
  public GameObject SignalNewPrestige;
  public TMPro.TextMeshPro txtPrestigesQty;
  public TMPro.TextMeshPro txtPrestigesMultiplier;
  public TextMeshPro txtMaster_CannotPrestige;
  public TextMeshPro txtMaster_CanPrestige;
  public tkUI_ButtonExtended btn_OpenPrestige;
  public TMPro.TextMeshPro txtUnlockPrestige,txtUnlockPrestige_Short;

  /// <summary>
  /// Scratch value reused for every number this panel prints. Each use sets Value and calls Rebase
  /// before formatting, so a format call reads whatever value was set last.
  /// </summary>
  public Currency PrintCurrency;
  /// <summary>
  /// Guards Initialize so the team-data handler is subscribed once, whether Start or Show runs
  /// first.
  /// </summary>
  bool Initialized = false;


  void Start()
     {
      Instance = this;
      MasterStart();
      if(!Initialized)
       {Initialize();}
     }

  void Initialize()
     {
       Initialized = true;
       // Without the flag this += would run on each call, and UpdateContainer_TeamsAndTournaments
       // would fire once per subscription for every data reply.
       TeamsManager.Instance.OnDataRetrieved += UpdateContainer_TeamsAndTournaments;
     }


  public override void Show(bool WithTween = true)
     {
      base.Show(true);
      // Opening the panel clears its notification marker.
      GenericSignal.AllGameSignal[GenericSignal.TYPE.PANEL_PLAYER].Hide();
      if(!Initialized)
       {Initialize();}

      PlayFabManager.Instance.LogEvent("OPENPANEL_PLAYER");

      //Reset all
      ContainerTeam_Locked.SetActive(false); 
      ContainerTeam_UnlockLocked.SetActive(false);
      ContainerTeam_MustSelect.SetActive(false);
      ContainerTeam_NoInternet.SetActive(false);
    
      // A fresh Currency each time the panel opens; the per-frame refresh and the team-data
      // handler both use it afterwards.
      PrintCurrency = new Currency();
    
      // With no prestige yet the team block stays locked and no request is sent. Otherwise the
      // reply arrives later through OnDataRetrieved and fills the team block.
      if(PrestigeManager.Instance.PrestigesQty < 1)
        {ContainerTeam_Locked.SetActive(true);}
      else
        {TeamsManager.Instance.AskTeamsAndTournamentsData();}


    // Printed here as well, so the profit text is current before the first per-frame refresh.
    PrintCurrency.Value = GameLogic.Instance.TotalEarningsPerSecond;
    PrintCurrency.Rebase();
    txtProfitsPerSec.text = PrintCurrency.GetString();
     
     }


  public void UpdateContainer_TeamsAndTournaments(bool Ok=true)
  {
   // The data reply can arrive after the panel has closed; then nothing changes until the next
   // Show.
   if(!Container.activeSelf)
     {return;}
 Debug.Log("Updating Panel Player Teams Data");
    // Checks run in this order and exactly one of the four team containers ends active. No
    // prestige gives Locked, data not loaded gives NoInternet, and a selected team of "NONE" gives
    // MustSelect. Otherwise the team's position and avatar are shown.
    if(PrestigeManager.Instance.PrestigesQty < 1)
      {ContainerTeam_Locked.SetActive(true);
       ContainerTeam_UnlockLocked.SetActive(false);
       ContainerTeam_MustSelect.SetActive(false);
       ContainerTeam_NoInternet.SetActive(false);
      }
      else
     if(!TeamsManager.Instance.DataInited)
      {ContainerTeam_Locked.SetActive(false); 
       ContainerTeam_UnlockLocked.SetActive(false);
       ContainerTeam_MustSelect.SetActive(false);
       ContainerTeam_NoInternet.SetActive(true);
      }
     else
     if(TeamsManager.Instance.GetSelectedTeamIndex() == "NONE")
      {ContainerTeam_Locked.SetActive(false); 
       ContainerTeam_UnlockLocked.SetActive(false);
       ContainerTeam_MustSelect.SetActive(true);
       ContainerTeam_NoInternet.SetActive(false);
      }
     else
      {
       ContainerTeam_Locked.SetActive(false); 
       ContainerTeam_UnlockLocked.SetActive(true);
       ContainerTeam_MustSelect.SetActive(false);
       ContainerTeam_NoInternet.SetActive(false);
       Debug.Log(TeamsManager.Instance.GetSelectedTeamInfo());
       txtTeamInfo_Position.text = TeamsManager.Instance.GetSelectedTeamInfo().GetPositionString();
       PrintCurrency.Value = TeamsManager.Instance.GetSelectedTeamInfo().Points;
       PrintCurrency.Rebase();
       spTeamInfo_Avatar.SetSprite(TeamsManager.Instance.GetSelectedTeamInfo().AvatarImage);
      }
    
  
   }
   
   

  void Update()
    {
     // Text and sprites are refreshed only while the panel is visible.
     if(Container.activeSelf)
       {Udpate_WhenActive();}
    }

  void Udpate_WhenActive()
   {
     ToolBox.GameObject_SetActive(SignalNewSkin, SkinsManager.Instance.FlagNewUnlockedSkin);
     txtPlayerLevel.text = "Level " + GameLogic.Instance.PlayerLvl;
     txt_MaxPlayerLevel_Reached.text = "Max Lvl: " + GameLogic.Instance.Player_MaxLevelReached;
     // Tap level uses the integer formatter; the other values use GetString.
     PrintCurrency.Value = TapManager.Instance.TapPower_LevelUpgraded;
     PrintCurrency.Rebase();
     txtTapLevel.text = PrintCurrency.GetIntStringFor10KOrLess();
     PrintCurrency.Value = TapManager.Instance.TapPower_Calculated;
     PrintCurrency.Rebase();
     txtTapPower.text = PrintCurrency.GetString();
     // Product of the three tap multipliers, e.g. 2 × 1.5 × 1 = 3, printed inside "(x...)".
     double MultiplierNumber = 1
                  * TapManager.Instance.TapPowerMultiplier_Persistent
                  * TapManager.Instance.TapPowerMultiplier_UntilClose
                  * TapManager.Instance.TapPowerMultiplier_Volatile;
     
     PrintCurrency.Value = MultiplierNumber;
     PrintCurrency.Rebase();
     txtTapMultiplier.text = "(x" + PrintCurrency.GetString() + ")";

    PrintCurrency.Value = GameLogic.Instance.TotalEarningsPerSecond;
    PrintCurrency.Rebase();
    txtProfitsPerSec.text = PrintCurrency.GetString();
    
    PrintCurrency.Value = GameLogic.Instance.GlobalMultiplierCalculated_Profits;
    PrintCurrency.Rebase();
    txtProfitsPerSec_Multiplider.text = "(x" + PrintCurrency.GetString() + ")";
    
    // The sprite name is built from the selected skin, e.g. ImageName "X" gives "Char_X_Thumb".
    spAvatarPlayer.SetSprite("Char_" + SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName +"_Thumb");


    // The locked view shows only while the player has never prestiged and is not yet ready to. For
    // example, 0 prestiges with IsReadyToGo true already shows the unlocked view with the button
    // enabled.
    bool ShowLockedMessage = PrestigeManager.Instance.PrestigesQty <= 0 && !PrestigeManager.Instance.IsReadyToGo();

    if(ShowLockedMessage)
        {
        ToolBox.GameObject_SetActive(ContainerPrestige_Locked,true);
        ToolBox.GameObject_SetActive(ContainerPrestige_Unlocked,false);
        txtUnlockPrestige.text = "GrassHopper,\nPrestige is too much advanced art for you.\n";
        // Both unlock texts print the money required for prestige from this one Rebase.
        PrintCurrency.Value = PrestigeManager.Instance.Get_MoneyRequired_ForPrestige();
        PrintCurrency.Rebase();
        txtUnlockPrestige.text += "Reach " + PrintCurrency.GetString();
        txtUnlockPrestige_Short.text = "(Reach Money of  " ;
        txtUnlockPrestige_Short.text += PrintCurrency.GetString() ;
        txtUnlockPrestige_Short.text += ")" ;
        }
    else
       {
        ToolBox.GameObject_SetActive(ContainerPrestige_Locked,false);
        ToolBox.GameObject_SetActive(ContainerPrestige_Unlocked,true);
        txtPrestigesQty.text = PrestigeManager.Instance.PrestigesQty.ToString();
        PrintCurrency.Value = PrestigeManager.Instance.Multiplier_Profit;
        PrintCurrency.Rebase();
        txtPrestigesMultiplier.text = "x" + PrintCurrency.GetString();

        // When ready, the button and the new-prestige signal are enabled; otherwise the text
        // states the money still required.
        if(PrestigeManager.Instance.IsReadyToGo())
         {
          btn_OpenPrestige.Interactable = true;
          SignalNewPrestige.SetActive(true);
          txtMaster_CanPrestige.gameObject.SetActive(true);
          txtMaster_CannotPrestige.gameObject.SetActive(false);
         }
         else
         {
          btn_OpenPrestige.Interactable = false;
          SignalNewPrestige.SetActive(false);
          txtMaster_CanPrestige.gameObject.SetActive(false);
          txtMaster_CannotPrestige.gameObject.SetActive(true);
          PrintCurrency.Value = PrestigeManager.Instance.Get_MoneyRequired_ForPrestige();
          PrintCurrency.Rebase();
          txtMaster_CannotPrestige.text = "Reach Money " + PrintCurrency.GetString() + " to Prestige";
         }
       }

   }
}
