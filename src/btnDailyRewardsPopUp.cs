/*
 * Click handler that opens the daily rewards modal through its static instance.
 */
using UnityEngine;

public class btnDailyRewardsPopUp : MonoBehaviour {
    public void OnClick()
    {
        UI_ModalDailyRewards.Instance.Show();
    }
}
