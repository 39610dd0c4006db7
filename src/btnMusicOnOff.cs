/*
 * Toggles background music with a saved flag that defaults to on when absent. The flag sets the
 * check sprite and label whenever the object is enabled.
 */
using UnityEngine;

public class btnMusicOnOff : MonoBehaviour
{
    public GameObject goCheckSP;
    public TMPro.TextMeshPro txtLabel;
    private bool MusicEnabled = false;

    void OnEnable()
    {
        MusicEnabled = PlayerPrefs.GetInt("MusicEnabled", 1) == 1 ? true : false;
        goCheckSP.SetActive(MusicEnabled);
        txtLabel.text = (MusicEnabled ? "Music On" : "Music Off");
    }
    void OnClick()
    {
        MusicEnabled = !MusicEnabled;
        PlayerPrefs.SetInt("MusicEnabled", MusicEnabled == true ? 1 : 0);
        goCheckSP.SetActive(MusicEnabled);
        txtLabel.text = (MusicEnabled ? "Music On" : "Music Off");


        // The music is applied only on click, by enabling or disabling the AudioSource on the main
        // camera; OnEnable only updates the visuals.
        Camera.main.gameObject.GetComponent<AudioSource>().enabled = MusicEnabled;

    }
}
