/*
 * Confirming opens the circus through the UI manager, then hides this modal.
 */
using UnityEngine;

public class UI_Modal_OpenCircus : UI_ModalWithContainer
{
    public void OnClick_Confirm()
    {
        UI_Manager.Instance.Open_Circus();
        this.Hide();
    }

}
