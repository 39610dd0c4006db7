/*
 * Toggles notifications with a saved flag stored under its own key, defaulting to on. On enable,
 * the flag sets the check sprite and label.
 */
using UnityEngine;

public class btnNotificationsOnOff : MonoBehaviour
{
    public GameObject goCheckSP;
    public TMPro.TextMeshPro txtLabel;
    private bool NotifEnabled = false;

    void OnEnable()
    {
        NotifEnabled = PlayerPrefs.GetInt("NotifEnabledBTN", 1) == 1 ? true : false;
        goCheckSP.SetActive(NotifEnabled);
        txtLabel.text =  (NotifEnabled ? "Notifications On" : "Notifications Off");

    }
    void OnClick()
    {
        NotifEnabled = !NotifEnabled;
        PlayerPrefs.SetInt("NotifEnabledBTN", NotifEnabled == true ? 1 : 0);
        goCheckSP.SetActive(NotifEnabled);
        txtLabel.text = (NotifEnabled ? "Notifications On" : "Notifications Off");


        // Only a click passes the new value to the notification manager; reading the preference on
        // enable does not.
        NotificationManager.Instance.NotificationsAreEnabled = NotifEnabled;

    }
}
