/*
 * Prestige confirmation popup. While the container is visible, Update recomputes the new
 * multiplier and the power cards to grant every frame, and caches both in fields; it also computes
 * team points when a team is selected after at least one prestige. TryPrestige passes those cached
 * values to GameLogic.Prestige, so they are only as fresh as the last Update. A rewarded ad sets
 * DuplicateMultiplier, which feeds into the multiplier calculation.
 */
using GooglePlayGames.BasicApi.Multiplayer;
using PlayFab.AdminModels;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UI_ModalPrestige : UI_ModalWithContainer
{
    public TextMeshPro txtNextMultiplier;
    public GameObject BTN_DupMultiplier;
    public GameObject goAdBoosted_Multiplier;

    /// <summary>
    /// Shared scratch Currency: each use sets Value and calls Rebase before GetString.
    /// </summary>
    Currency TempCurrency;
    double NewPrestigeMultiplier;

    /// <summary>
    /// Set to true only by a successful ad callback, and to false only in Awake.
    /// </summary>
    bool DuplicateMultiplier;

    public GameObject containerTeamStuff;
    public tk2dSprite spTeamAvatar;
    public TextMeshPro txtTeamPoints;
    public TextMeshPro txtQtyPowerCard_Common;
    public TextMeshPro txtQtyPowerCard_Gold;

    public GameObject spRotatingDetail;
    public GameObject spCharacterDetail;





    public static double MULTIPLIER_BOOST_WITH_AD = 1.3d;

    int QtyCardsCommon;
    int QtyCardsGold;

    private void Awake()
    {
        DuplicateMultiplier = false;
    }

    public override void Show(bool WithTween = true)
    {
        base.Show();


        //efecto trucheo del personaje
        TutorialManager.Instance.ShowTutorial_PrestigePopUp();

        spRotatingDetail.SetActive(false);
        spCharacterDetail.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // Show sets the starting state itself, so the character is already small during the
        // half-second wait before the tween begins.
        StartCoroutine("EffectTopDetails");
    }

    /// <summary>
    /// After 0.5 s the character scales from 0.1 to 2.2 over 0.8 s. The rotating detail appears 0.6
    /// s after that, before the tween has finished.
    /// </summary>
    IEnumerator EffectTopDetails()
    {
        yield return new WaitForSeconds(0.5f);
        {
            spRotatingDetail.SetActive(false);
            spCharacterDetail.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            iTween.ScaleTo(spCharacterDetail, iTween.Hash("x", 2.2f, "y", 2.2f, "time", 0.8f));

            yield return new WaitForSeconds(0.6f);
            spRotatingDetail.SetActive(true);
        }
    }

    public void Update()
    {
        if (!Container.activeSelf) return;
        if (null == TempCurrency) TempCurrency = new Currency();


        goAdBoosted_Multiplier.SetActive(DuplicateMultiplier);
        BTN_DupMultiplier.SetActive(!DuplicateMultiplier);


        // The flag is passed every frame, so the text updates on the first frame after the ad
        // succeeds.
        NewPrestigeMultiplier = PrestigeManager.Instance.CalculateNewPrestigeMultiplier(DuplicateMultiplier);

        TempCurrency.Value = PrestigeManager.Instance.Multiplier_Profit; TempCurrency.Rebase();
        string _actual = TempCurrency.GetString();

        TempCurrency.Value = NewPrestigeMultiplier; TempCurrency.Rebase();
        string _Despues = TempCurrency.GetString();

        this.txtNextMultiplier.text = _actual + " -> " + _Despues;

        //calculo de la cantidad de cartas a otorgar

        PrestigeManager.Instance.CalculateEarningCards(ref QtyCardsCommon, ref QtyCardsGold);
        // CalculateEarningCards writes the card counts into these fields by reference, and
        // TryPrestige reuses them.
        this.txtQtyPowerCard_Common.text = "x" + QtyCardsCommon.ToString();
        this.txtQtyPowerCard_Gold.text = "x" + QtyCardsGold.ToString();


        // A team id of -1 means no team is selected. The team block also stays hidden before the
        // first prestige.
        if (TeamsManager.Instance.LastSelectedTeam == -1 || PrestigeManager.Instance.PrestigesQty < 1)
        {
            ToolBox.GameObject_Disable(containerTeamStuff);
        }
        else
        {
            ToolBox.GameObject_Enable(containerTeamStuff);
            double TeamPointsGained = PrestigeManager.Instance.CalculatePrestige_PointsForTeam();
            TempCurrency.Value = TeamPointsGained;
            TempCurrency.Rebase();
            this.txtTeamPoints.text = TempCurrency.GetIntStringFor10KOrLess();
            this.spTeamAvatar.SetSprite(TeamsManager.Instance.GetSelectedTeamInfo().AvatarImage);
        }

    }


    public void TryPrestige()
    {
        double PointsTeam = 0;

        // Uses the same condition as the team block in Update, so team points are granted only
        // when they were shown.
        if (TeamsManager.Instance.LastSelectedTeam != -1 && PrestigeManager.Instance.PrestigesQty > 0)
        {
            PointsTeam = PrestigeManager.Instance.CalculatePrestige_PointsForTeam();
        }

        GameLogic.Instance.Prestige(this.NewPrestigeMultiplier, PointsTeam, this.QtyCardsCommon, this.QtyCardsGold);

        // Closes this popup first and then the panel behind it.
        this.Hide();
        UI_Manager.Instance.CurrentPanel.Hide();
    }

    public void OnClick_DuplicateMultiplier()
    {
        // The handler unsubscribes itself on the first finish event, whether or not the ad
        // succeeded.
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed += OnAdWatched_DuplicateMultiplier;
        AdsManager.Instance.ShowAdRewarded("PRESTGE_MORE_MULTIPLIER");
    }

    void OnAdWatched_DuplicateMultiplier(bool Succeed, string Type)
    {
        GlobalEventsDispatcher.Instance.On_RewardedAd_Fisnihed -= OnAdWatched_DuplicateMultiplier;
        if (Succeed)
        {
            this.DuplicateMultiplier = true;
        }
    }
}
