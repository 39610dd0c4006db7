/*
 * Each frame, shows the circus button only when the circus time left has run out and the highest
 * level reached is at least 5; otherwise it hides it.
 */
using UnityEngine;

public class btn_OpenCircus : MonoBehaviour {
    public GameObject container;

    void Update()
    {
        // Until GameLogic is initialized, the container keeps whatever state it had.
        if (GameLogic.Instance.INITED == false)
            return;

        if (GameLogic.Instance.ManagerRewards.Circus_RemainingTime > 0 || GameLogic.Instance.Player_MaxLevelReached < 5)
        {
            ToolBox.GameObject_SetActive(this.container, false);
            return;
        }

        ToolBox.GameObject_SetActive(this.container, true);
    }

    public void OnClick()
    {
        UI_Manager.Instance.Open_Circus();
    }
}
