/*
 * Toggles the Nats icon with a saved flag that defaults to on. On enable, the flag sets the check
 * sprite, the label and the icon's sprite.
 */
using UnityEngine;

public class btnNatsOnOff : MonoBehaviour
{
    public GameObject goCheckSP;
    public TMPro.TextMeshPro txtLabel;
    private bool NatsEnabled = false;

    public tk2dSlicedSprite NatsSprite;

    void OnEnable()
    {
        NatsEnabled = PlayerPrefs.GetInt("NatsEnabled", 1) == 1 ? true : false;
        goCheckSP.SetActive(NatsEnabled);
        txtLabel.text = (NatsEnabled ? "Nats On" : "Nats Off");


        NatsSprite.SetSprite(NatsEnabled ? "Icon_Ad 1" : "Icon_Ad_Off");
    }
    void OnClick()
    {
        NatsEnabled = !NatsEnabled;
        PlayerPrefs.SetInt("NatsEnabled", NatsEnabled == true ? 1 : 0);
        goCheckSP.SetActive(NatsEnabled);
        txtLabel.text = (NatsEnabled ? "Nats On" : "Nats Off");


        NatsSprite.SetSprite(NatsEnabled ? "Icon_Ad 1" : "Icon_Ad_Off");

        // On click the icon controller is told to move the icon in or out, and then it receives
        // the new flag; enabling this button changes neither.
        if (NatsEnabled)
            NatsIconController.Instance.CallNatsIn();
        else
            NatsIconController.Instance.CallNatsOut();

        NatsIconController.Instance.NatsEnabled = NatsEnabled;
    }
}
