/*
 * Toggles the Spacegull with a saved flag that defaults to on. On enable, the flag sets the check
 * sprite and label.
 */
using UnityEngine;

public class btnSeagullOnOff : MonoBehaviour
{
    public GameObject goCheckSP;
    public TMPro.TextMeshPro txtLabel;
    private bool SeagullEnabled = false;

    void OnEnable()
    {
        SeagullEnabled = PlayerPrefs.GetInt("SeagullEnabled", 1) == 1 ? true : false;
        goCheckSP.SetActive(SeagullEnabled);
        txtLabel.text = (SeagullEnabled ? "Spacegull On" : "Spacegull Off");
    }
    void OnClick()
    {
        SeagullEnabled = !SeagullEnabled;
        PlayerPrefs.SetInt("SeagullEnabled", SeagullEnabled == true ? 1 : 0);
        goCheckSP.SetActive(SeagullEnabled);
        txtLabel.text = (SeagullEnabled ? "Spacegull On" : "Spacegull Off");


        // Only a click passes the new value to the animated Spacegull; reading the preference on
        // enable does not.
        AnimatedSeagull.Instance.IsPlayerEnabled = SeagullEnabled;

    }
}
