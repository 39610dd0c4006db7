/*
 * Wipes all saved data once on devices lacking the ENFORCE_VERSION_2 marker, then on later checks
 * shows either a one-time notice about the wipe or an alpha disclaimer.
 */
using UnityEngine;

public class VersionEnforcerDeleteAll : MonoBehaviour {
    public static VersionEnforcerDeleteAll Instance;
    UI_AlphaDisclaimer Script_Disclaimers;
    void Awake()
    {
        Script_Disclaimers = GetComponent<UI_AlphaDisclaimer>();
    }

    public void Check_Enforcement()
    {

        bool Contains_Version1 = TotPlayerPref.HasKey("ENFORCE_VERSION_1");
        bool Contains_Version2 = TotPlayerPref.HasKey("ENFORCE_VERSION_2");
        bool Contains_Version3 = TotPlayerPref.HasKey("ENFORCE_VERSION_3");

        // The marker means the wipe already ran on this device.
        if (Contains_Version2)
        {
            TotPlayerPref.SetBoolean("VERSION_2_REMOVED", true);
            Debug.Log("Already Enforced Version 2");
            TotPlayerPref.SetBoolean("ENFORCE_VERSION_2", true);

            bool Contains_Version1_Removed = TotPlayerPref.HasKey("VERSION_1_REMOVED");
            if (Contains_Version1_Removed)
            {
                // The notice shows once, on the launch after the wipe.
                Script_Disclaimers.Show_Version1_Removed();
                TotPlayerPref.DeleteKey("VERSION_1_REMOVED");
            }
            else
            {
                // Returning from a prestige skips the alpha disclaimer.
                bool ComesFromPrestige = TotSaver.LoadBoolean("COMES_FROM_PRESTIGE", Encrypted: true, DefaultValue: false);
                Debug.Log(ComesFromPrestige);
                if (!ComesFromPrestige)
                {
                    Script_Disclaimers.Show_AlphaDisclaimer();
                }
            }
        }
        else
        {
            // The wipe runs before the markers are written, so it cannot erase them; the next
            // check takes the other branch and shows the removal notice once.
            TotSaver.DeleteAll();
            TotSaver.DeleteAll();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.DeleteAll();

            TotPlayerPref.SetBoolean("VERSION_1_REMOVED", true);
            TotPlayerPref.SetBoolean("ENFORCE_VERSION_2", true);
        }
    }

}
