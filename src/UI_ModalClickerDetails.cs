/*
 * Fills a popup with one clicker's details: avatar, name, description, level, earnings, special
 * skill, minion rows and its list of level boosts. ShowClickerGame opens the popup, stores the
 * clicker in MyCurrentClickerGame, fills everything once and logs an opening event to PlayFab;
 * Update_Info_Boost_Lines then builds one line per boost. After that, Update keeps only the level
 * and earnings live each frame, and the more-info and skill buttons reuse the stored clicker.
 */
using Smart.Numeric;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class UI_ModalClickerDetails : UI_PopupModal
{
    public tk2dSprite spAvatar;

    public TextMeshPro txtClickerName;
    public TextMeshPro txtClickerDescription;
    public TextMeshPro txtCurrentLevel;
    public TextMeshPro txtCurrentEarnings;

    public tk2dSprite[] SpritesToChangeByColor;
    public OneMinionRow[] TheMinionRows;
    /// <summary>
    /// Stays null until a clicker is first shown; Update and both info buttons depend on it.
    /// </summary>
    public OneClickerGame MyCurrentClickerGame;

    public tk2dSprite spSpecialSkillIcon;
    public TextMeshPro txtPowerUpName;
    public TextMeshPro txtPowerUpDescription;

    public Oneclicker_MoreInfo PopUp_MoreInfo;


    public One_ClickerBoost_Line[] Boost_Info_Lines;


    bool FirstTimeEverOpeningThisWindow;

    private void Awake()
    {
    }

    public void ShowClickerGame(OneClickerGame Clicker)
    {
        Show(false);

        TutorialManager.Instance.ShowTutorial_ClickerPopUp();



        MyCurrentClickerGame = Clicker;
        spAvatar.SetSprite("Avatar_" + Clicker.AvatarImage + "Big");
        txtClickerName.text = Clicker.ClickerName;
        // Asterisks in the source text act as line breaks.
        txtClickerDescription.text = Clicker.Description.Replace('*', '\n');
        txtCurrentLevel.text = Clicker.LevelOwned.ToString();
        // Copies the text already shown on the clicker's own profits label rather than recomputing
        // the earnings.
        txtCurrentEarnings.text = Clicker.txt_Profits.text;



        txtPowerUpName.text = MyCurrentClickerGame.SpecialSkillName;

        // A skill named NONE gets the generic empty icon; any other skill uses the icon named
        // after the avatar.
        if (MyCurrentClickerGame.SpecialSkillName == "NONE")
        {
            spSpecialSkillIcon.SetSprite("SkillIco_None");
        }
        else
        {
            spSpecialSkillIcon.SetSprite("SkillIco_" + MyCurrentClickerGame.AvatarImage);
        }

        // While the skill is still locked, the description slot shows what is needed to unlock it
        // instead.
        if (ClickerSkillsManager.Instance.SkillsByClicker[MyCurrentClickerGame].IsUnlocked)
        {
            txtPowerUpDescription.text = MyCurrentClickerGame.SpecialSkillDescription.Replace("*", "\n");
        }
        else
        {
            txtPowerUpDescription.text = ClickerSkillsManager.Instance.SkillsByClicker[MyCurrentClickerGame].txtRequirementDescription;
        }

        foreach (var sp in SpritesToChangeByColor)
        {
            sp.color = MyCurrentClickerGame.StyleColor;
        }




        // Rows are matched to minions by index, so TheMinionRows needs at least as many entries as
        // the clicker has minions. Any extra rows keep whatever they showed before.
        for (int i = 0; i < Clicker.AllMinions.Count; i++)
        {
            TheMinionRows[i].SetMyMinion(Clicker.AllMinions[i]);
        }




        Dictionary<string, object> Event = new Dictionary<string, object>
        {
            { "Clicker", Clicker.ClickerName }
        };
        PlayFabManager.Instance.LogEvent("CLICKER_OPENED", Event, false);


        this.Update_Info_Boost_Lines();
    }

    private void Update_Info_Boost_Lines()
    {

        // Lines beyond the number of generic boost values are hidden, so the length of the boost
        // data, not the size of the array, decides how many lines appear.
        for (int i = 0; i < Boost_Info_Lines.Length; i++)
        {
            if (i >= ClickersBoost_Data.Generic_Values.Length)
            {
                Boost_Info_Lines[i].gameObject.SetActive(false);
                continue;
            }

            //Texto en si.
            string texto = "Level " + ClickersBoost_Data.LevelBoosts[i + 1].ToString() + " - ";
            var boosDataTemp = ClickersBoost_Data.Instance.GetBoostData_ForClicker(MyCurrentClickerGame, i);

            // A null or empty long description falls back to the clicker's own generated boost
            // text.
            if (boosDataTemp.DescriptionLong != null && boosDataTemp.DescriptionLong.Length > 0)
            {
                texto += boosDataTemp.DescriptionLong;
            }
            else
            {
                texto += MyCurrentClickerGame.Get_String_For_Boost(i);
            }

            Boost_Info_Lines[i].txt_BoostDescription.text = texto;


            //icono
            string icono = string.Empty;
            // Boosts for a single clicker use sprites named after its avatar, while global boosts
            // share the All icon. A type not listed here leaves the icon name empty.
            switch (boosDataTemp.Type)
            {
                case EBOOST_TYPE.SKILL_MULTIPLIER:
                    icono = "SkillIco_" + MyCurrentClickerGame.AvatarImage;
                    break;

                case EBOOST_TYPE.TAP_POWER:
                    icono = "IconNotifyProfits_Tap";
                    break;

                case EBOOST_TYPE.THIS_CLICKER_PROFITS:
                    icono = "IconNotifyProfits_" + MyCurrentClickerGame.AvatarImage;
                    break;

                case EBOOST_TYPE.THIS_CLICKER_SPEED:
                    icono = "IconNotifyProfits_" + MyCurrentClickerGame.AvatarImage;
                    break;

                case EBOOST_TYPE.ALL_CLICKERS_SPEED:
                    icono = "IconNotifyProfits_All";
                    break;

                case EBOOST_TYPE.ALL_CLICKERS_PROFITS:
                    icono = "IconNotifyProfits_All";
                    break;

                case EBOOST_TYPE.ASCENSION:
                    icono = "IconNotifyProfits_All";
                    break;
            }
            Boost_Info_Lines[i].ico_Boost.SetSprite(icono);

            ///descikmar si ya se completó.
            Boost_Info_Lines[i].ico_Check.gameObject.SetActive(MyCurrentClickerGame.Qty_Boosts_Done >= i + 1);
        }
    }

    private void Update()
    {
        if (null == MyCurrentClickerGame) return;

        // Refreshes every frame. This format adds a "Level: " prefix that the first fill in
        // ShowClickerGame does not use, so that first text is replaced on the next frame.
        txtCurrentLevel.text = "Level: " + MyCurrentClickerGame.LevelOwned.ToString();
        txtCurrentEarnings.text = MyCurrentClickerGame.txt_Profits.text;
    }

    public void ShowMoreInfoPopUp()
    {
        // Hands the stored clicker to the more-info popup before activating it, so the popup shows
        // this same clicker.
        PopUp_MoreInfo.MyClicker = MyCurrentClickerGame;
        PopUp_MoreInfo.gameObject.SetActive(true);
    }

    public void ShowPowerUpInfo()
    {
        ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyCurrentClickerGame, false);
    }
}
