/*
 * Drives a panel that lists minions as rows split across three tabs, shows badges for minions that
 * can be afforded, and lets the player hide minions already acquired. InitializeLists has to run
 * first: it builds one row per minion, and All_Minion_Rows and SortedListOfMinions share those
 * same rows. Show, SelectTab and OnClick_ShowType all end in UpdateList, which filters the rows by
 * tab and show type and then reorders them by cost. Update_CheckStatus is throttled by a timer and
 * drives the global panel signal and the per-tab badges, whether or not the panel is open.
 */
using System.Collections.Generic;
using FyberPlugin;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Minions : UIPanel
{
    /// <summary>
    /// Set in Awake, so only the most recently woken panel is reachable through it.
    /// </summary>
    public static UIPanel_Minions Instance;

    public OneMinionRowExtended preMinionRow;

    public GameObject Container_Minions;
    public tk2dUIScrollableArea ScrolleableArea;
    
    /// <summary>
    /// Holds the rows in minion order; SortedListOfMinions holds the same row objects and is
    /// re-sorted to set their order in the hierarchy.
    /// </summary>
    List<OneMinionRowExtended> All_Minion_Rows;

    List<OneMinionRowExtended> SortedListOfMinions;

    public TextMeshPro txtShowTypeBTN;
    public TextMeshPro txtTitleTab;
    public TextMeshPro txtDescriptionTab;
    public GameObject[] TabIndicators;
    public GameObject[] TabSignals;

    /// <summary>
    /// Each entry is a title and a description joined by '*', which SelectTab splits into its two
    /// text fields.
    /// </summary>
    private string[] PanelDescriptions = new string[] {
      "Clicker Minions*These Minions grant autocollect and different bonuses to the owner Clicker Game.",
      "Free Agents*These Minions affect global statuses or have special skills. Don't belong to any specific Clicker Game.",
      "Prestige Minions*Like Free Agents but more exclusives. You can acquired them doing Prestiges.",
    };

    private Vector3 InitRowPos = new Vector3(0.31f, -0.12f, 0f);

    int CurrentShowType = 0;
    int CurrentTabIndex = 0;

    /// <summary>
    /// Seconds left before Update_CheckStatus next rescans; it starts at 4, which delays the first
    /// scan.
    /// </summary>
    private double NextTimeToCheckStatus = 4;

    public bool SignalNewActivated = false;
    bool[] SignalPerTabActivated = null;
    void Awake()
    {
        Instance = this;
    }
    public void InitializeLists()
    {
        //comprovamos si tantos minions como creados, y los creamos si no
        All_Minion_Rows = new List<OneMinionRowExtended>();
        SortedListOfMinions = new List<OneMinionRowExtended>();

        // The loop starts at 1, so it adds one fewer clone than there are minions; the GetChild
        // calls below rely on the container already holding one row as child 0.
        for (int i = 1; i < GameLogic.Instance.AllMinions.Count; i++)
        {
            OneMinionRowExtended minionInstance = Instantiate(preMinionRow) as OneMinionRowExtended;
            minionInstance.transform.SetParent(Container_Minions.transform);
            minionInstance.transform.localPosition = preMinionRow.transform.localPosition;
        }

        int countIndex = 0;
        foreach (OneMinionGame m in GameLogic.Instance.AllMinions)
        {
            // Rows are matched to minions by child position, so minion k gets child k.
            OneMinionRowExtended mRow = Container_Minions.transform.GetChild(countIndex).GetComponent<OneMinionRowExtended>();

            mRow.SetMyMinion(m);
            All_Minion_Rows.Add(mRow);
            SortedListOfMinions.Add(mRow);

            countIndex++;
        }

        //desactivamos los que no son necesarios:
        for (int i = countIndex; i < Container_Minions.transform.childCount; i++)
        {

            Container_Minions.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public override void Show(bool WithTween = true)
    {
        base.Show(true);

        GenericSignal.AllGameSignal[GenericSignal.TYPE.PANEL_MINIONS].Hide();
        // Restores the show type that OnClick_ShowType stored, so the filter choice persists
        // between sessions.
        CurrentShowType = PlayerPrefs.GetInt("MinionSortType");
        UpdateBtnText_ShowType();



        PlayFabManager.Instance.LogEvent("OPENPANEL_MINIONS", null, false);

        // Clears the tab badges; SelectTab then forces a status check that sets them again.
        for (int i = 0; i < 3; i++)
        {
            TabSignals[i].SetActive(false);
        }
        SelectTab(0);
    }

    public void Update_CheckStatus(bool ForceCheck = false)
    {
        // Counts down once per call, so this needs calling every frame for the timer to track real
        // time.
        NextTimeToCheckStatus -= Time.deltaTime;
        if (ForceCheck)
        {
            NextTimeToCheckStatus = 0;
        }
        if (NextTimeToCheckStatus > 0)
        {
            return;
        }
        // Picks the next interval at random from 1.0 to 2.3 seconds before rescanning.
        NextTimeToCheckStatus = Random.Range(1.0f, 2.3f);

        if (SignalPerTabActivated == null)
        {
            SignalPerTabActivated = new bool[3];
        }

        SignalNewActivated = false;
        SignalPerTabActivated[0] = false;
        SignalPerTabActivated[1] = false;
        SignalPerTabActivated[2] = false;

        for (int j = 0; j < All_Minion_Rows.Count; j++)
        {
            OneMinionRowExtended mRow = All_Minion_Rows[j];
            OneMinionGame m = All_Minion_Rows[j].MyMinion;

            if (m.Unlocked)
            {
                continue;
            }

            bool CanUnlock = m.MoneyIsEnoughToUpgrade();
            SignalNewActivated = SignalNewActivated || CanUnlock; 

            // When the panel is closed, the first affordable minion is enough to show the global
            // signal, and the scan stops without updating the tab badges.
            if (SignalNewActivated && !gameObject.activeSelf)
            {
                GenericSignal.AllGameSignal[GenericSignal.TYPE.PANEL_MINIONS].Show();
                return;
            }

            // Badge tabs: CLICKER_BASE goes to tab 0, other non-FRAGMENTS costs to tab 1, FRAGMENTS
            // to tab 2.
            if (m.MyType == OneMinionGame.MinionType.CLICKER_BASE)
            {
                SignalPerTabActivated[0] = SignalPerTabActivated[0] || CanUnlock;
            }
            else
            if (m.MyMoneyType != OneMinionGame.MoneyType.FRAGMENTS)
            {
                SignalPerTabActivated[1] = SignalPerTabActivated[1] || CanUnlock;
            }
            else
            {
                SignalPerTabActivated[2] = SignalPerTabActivated[2] || CanUnlock;
            }
        }

        if (SignalNewActivated)
        {
            GenericSignal.AllGameSignal[GenericSignal.TYPE.PANEL_MINIONS].Show();
        }
        else
        {
            GenericSignal.AllGameSignal[GenericSignal.TYPE.PANEL_MINIONS].Hide();
        }

        // Uses ToolBox.GameObject_SetActive on each badge, so all three reflect this scan.
        for (int i = 0; i < 3; i++)
        {
            ToolBox.GameObject_SetActive(TabSignals[i], SignalPerTabActivated[i]);
        }
    }

    public void CheckReload()
    {
        // Only the "hide acquired" mode depends on unlock state, so only that mode needs the list
        // filtered again after an unlock.
        if (CurrentShowType == 1)
        {
            UpdateList();
        }
        Update_CheckStatus(ForceCheck: true);
    }

    /*
	 * EVENTS
	 */
    public void ShowPanelNumber(tk2dUIItem fromBTN)
    {
        // The button's name carries the tab number after an underscore, e.g. a name ending "_2"
        // selects tab 2.
        string[] cmds = fromBTN.gameObject.name.Split('_');
        int index = int.Parse(cmds[1]);
        SelectTab(index);
    }

    private void SelectTab(int Index)
    {
        // Forced so the tab badges are current whenever a tab opens.
        Update_CheckStatus(ForceCheck: true);

        CurrentTabIndex = Index;

        for (int i = 0; i < 3; i++)
        {
            TabIndicators[i].SetActive(i == Index);
        }

        txtTitleTab.text = PanelDescriptions[Index].Split('*')[0];
        txtDescriptionTab.text = PanelDescriptions[Index].Split('*')[1];

        UpdateList();

        // Resets the scroll content's vertical offset to 0, so each tab opens scrolled to the top.
        ScrolleableArea.contentContainer.transform.transform.localPosition = new Vector3(ScrolleableArea.contentContainer.transform.transform.localPosition.x, 0, ScrolleableArea.contentContainer.transform.localPosition.z);
    }

    public void OnClick_ShowType()
    {
        // Cycles between 0 (show all) and 1 (hide acquired).
        CurrentShowType++;
        if (CurrentShowType > 1)
        {
            CurrentShowType = 0;
        }
        PlayerPrefs.SetInt("MinionSortType", CurrentShowType);
        UpdateBtnText_ShowType();
        SelectTab(CurrentTabIndex);
        UpdateList();
    }

    void UpdateBtnText_ShowType()
    {
        switch (CurrentShowType)
        {
            case 0:
                txtShowTypeBTN.text = "Show All";
                break;
            case 1:
                txtShowTypeBTN.text = "Hide Adquired";
                break;

        }
    }

    /*
	 * LISTS
	 */
    public void UpdateList()
    {
        int CountShow = 0;
        // A row stays active only if it passes every filter for the current tab; each rejected row
        // is hidden and skipped.
        foreach (OneMinionRowExtended mRow in All_Minion_Rows)
        {
            OneMinionGame minion = mRow.MyMinion;
            if (CurrentShowType == 1 && minion.Unlocked)
            {
                mRow.gameObject.SetActive(false);
                continue;
            }

            if (CurrentTabIndex == 0)
            {
                if (minion.MyType != OneMinionGame.MinionType.CLICKER_BASE)
                {
                    mRow.gameObject.SetActive(false);
                    continue;
                }
                // Clicker minions appear only up to one clicker beyond those unlocked; e.g. with 3
                // unlocked, clickers with IDs 1 to 4 are listed.
                if (int.Parse(minion.MyClickerGame.ID) > GameLogic.Instance.QtyClickersUnlocked + 1)
                {
                    mRow.gameObject.SetActive(false);
                    continue;
                }
            }
            if (CurrentTabIndex == 1)
            {
                // Tab 1 shows minions that need no prestige and are not CLICKER_BASE; tab 2 shows
                // those that need prestige.
                if (minion.PrestigesCost_Required > 0 || minion.MyType == OneMinionGame.MinionType.CLICKER_BASE)
                {
                    mRow.gameObject.SetActive(false);
                    continue;
                }
            }
            if (CurrentTabIndex == 2)
            {
                if (minion.PrestigesCost_Required <= 0)
                {
                    mRow.gameObject.SetActive(false);
                    continue;
                }
            }

            CountShow++;
            mRow.gameObject.SetActive(true);

        }
        // Each visible row takes 0.92 units of scroll length, so 10 rows give 9.2.
        ScrolleableArea.ContentLength = CountShow * 0.92f;

        // Sorting runs after filtering and covers hidden rows too, since it reorders all siblings.
        SortListByCost();

        CheckList();
    }

    void CheckList()
    {
        int Count = 0;
        foreach (OneMinionRowExtended ucrow in All_Minion_Rows)
        {
            if (ucrow.gameObject.activeSelf)
            {
                Count++;
            }
        }
    }


    void SortListByCost()
    {
        // Clicker minions whose clicker is unlocked come before those whose clicker is locked; any
        // positive return places first after second. Money-cost minions then precede prestige-cost
        // minions. Within each group they are ordered by ascending cost, and other pairs compare
        // as equal.
        SortedListOfMinions.Sort(delegate (OneMinionRowExtended first, OneMinionRowExtended second)
        {
            //primero clickergames desbloqueados
            if (first.MyMinion.MyType == OneMinionGame.MinionType.CLICKER_BASE && second.MyMinion.MyType == OneMinionGame.MinionType.CLICKER_BASE)
            {
                if (first.MyMinion.MyClickerGame.Locked == false && second.MyMinion.MyClickerGame.Locked == true)
                {
                    return -1;
                }
                else if (first.MyMinion.MyClickerGame.Locked == true && second.MyMinion.MyClickerGame.Locked == false)
                {
                    return 11;
                }
            }

            if (first.MyMinion.MoneyCost.Value > 0 && second.MyMinion.PrestigesCost_Required > 0)
            {
                return -1;
            }
            else
            if (first.MyMinion.PrestigesCost_Required > 0 && second.MyMinion.MoneyCost.Value > 0)
            {
                return 1;
            }

            if (first.MyMinion.MoneyCost.Value > 0 && second.MyMinion.MoneyCost.Value > 0)
            {
                return first.MyMinion.MoneyCost.Value.CompareTo(second.MyMinion.MoneyCost.Value);
            }
            else 
            if (first.MyMinion.PrestigesCost_Required > 0 && second.MyMinion.PrestigesCost_Required > 0)
            {
                return first.MyMinion.PrestigesCost_Required.CompareTo(second.MyMinion.PrestigesCost_Required);
            }

            return 0;
        });
        // Writes the sorted order into the hierarchy, which sets the rows' on-screen order.
        for (int wh = 0; wh < SortedListOfMinions.Count; wh++)
        {
            SortedListOfMinions[wh].transform.SetSiblingIndex(wh);
        }
    }

}
