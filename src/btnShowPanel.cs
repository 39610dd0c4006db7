/*
 * A tab button for one panel type. Clicking it toggles that panel, and while its panel is current
 * the tab background is drawn taller.
 */
using UnityEngine;

public class btnShowPanel : MonoBehaviour {
    public EPanelType PanelType;
    public GameObject NewSignal;
    public tk2dSlicedSprite TabBackground;

    private BoxCollider Coll;
    private Vector2 Original_Dimensions;

    void Start()
    {
        Coll = base.GetComponent<BoxCollider>();
        ToolBox.EnableCollider_IfDisabled(Coll);
        // The starting size is saved so Update can restore it when this tab stops being current.
        Original_Dimensions = TabBackground.dimensions;
    }

    void OnClick()
    {
        Debug.Log("- Show Panel : " + PanelType.ToString());

        // Clicking the tab of the panel already open hides that panel instead of showing it again.
        if (UI_Manager.Instance.CurrentPanelType == PanelType)
            UI_Manager.Instance.CurrentPanel.Hide();
        else
            UI_Manager.Instance.ShowPanel(PanelType);
    }

    void Update()
    {
        if (UI_Manager.Instance.CurrentPanelType == PanelType)
        {
            // The active tab keeps its width and is stretched to a height of 150.
            TabBackground.dimensions = new Vector2(TabBackground.dimensions.x, 150f);
        }
        else
            TabBackground.dimensions = Original_Dimensions;
    }
}
