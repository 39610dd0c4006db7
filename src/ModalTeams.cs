/*
 * Runs the team selection modal. On show it blocks input with the global overlay and requests team
 * data from TeamsManager. When that one-shot callback arrives, it opens the tab of the player's
 * current team, or tab 0 when the index is "NONE". Tab clicks fill the title, description, points,
 * position and medal texts from TeamsInfo. Update re-picks each frame which feedback panel is
 * visible by comparing the selected team string with the tab string. Confirming sends the shown
 * tab to the server; its callback charges 250 diamonds only on the change path, redraws the tab
 * and runs BeforeShow again to reload data.
 */
using System;
using UnityEngine;

public class ModalTeams : UI_ModalWithContainer
{
    // -------------------------------------------------
    #region SINGLETON

    public static ModalTeams Instance;
    /// <summary>
    /// The static Instance is overwritten by whichever component wakes last; ModalTournaments opens
    /// this modal through it.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    #endregion SINGLETON
    // -------------------------------------------------
    #region BUTTONS AND TABS REFERENCES

    public UnityEngine.GameObject go_btnViewTournaments;

    /// <summary>
    /// Marker that SelectTab slides horizontally under the icon of the shown tab.
    /// </summary>
    public GameObject TabSelectedSignal;
    /// <summary>
    /// Indexed by team index 0 to 4, the same index that TeamsInfo.GetInfoByIndex takes.
    /// </summary>
    public GameObject [] TabTeamIcos;

    public TMPro.TextMeshPro txtTeamTitle;
    public TMPro.TextMeshPro txtTeamDescription;
    public TMPro.TextMeshPro txtTeamPosition;
    public TMPro.TextMeshPro txtTeamPoints;

    public TMPro.TextMeshPro txtMedalsQty_Bronze;
    public TMPro.TextMeshPro txtMedalsQty_Silver;
    public TMPro.TextMeshPro txtMedalsQty_Gold;

    public TMPro.TextMeshPro txtQtyYouPlayedWithThisTeam;
    public ModalTournaments ModTournaments;
    /// <summary>
    /// Points formatter, created in BeforeShow; SelectTab writes into it, so BeforeShow must have
    /// run before any tab is drawn.
    /// </summary>
    Currency						ToPrint;
    #endregion BUTTONS AND TABS REFERENCES
    // -------------------------------------------------
    #region FEEDBACK PANEL REFERENCES

    public GameObject Container_FirstTimeSelection;
    public GameObject Container_ThisIsSelected;
    public GameObject Container_ChangeSelectToThis;
    public GameObject Container_ChangeSelectToThisTooLate;

    public GameObject Confirm_ContainerFirstTime;
    /// <summary>
    /// Made interactable only while the player holds at least 250 diamonds, the amount
    /// OnTeamSelected takes on a paid change.
    /// </summary>
    public tkUI_ButtonExtended btn_BuyWithDiamonds;
    public GameObject Confirm_ContainerChangeTeam;

    public TMPro.TextMeshPro Confirm_txtDiamondCost;

    #endregion FEEDBACK PANEL REFERENCES
    // -------------------------------------------------
    #region LOGICAL VARIABLES

    string SelectedTeam; // Index string of the current Selected Team
    /// <summary>
    /// Update compares this with SelectedTeam to tell the chosen team's tab from any other tab.
    /// </summary>
    string SelectedTab;	// Index string of the TEAM of the Tab 

    /// <summary>
    /// Set to true only by OnClick_ConfirmChangeTeam and to false by OnClick_ConfirmFirstTimeTeam;
    /// OnTeamSelected reads it after the server answers.
    /// </summary>
    bool ShouldSpendDiamondsOnCallBack; // After the service request updates the team... Spend the diamonds after setting the value?

    #endregion LOGICAL VARIABLES
    // -------------------------------------------------
    // -------------------------------------------------
    #region LIFE CYCLE

    public override void BeforeShow()
    {
        base.BeforeShow();

        AdsManager.Instance.ShowBanner(false);

        // Recreated on every show so SelectTab has a formatter when AfterLoadingData draws the
        // first tab.
        ToPrint		= new Currency();

        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
        // Subscribing before the request also catches a callback raised during
        // AskTeamsAndTournamentsData; AfterLoadingData unsubscribes itself, so it acts once per
        // request.
        TeamsManager.Instance.OnDataRetrieved += AfterLoadingData;
        UnityEngine.Debug.Log("Opening Modal Teams&Tournaments. Requesting Server Data...");
        TeamsManager.Instance.AskTeamsAndTournamentsData();

        // Feedback panels start hidden; Update turns the right one on once Container is active.
        Container_FirstTimeSelection.SetActive(false);
        Container_ThisIsSelected.SetActive(false);
        Container_ChangeSelectToThis.SetActive(false);
        Container_ChangeSelectToThisTooLate.SetActive(false);

    }



    public void AfterLoadingData(bool Ok)
    {
        UnityEngine.Debug.Log("Data Teams&Tournament Request is ok?..." + Ok);
        // Unsubscribe first so a later data request, such as the one OnTeamSelected starts through
        // BeforeShow, does not run this handler twice.
        TeamsManager.Instance.OnDataRetrieved -= AfterLoadingData;
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);

        if (!Ok)
        {
            PlayFabManager.Instance.LogEvent("ModalTeams_FailedData", null, false);
            // On failure only the container is hidden, and no tab is drawn.
            Container.SetActive(false);

            return;
        }

        // Shows the current selected team PopUp info
        SelectedTeam		= TeamsManager.Instance.GetSelectedTeamIndex();
        // "NONE" marks a player without a team, so tab 0 is shown for a first pick; otherwise an
        // index string such as "3" is parsed and tab 3 opens.
        if (SelectedTeam == "NONE")
        {
            SelectTab(0);
        }
        else
        {
            SelectTab(int.Parse(SelectedTeam));
        }
        
        PlayFabManager.Instance.LogEvent("ModalTeams_Opened", null, false);

        TutorialManager.Instance.ShowTutorial_Teams();

    }

    #endregion LIFE CYCLE
    // -------------------------------------------------
    #region INPUT EVENTS

    public void OnClick_SelectTab(tk2dUIItem itemClicked)
    {
        // The clicked object's name carries the tab index after its first underscore, so a name
        // like Tab_3 gives 3; a name without that segment throws.
        int TabIndex = int.Parse(itemClicked.gameObject.name.Split('_')[1]);
        SelectTab(TabIndex);		
    }


    public void OnClick_ShowTournaments()
    {
        // If the user has not a current team... do nothing
        if (TeamsManager.Instance.LastSelectedTeam == -1) return;

        // This modal hides before the tournaments modal shows, so only one of the two is open.
        this.Hide();
        this.ModTournaments.Show();
    }

    #endregion INPUT EVENTS
    // -------------------------------------------------
    // -------------------------------------------------
    #region PRIVATE METHODS
    private void SelectTab(int TabIndex)
    {
        // Show the INfo of the selected team


        Vector3 v3Signal = ToolBox.V3CloneFrom(TabSelectedSignal.transform.localPosition);
        // Moves only the marker's x, to the tab icon's x plus 0.28 local units; y and z stay as
        // cloned.
        v3Signal.x = TabTeamIcos[TabIndex].transform.localPosition.x + 0.28f; 
        TabSelectedSignal.transform.localPosition = v3Signal;

        // Stored in the same string form as SelectedTeam so Update and DoServer_SelectTeam can use
        // it directly.
        SelectedTab			= TabIndex.ToString();

        OneTeamInfo OneTeamToShow = TeamsInfo.Instance.GetInfoByIndex(TabIndex);

        txtTeamDescription.text = OneTeamToShow.Description;
        txtTeamTitle.text = OneTeamToShow.Name;

        // Set Formatted points value
        ToPrint.Value			= OneTeamToShow.Points;
        ToPrint.Rebase();
        txtTeamPoints.text		= ToPrint.GetIntStringFor10KOrLess();

        txtTeamPosition.text = OneTeamToShow.GetPositionString() ;
        // TeamsInfo.CreateTeamsWithData fills Medals with five slots; the first three are shown
        // here as gold, silver and bronze.
        txtMedalsQty_Gold.text = OneTeamToShow.Medals[0].ToString();
        txtMedalsQty_Silver.text = OneTeamToShow.Medals[1].ToString();
        txtMedalsQty_Bronze.text = OneTeamToShow.Medals[2].ToString();

        // The play count is for the team on the tab, not necessarily the player's selected team.
        txtQtyYouPlayedWithThisTeam.text = "Played by you " + TeamsManager.Instance.TimesYouPlayed_ForTeam(TabIndex).ToString() + " times";

        PlayFabManager.Instance.LogEvent("TabTeam_" + TabIndex.ToString(), null, false);
    }

    #endregion PRIVATE METHODS
    // -------------------------------------------------
    // -------------------------------------------------
    #region UPDATE -> eval conditions for visibility


    void Update()
    {
        // Nothing is evaluated while the modal is closed.
        if (!Container.activeSelf) return;

        // No team yet: only the first-selection panel shows and the tournaments button is hidden,
        // which matches OnClick_ShowTournaments ignoring clicks without a team.
        if (SelectedTeam == "NONE")
        {
            Container_FirstTimeSelection.SetActive(true);
            Container_ThisIsSelected.SetActive(false);
            ToolBox.GameObject_SetActive(Container_ChangeSelectToThis , false);
            ToolBox.GameObject_SetActive(Container_ChangeSelectToThisTooLate , false);


            go_btnViewTournaments.SetActive(false);
        }
        else if (SelectedTeam == SelectedTab)
        {
            // Viewing the team already chosen shows the "selected" panel and enables the
            // tournaments button.
            Container_FirstTimeSelection.SetActive(false);
            Container_ThisIsSelected.SetActive(true);
            ToolBox.GameObject_SetActive(Container_ChangeSelectToThis , false);
            ToolBox.GameObject_SetActive(Container_ChangeSelectToThisTooLate , false);

            go_btnViewTournaments.SetActive(true);
        }
        else
        {
            Container_FirstTimeSelection.SetActive(false);
            Container_ThisIsSelected.SetActive(false);
            go_btnViewTournaments.SetActive(true);

            // Viewing another team: the change panel is offered while CurrentFinishTime divided by
            // CurrentTournament_TotalDuration is above 0.5; otherwise the too-late panel shows
            // instead.
            bool Affordable = ((TeamsManager.Instance.CurrentFinishTime / TeamsManager.Instance.CurrentTournament_TotalDuration) > 0.5d);

            ToolBox.GameObject_SetActive(Container_ChangeSelectToThis , Affordable);
            ToolBox.GameObject_SetActive(Container_ChangeSelectToThisTooLate , !Affordable);

        }

        // Runs after every branch, so the diamond button follows the player's balance each frame.
        btn_BuyWithDiamonds.Interactable = (GameLogic.Instance.QtyDiamonds >= 250);

    }



    #endregion UPDATE -> eval conditions for visibility
    // -------------------------------------------------

    // -------------------------------------------------
    #region FEEDBACK PANEL CONTROL

    public void OnClick_SelectTeamFirstTime() // INPUT EVENT
    {
        if (SelectedTeam != "NONE")// Sanity Check. If not "NONE" it's because changing team
        {
            this.OnClick_SelectTeamForDiamonds();
            return;
        }

        // First pick: shows the free-selection confirmation and hides the change-team
        // confirmation.
        this.Confirm_ContainerChangeTeam.SetActive(false);
        this.Confirm_ContainerFirstTime.SetActive(true);
    }

    public void OnClick_SelectTeamForDiamonds()// INPUT EVENT
    {
        // Actually Confirmed after click
        this.OnClick_ConfirmChangeTeam();
    }

    public void OnClick_ConfirmFirstTimeTeam() // INPUT EVENT
    {
        // No diamonds are charged for a first team.
        ShouldSpendDiamondsOnCallBack = false;
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
        this.DoServer_SelectTeam();
    }

    public void OnClick_ConfirmChangeTeam() // INPUT EVENT
    {
        // Marks this request as a paid change, so OnTeamSelected subtracts 250 diamonds once the
        // server succeeds.
        ShouldSpendDiamondsOnCallBack = true;
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(true);
        this.DoServer_SelectTeam();
    }

    #endregion FEEDBACK PANEL CONTROL
    // -------------------------------------------------
    // -------------------------------------------------	

    private void DoServer_SelectTeam()
    {
        // The team sent is whichever tab is shown at confirm time, not SelectedTeam.
        string TeamSelected		= this.SelectedTab	;// Current Tab Selected to select when the Button is clicked		
        // Uses the same subscribe-before-request pattern as BeforeShow; OnTeamSelected removes the
        // handler.
        TeamsManager.Instance.OnTeamSelected += OnTeamSelected;
        TeamsManager.Instance.SelectTeam(TeamSelected);
    }

    /// <summary>
    /// Server Response. Updates the server team.
    /// On Success refreshes the modal
    /// </summary>
    void OnTeamSelected(bool Ok)
    {
        CanvasManager.Instance.GlobalBlackOverlay.SetActive(false);
        TeamsManager.Instance.OnTeamSelected -= OnTeamSelected;
        if (!Ok)
        {
            PlayFabManager.Instance.LogEvent("ErrorOnConfirmTeamSelect", null, false);
            return;
        }

        // Diamonds are taken only after the server confirms, so a failed request costs nothing.
        if (ShouldSpendDiamondsOnCallBack)
        {
            GameLogic.Instance.AddDiamonds(-250);
        }

        PlayFabManager.Instance.LogEvent("TeamSelected_" + SelectedTab , null, false);
        // Redraws the tab; BeforeShow then reloads data, so SelectedTeam takes the new team
        // through AfterLoadingData.
        this.SelectTab(int.Parse( SelectedTab));

        this.BeforeShow();
    }
}
