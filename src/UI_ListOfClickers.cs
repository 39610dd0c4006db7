/*
 * Builds the list of clicker entries and shows only as many as the player has unlocked. Awake
 * clones the prefab 17 times into t_Cont_Clickers and collects the container's children after the
 * first. Update reapplies visibility and scroll length when GameLogic's unlocked count changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_ListOfClickers : MonoBehaviour
{
    public bool Completed = false;
    public OneClickerGame prefabOneClicker;
    public static UI_ListOfClickers Instance;

    public Transform t_ReferenceToBlockBuys;
    public Transform t_ReferenceToBlockBuys_Bottom;
    public Transform t_Cont_Clickers;
    public tk2dUIScrollableArea scroll_tk_Clickers;
    public List<OneClickerGame> List_of_Clickers;
    int QtyUnlocked;
    
    // Use this for initialization
    void Awake()
    {
        // Starting at -1 makes the first Update refresh whenever the unlocked count is not -1.
        QtyUnlocked = -1;
        OneClickerGame RefPiece = prefabOneClicker;
        for (int i = 0; i < 17; i++)
        {
            OneClickerGame GO_Piece = (OneClickerGame)GameObject.Instantiate(RefPiece);
            GO_Piece.transform.parent = this.t_Cont_Clickers.transform;
            GO_Piece.transform.localPosition = RefPiece.transform.localPosition;
            GO_Piece.transform.localScale = Vector3.one;
        }

        List_of_Clickers = new List<OneClickerGame>();
        // The index starts at 1, so child 0 of the container is left out of List_of_Clickers.
        for (int i = 1; i < t_Cont_Clickers.childCount; i++)
        {
            List_of_Clickers.Add(t_Cont_Clickers.GetChild(i).GetComponent<OneClickerGame>());
        }
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        int prevQty = QtyUnlocked;
        QtyUnlocked = GameLogic.Instance.QtyClickersUnlocked;
        // A count of 0 refreshes every frame.
        if (prevQty != QtyUnlocked || QtyUnlocked == 0)
        {
            for (int i = 0; i < List_of_Clickers.Count; i++)
            {
                // Entries up to and including the count stay active. For example, QtyUnlocked 3
                // shows entries 0–3 and sets ContentLength to 3 × 5.7 + 4 = 21.1.
                List_of_Clickers[i].gameObject.SetActive(i <= QtyUnlocked);
            }

            scroll_tk_Clickers.ContentLength = this.QtyUnlocked * 5.7f + 4.0f;
        }
    }
}
