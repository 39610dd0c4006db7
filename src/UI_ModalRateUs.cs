/*
 * Rate prompt driven by a counter saved in player prefs. While the game is not rated and max level
 * is past 8, each Initialize call lowers the counter, which starts at 3, and shows the prompt when
 * it reaches zero. On a fresh install the third such call opens it. Later resets the counter to 6,
 * while Never and Rate Now stop the prompt for good.
 */
using UnityEngine;

public class UI_ModalRateUs : UI_ModalWithContainer
{
    public static UI_ModalRateUs Instance;
    bool Rated;
    int TimesAsked;

    private void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        this.Hide();


        Rated = TotPlayerPref.GetBoolean("Rated", false);
        TimesAsked = TotPlayerPref.GetInt("RatedTimesAsked", 3);
        if (!Rated)
        {
            if (GameLogic.Instance.Player_MaxLevelReached > 8)
            {
                TimesAsked -= 1;
                TotPlayerPref.SetInt("RatedTimesAsked", TimesAsked);
                if (TimesAsked <= 0)
                {
                    TryPopup();
                }
            }
        }
    }


    void TryPopup()
    {
        this.Show(false);
    }

    public void OnClick_Never()
    {
        PlayFabManager.Instance.LogEvent("Rate_Never");
        Rated = true;
        TotPlayerPref.SetBoolean("Rated", true);
        this.Hide();
    }

    public void OnClick_Later()
    {
        PlayFabManager.Instance.LogEvent("Rate_Later");
        // Six more qualifying Initialize calls must pass before the prompt appears again.
        TimesAsked = 6;
        TotPlayerPref.SetInt("RatedTimesAsked", TimesAsked);
        this.Hide();
    }

    public void OnClick_RateNow()
    {
        Rated = true;
        TotPlayerPref.SetBoolean("Rated", true);
        PlayFabManager.Instance.LogEvent("Rate_Accepted");

        // Opens the game's store page, then closes the prompt.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanviza.theidlemasterofclickers");
        this.Hide();
    }
}
