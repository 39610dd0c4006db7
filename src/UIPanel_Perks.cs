/*
 * Shows and hides the perks panel. On show it clears the panel's global signal and logs the
 * opening. On hide it also closes any open perk-upgrade confirmation dialog.
 */
using UnityEngine;

public class UIPanel_Perks : UIPanel
{
    //PEQUEÑO DIALOGO DE CONFIRMACION UPGRADE PERK
    public static GameObject Dialog_Confirmation_Perk_Current = null;

    public override void Show(bool WithTween = true)
    {
        base.Show(true);

        GenericSignal.AllGameSignal[GenericSignal.TYPE.PANEL_PERKS].Hide();

        PlayFabManager.Instance.LogEvent("OPENPANEL_PERKS", null, false);
    }
    public override void Hide()
    {
        base.Hide();
        if (null != Dialog_Confirmation_Perk_Current)
        {
            Dialog_Confirmation_Perk_Current.SetActive(false);
        }
    }
}
