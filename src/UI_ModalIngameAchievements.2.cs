/*
 * Lists every achievement in a scrollable popup. The rows are created only on the first Show and
 * kept afterwards, and Update refreshes the diamond count while the popup is visible. Awake
 * publishes the component through the static Instance field.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI.Extensions;

public class UI_ModalIngameAchievements : UI_PopupModal
{
    public static UI_ModalIngameAchievements Instance;
    public GameObject ContentContainer;
    public OneAchievementRow prefNewRow;
    public tk2dUIScrollableArea ScrollArea;
    public TextMeshPro txtTotalDiamonds;

    bool ShownAtLeastOnce;

    private void Awake()
    {
        ShownAtLeastOnce = false;
        Instance = this;
    }

    public override void Show(bool WithTween = true)
    {
        base.Show(false);
        // The flag keeps later openings from creating a second set of rows.
        if (!ShownAtLeastOnce)
        {
            Debug.Log("--> Creating Achievement Rows ");
            ShownAtLeastOnce = true;
            CreateAchievementsRows();
        }
        PlayFabManager.Instance.LogEvent("achievements_opened", null, false);
        AdsManager.Instance.ShowBanner(false);
    }

    private void CreateAchievementsRows()
    {
        int Qty = 0;
        ContentContainer.SetActive(true);


        foreach (var ach in AchievementsManager.Instance.Achievements)
        {
            var go = Instantiate(prefNewRow);
            go.MyAchievement = ach;
            go.Initialize();
            go.transform.parent = ContentContainer.transform;
            // Rows are stacked 1.1 units apart with an extra 0.35 offset. The fourth row (Qty 3)
            // sits at y = -3.3 - 0.35 = -3.65, and 20 rows give a scroll length of 22.
            go.transform.localPosition = new Vector3(0, -Qty * 1.1f, -2.1f);
            go.transform.localPosition += new Vector3(0, -0.35f, 0);
            Qty++;
        }

        ScrollArea.ContentLength = Qty * 1.1f;
    }

    public void Update()
    {
        if (!this.gameObject.activeSelf) return;

        txtTotalDiamonds.text = GameLogic.Instance.QtyDiamonds.ToString();
    }
}
