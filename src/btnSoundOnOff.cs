/*
 * Toggles sound effects through TotPlayerPref's boolean storage, defaulting to on. The value is
 * read in Awake, so it loads once per object rather than on each enable.
 */
using UnityEngine;

public class btnSoundOnOff : MonoBehaviour
{
    public GameObject goCheckSP;
    public TMPro.TextMeshPro txtLabel;
    private bool SoundEnabled = false;

    void Awake()
    {
        SoundEnabled = TotPlayerPref.GetBoolean("SoundEnabled", true);
        goCheckSP.SetActive(SoundEnabled);
        txtLabel.text = (SoundEnabled ? "Sound On" : "Sound Off");
    }
    void OnClick()
    {
        SoundEnabled = !SoundEnabled;
        TotPlayerPref.SetBoolean("SoundEnabled", SoundEnabled);        
        goCheckSP.SetActive(SoundEnabled);
        txtLabel.text = (SoundEnabled ? "Sound On" : "Sound Off");

        // Only a click passes the new value to the sound manager.
        SoundManager.Instance.SoundEnabled = SoundEnabled;


    }
}
