/*
 * Tracks each timed reward the player holds as a remaining-time field in seconds, most paired with
 * a multiplier, plus a fixed ten-entry daily reward list. Init builds the list and sets defaults,
 * LoadData and SaveData move most fields to and from TotSaver under fixed keys, and Update counts
 * each remaining-time field down by the frame delta, clamping at zero. UpdateMultipliers and
 * GetTapMultiplier then check which timers are still above zero to scale the caller's speed,
 * profit, cost and tap values. The grant methods overwrite a timer instead of adding to it, so a
 * repeat grant restarts the duration rather than stacking it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;



/// <summary>
/// A plain class rather than a MonoBehaviour, so Update and Init run only when an owner calls them.
/// </summary>
public class RewardsManager
{
	//Lista de recompensas diarias
	private List<DailyRewardType> DailyRewardsByDay;

	//Buff de nats
	public double TimeForDailyEnableToCollect;
	/// <summary>
	/// Seconds left on each ad buff; zero means inactive, and HasPending_Nats_Boost treats zero or
	/// below as free to claim.
	/// </summary>
	public double NatsBuff_Profit_RemainingTime;
	public double NatsBuff_Time_RemainingTime;
	public double NatsBuff_Costs_RemainingTime;

	//Contador de dias de juego
	public int DaysPlayed;
	public double ThisDaySeconds;

	
	//Multiplicadores de PowerCards
	public double CardMultiplier_Costs;
	/// <summary>
	/// Persisted under keys with a Rew prefix that differs from the field names; Init sets both to
	/// 1.
	/// </summary>
	public double CardMultiplier_Profits;
	/// <summary>
	/// Rebuilt from scratch on every UpdateMultipliers call, so values written here from outside
	/// are lost on the next call.
	/// </summary>
	public double CurrentAds_ProfitMultiplier;
	public double CurrentAds_TimeMultiplier;
	public double CurrentAds_CostMultiplier;

	//Perks multiplicadores
	public double Perk_24hs_x2_RemainTime = 0;
	public double Perk_24hs_x4_RemainTime = 0;
	public double Perk_24hs_x7_RemainTime = 0;
	public double Perk_Rain24hs_RemainTime = 0;
	public double Perk_Rain72hs_RemainTime = 0;
	public double Perk_Rain250hs_RemainTime = 0;
	public double Perk_Hold_TapPower_1hs_Time = 0;

	/// <summary>
	/// Set to 86400 by ActivateDoubleBoost_DailyRewards, and doubles profit while above zero.
	/// </summary>
	public double DailyReward_x2_RemainTime = 0;


	public double AdSeagull_BoostProfitTime = 0;
	/// <summary>
	/// Ad seagull fields are not saved or loaded here, so only Init and direct writes change them.
	/// </summary>
	public double AdSeagull_BoostProfitMultiplier = 1;

	public double AdSeagull_TapPowerTime = 0;
	public double AdSeagull_TapPowerMultiplier = 1;


	//Multiplicadores que vienen de minijuegos
	//Circus Multiplier
	public double Circus_RemainingTime = 0;
	/// <summary>
	/// The multiplier is applied only while Circus_RemainingTime is above zero, so a stale value
	/// left after expiry has no effect.
	/// </summary>
	public double Circus_Multiplier = 1;

	//Loopy Rouds Mult
	public double LoopyRoads_RemainingTime = 0;
	public double LoopyRoads_Multiplier = 1;
	/// <summary>
	/// Read from TotPlayerPref in LoadData and never written by SaveData.
	/// </summary>
	public double LoopyRoads_ScoreBest = 0;

	//Flappy
	public double Flappy_RemainingTime = 0;
	/// <summary>
	/// Update sets the multiplier back to 1 and the best score to 0 once the timer runs out.
	/// </summary>
	public double Flappy_Multiplier = 1;
	public double Flappy_ScoreBest = 0;


	//Recompensa de torneos
	public double TournamentNatsBoost_Duration = 0;
	/// <summary>
	/// Update counts the duration down, and both values are persisted.
	/// </summary>
	public double TournamentNatsBoost_Value = 1;  //Si es 1 no hay que aplicar el boost 



	

	/// <summary>
	/// Removes stored keys only; the in-memory fields keep their values, so a SaveData call
	/// afterwards writes them back. The LoopHighScore entry in TotPlayerPref is not removed.
	/// </summary>
	public void DeleteData()
	{
		//Para el reset
		TotSaver.DeleteKey("NatsBuff_Profit_RemainingTime");
		TotSaver.DeleteKey("NatsBuff_Time_RemainingTime");
		TotSaver.DeleteKey("NatsBuff_Costs_RemainingTime");

		TotSaver.DeleteKey("RewCardMultiplier_Costs");
		TotSaver.DeleteKey("RewCardMultiplier_Profits");

		TotSaver.DeleteKey("Perk_24hs_x2_RemainTime");
		TotSaver.DeleteKey("Perk_24hs_x4_RemainTime");
		TotSaver.DeleteKey("Perk_24hs_x7_RemainTime");
		TotSaver.DeleteKey("Perk_Rain24hs_RemainTime");
		TotSaver.DeleteKey("Perk_Rain72hs_RemainTime");
		TotSaver.DeleteKey("Perk_Rain250hs_RemainTime");

		TotSaver.DeleteKey("CircTime");
		TotSaver.DeleteKey("CircMult");

		TotSaver.DeleteKey("LoopyTime");
		TotSaver.DeleteKey("LoopyMult");

		TotSaver.DeleteKey("FlappyBest");
		TotSaver.DeleteKey("FlappyRemainTime");
		TotSaver.DeleteKey("FlappyMult");

		TotSaver.DeleteKey("Perk_Hold_TapPower_1hs_Time");

		TotSaver.DeleteKey("DailyReward_x2_RemainTime");

		TotSaver.DeleteKey("TournamentNatsBoost_Duration");
		TotSaver.DeleteKey("TournamentNatsBoost_Value");
	}

	
    /// <summary>
    /// Key strings must stay identical to those in LoadData and DeleteData. The Circus, Loopy and
    /// Flappy fields use short keys that differ from their field names. The ad seagull fields,
    /// TimeForDailyEnableToCollect, DaysPlayed, ThisDaySeconds and LoopyRoads_ScoreBest are not
    /// written.
    /// </summary>
    public void SaveData()
    {
		TotSaver.SaveDouble("NatsBuff_Profit_RemainingTime", NatsBuff_Profit_RemainingTime);
		TotSaver.SaveDouble("NatsBuff_Time_RemainingTime", NatsBuff_Time_RemainingTime);
		TotSaver.SaveDouble("NatsBuff_Costs_RemainingTime", NatsBuff_Costs_RemainingTime);

		TotSaver.SaveDouble("RewCardMultiplier_Costs", CardMultiplier_Costs);
		TotSaver.SaveDouble("RewCardMultiplier_Profits", CardMultiplier_Profits);

		TotSaver.SaveDouble("Perk_24hs_x2_RemainTime", Perk_24hs_x2_RemainTime);
		TotSaver.SaveDouble("Perk_24hs_x4_RemainTime", Perk_24hs_x4_RemainTime);
		TotSaver.SaveDouble("Perk_24hs_x7_RemainTime", Perk_24hs_x7_RemainTime);
		TotSaver.SaveDouble("Perk_Hold_TapPower_1hs_Time", Perk_Hold_TapPower_1hs_Time);

		TotSaver.SaveDouble("Perk_Rain24hs_RemainTime", Perk_Rain24hs_RemainTime);
		TotSaver.SaveDouble("Perk_Rain72hs_RemainTime", Perk_Rain72hs_RemainTime);
		TotSaver.SaveDouble("Perk_Rain250hs_RemainTime", Perk_Rain250hs_RemainTime);


		TotSaver.SaveDouble("CircTime", Circus_RemainingTime);
		TotSaver.SaveDouble("CircMult", Circus_Multiplier);

		TotSaver.SaveDouble("LoopyTime", LoopyRoads_RemainingTime);
		TotSaver.SaveDouble("LoopyMult", LoopyRoads_Multiplier);

		TotSaver.SaveDouble("FlappyBest", Flappy_ScoreBest);
		TotSaver.SaveDouble("FlappyRemainTime", Flappy_RemainingTime);
		TotSaver.SaveDouble("FlappyMult", Flappy_Multiplier);

		TotSaver.SaveDouble("DailyReward_x2_RemainTime", DailyReward_x2_RemainTime);

		TotSaver.SaveDouble("TournamentNatsBoost_Duration", TournamentNatsBoost_Duration);
		TotSaver.SaveDouble("TournamentNatsBoost_Value", TournamentNatsBoost_Value);
	}

    public void LoadData()
    {
		NatsBuff_Profit_RemainingTime = TotSaver.LoadDouble("NatsBuff_Profit_RemainingTime",true);
		NatsBuff_Time_RemainingTime = TotSaver.LoadDouble("NatsBuff_Time_RemainingTime",true);
		NatsBuff_Costs_RemainingTime = TotSaver.LoadDouble("NatsBuff_Costs_RemainingTime",true);

		CardMultiplier_Costs = TotSaver.LoadDouble("RewCardMultiplier_Costs");
		CardMultiplier_Profits = TotSaver.LoadDouble("RewCardMultiplier_Profits");

		Perk_24hs_x2_RemainTime = TotSaver.LoadDouble("Perk_24hs_x2_RemainTime",true);
		Perk_24hs_x4_RemainTime = TotSaver.LoadDouble("Perk_24hs_x4_RemainTime", true);
		Perk_24hs_x7_RemainTime = TotSaver.LoadDouble("Perk_24hs_x7_RemainTime", true);

		Perk_Rain24hs_RemainTime = TotSaver.LoadDouble("Perk_Rain24hs_RemainTime", true);
		Perk_Rain72hs_RemainTime = TotSaver.LoadDouble("Perk_Rain72hs_RemainTime", true);
		Perk_Rain250hs_RemainTime = TotSaver.LoadDouble("Perk_Rain250hs_RemainTime", true);

		Circus_RemainingTime = TotSaver.LoadDouble("CircTime",true);
		// The multiplier keys pass a third argument of 1, the same neutral value Init gives them,
		// while the timer keys pass none.
		Circus_Multiplier = TotSaver.LoadDouble("CircMult",true,1);

		LoopyRoads_RemainingTime = TotSaver.LoadDouble("LoopyTime",true);
		LoopyRoads_Multiplier = TotSaver.LoadDouble("LoopyMult",true,1);
		// Unlike every other field, this one comes from TotPlayerPref under a key of its own.
		LoopyRoads_ScoreBest = TotPlayerPref.GetDouble("LoopHighScore");

		Flappy_ScoreBest = TotSaver.LoadDouble("FlappyBest",true);
		Flappy_RemainingTime = TotSaver.LoadDouble("FlappyRemainTime", true);
		Flappy_Multiplier = TotSaver.LoadDouble("FlappyMult", true, 1);

		Perk_Hold_TapPower_1hs_Time = TotSaver.LoadDouble("Perk_Hold_TapPower_1hs_Time", true, 0);

		DailyReward_x2_RemainTime = TotSaver.LoadDouble("DailyReward_x2_RemainTime");

		TournamentNatsBoost_Duration = TotSaver.LoadDouble("TournamentNatsBoost_Duration", true);
		TournamentNatsBoost_Value = TotSaver.LoadDouble("TournamentNatsBoost_Value", true,1);
	}

	/// <summary>
	/// Each buff is offered only after the player's highest level reaches its gate: profit at 4,
	/// time at 8, costs at 12. For example, at max level 9 with the profit buff running and the
	/// time buff at 0, the result is true; the costs buff at 0 would not count until level 12.
	/// </summary>
	public bool HasPending_Nats_Boost()
	{
		bool Ret = false;
		if (this.NatsBuff_Profit_RemainingTime <= 0d && GameLogic.Instance.Player_MaxLevelReached >= 4) Ret = true;
		if (this.NatsBuff_Time_RemainingTime <= 0d && GameLogic.Instance.Player_MaxLevelReached >= 8) Ret = true;
		if (this.NatsBuff_Costs_RemainingTime <= 0d && GameLogic.Instance.Player_MaxLevelReached >= 12) Ret = true;

		return Ret;
	}

	/// <summary>
	/// Day is a zero-based index into the list Init builds, so valid values are 0 through 9.
	/// Calling this before Init throws NullReferenceException, and any other value throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public DailyRewardType GetRewardTypeByDay(int Day)
	{
		return (this.DailyRewardsByDay[Day]);
	}

	public void Init()
	{
		// Update counts this down and clamps it at 0. SaveData does not write it, so each Init
		// starts it from this value again.
		this.TimeForDailyEnableToCollect = 6.5465465465654e+13; //Porque debe estar activa apenas cargamos


		//Aca definimos la lista de recomepansas diarias
		this.DailyRewardsByDay = new List<DailyRewardType>();

		{
			// Entries are added in day order, so list position equals the Day index passed to
			// GetRewardTypeByDay.
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.DIAMONDS;
			D.Name = "Diamond";
			D.Qty = 25;
			D.Duration = 0;
			D.Description = "25 Diamonds";
			this.DailyRewardsByDay.Add(D);
		}

		{
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.DIAMONDS;
			D.Name = "Diamond";
			D.Qty = 35;
			D.Duration = 0;
			D.Description = "35 Diamonds";
			this.DailyRewardsByDay.Add(D);
		}

		{
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.DIAMONDS;
			D.Name = "Diamond";
			D.Qty = 35;
			D.Duration = 0;
			D.Description = "35 Diamonds";
			this.DailyRewardsByDay.Add(D);
		}

		{
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.PROFIT_BOOST;
			D.Name = "Seagull";
			D.Qty = 2;
			D.Duration = 0;
			D.Description = "24 Hours of Double Profit";
			this.DailyRewardsByDay.Add(D);
		}
		{
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.DIAMONDS;
			D.Name = "Diamond";
			D.Qty = 35;
			D.Duration = 0;
			D.Description = "35 Diamonds";
			this.DailyRewardsByDay.Add(D);
		}

		{
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.POWERCARD;
			D.Name = "PowerCardCommon";
			D.Qty = 1;
			D.Duration = 0;
			D.Description = "1 Common PowerCard";
			this.DailyRewardsByDay.Add(D);
		}

		{
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.DIAMONDS;
			D.Name = "Diamond";
			D.Qty = 40;
			D.Duration = 0;
			D.Description = "40 Diamonds";
			this.DailyRewardsByDay.Add(D);
		}

		{
			DailyRewardType D = new DailyRewardType();
			D.Type = DailyRewardType.ETYPE.DIAMONDS;
			D.Name = "Diamond";
			D.Qty = 30;
			D.Duration = 0;
			D.Description = "30 Diamonds";
			this.DailyRewardsByDay.Add(D);
		}
		{
			DailyRewardType D = new DailyRewardType();
			D.Name = "PowerCardGold";
			D.Type = DailyRewardType.ETYPE.POWERCARD;
			D.Qty = 2;
			D.Duration = 0;
			D.Description = "1 Premium Gold Power Card";
			this.DailyRewardsByDay.Add(D);
		}

		{
			// Tenth and last entry, at index 9.
			DailyRewardType D = new DailyRewardType();
			D.Name = "Diamond";
			D.Type = DailyRewardType.ETYPE.DIAMONDS;
			D.Qty = 100;
			D.Duration = 0;
			D.Description = "100 Diamonds";
			this.DailyRewardsByDay.Add(D);
		}






		//Valores predeterminados de multiplicadores y tiempos
		this.DailyReward_x2_RemainTime = 0;

		this.Perk_24hs_x2_RemainTime = 0;
		this.Perk_24hs_x4_RemainTime = 0;
		this.Perk_24hs_x7_RemainTime = 0;

		this.Perk_Hold_TapPower_1hs_Time = 0;

		// Multipliers start at 1, the neutral value for the products in UpdateMultipliers, and
		// timers start at 0, meaning inactive. The NatsBuff timers, rain perks and tournament
		// fields are not reset here and keep their previous values.
		this.CardMultiplier_Costs = 1;
		this.CardMultiplier_Profits = 1;

		this.Circus_RemainingTime = 0;
		this.Circus_Multiplier = 1;

		this.LoopyRoads_RemainingTime = 0;
		this.LoopyRoads_Multiplier = 1;

		this.Flappy_RemainingTime = 0;
		this.Flappy_ScoreBest = 0;
		this.Flappy_Multiplier = 1;

		this.AdSeagull_BoostProfitTime = 0;
		this.AdSeagull_BoostProfitMultiplier = 1;

		this.AdSeagull_TapPowerTime = 0;
		this.AdSeagull_TapPowerMultiplier = 1;
	}

	//Dice cuanto tiempo de perks hay para darte de dinero offline
	public double GetMax_Boost_Time_For_offline()
	{
		// Starting from 0 keeps the result non-negative. Only the profit and time buffs and the
		// three profit perks count. For example, profit buff 300 and x4 perk 7200 give 7200.
		double T = 0;
		T = System.Math.Max(T, this.NatsBuff_Profit_RemainingTime);
		T = System.Math.Max(T, this.NatsBuff_Time_RemainingTime);
		T = System.Math.Max(T, this.Perk_24hs_x2_RemainTime);
		T = System.Math.Max(T, this.Perk_24hs_x4_RemainTime);
		T = System.Math.Max(T, this.Perk_24hs_x7_RemainTime);
		return (T);
	}


	//Aplica el multiplicador luego del Circus
	public void Apply_Circus_Multiplier(double Multiplier)
	{
		//Agregamos 6 horas de multiplicador para volver a jugar
		this.Circus_RemainingTime = 3600*6;
		// 3600*6 gives 21600 seconds. Saving at once keeps the new multiplier and timer in storage
		// even if the game closes before the next SaveData.
		this.Circus_Multiplier = Multiplier;
		SaveData();

		// The cast to long drops any fraction, which does not matter for the whole 21600.
		NotificationManager.Instance.ScheduleNotification_CircusReady((long)this.Circus_RemainingTime);
	}


	/// <summary>
	/// DeltaTime must be in seconds to match the 3600-based durations. Each timer is clamped at 0,
	/// so a large delta, such as one covering time spent offline, empties a timer without making it
	/// negative.
	/// </summary>
	public void Update(double DeltaTime)
    {
		this.NatsBuff_Profit_RemainingTime -= DeltaTime;
		if (this.NatsBuff_Profit_RemainingTime < 0) this.NatsBuff_Profit_RemainingTime = 0;

		this.NatsBuff_Time_RemainingTime -= DeltaTime;
		if (this.NatsBuff_Time_RemainingTime < 0) this.NatsBuff_Time_RemainingTime = 0;

		this.NatsBuff_Costs_RemainingTime -= DeltaTime;
		if (this.NatsBuff_Costs_RemainingTime < 0) this.NatsBuff_Costs_RemainingTime = 0;

		this.TournamentNatsBoost_Duration -= DeltaTime;
		if (this.TournamentNatsBoost_Duration < 0) this.TournamentNatsBoost_Duration = 0;

		this.Circus_RemainingTime -= DeltaTime;
		if (this.Circus_RemainingTime < 0) this.Circus_RemainingTime = 0;

		this.LoopyRoads_RemainingTime -= DeltaTime;
		if (this.LoopyRoads_RemainingTime < 0) this.LoopyRoads_RemainingTime = 0;


		this.Flappy_RemainingTime -= DeltaTime;
		// The check is strict, so a timer landing exactly on 0 keeps its multiplier and score
		// until the next call with a positive delta pushes it below zero and clears them.
		if (this.Flappy_RemainingTime < 0)
		{
			this.Flappy_RemainingTime = 0;
			this.Flappy_Multiplier = 1;
			this.Flappy_ScoreBest = 0;
		}


		this.Perk_24hs_x2_RemainTime -= DeltaTime;
		if (this.Perk_24hs_x2_RemainTime < 0) this.Perk_24hs_x2_RemainTime = 0;

		this.Perk_24hs_x4_RemainTime -= DeltaTime;
		if (this.Perk_24hs_x4_RemainTime < 0) this.Perk_24hs_x4_RemainTime = 0;

		this.Perk_24hs_x7_RemainTime -= DeltaTime;
		if (this.Perk_24hs_x7_RemainTime < 0) this.Perk_24hs_x7_RemainTime = 0;

		this.Perk_Rain24hs_RemainTime -= DeltaTime;
		if (this.Perk_Rain24hs_RemainTime < 0) this.Perk_Rain24hs_RemainTime = 0;

		this.Perk_Rain72hs_RemainTime -= DeltaTime;
		if (this.Perk_Rain72hs_RemainTime < 0) this.Perk_Rain72hs_RemainTime = 0;

		this.Perk_Rain250hs_RemainTime -= DeltaTime;
		if (this.Perk_Rain250hs_RemainTime < 0) this.Perk_Rain250hs_RemainTime = 0;

		this.Perk_Hold_TapPower_1hs_Time -= DeltaTime;
		if (this.Perk_Hold_TapPower_1hs_Time  < 0) this.Perk_Hold_TapPower_1hs_Time = 0;

		this.TimeForDailyEnableToCollect -= DeltaTime;
		if (this.TimeForDailyEnableToCollect < 0) this.TimeForDailyEnableToCollect = 0;

		this.DailyReward_x2_RemainTime -= DeltaTime;
		if (this.DailyReward_x2_RemainTime < 0) this.DailyReward_x2_RemainTime = 0;


		this.AdSeagull_BoostProfitTime -= DeltaTime;
		if (this.AdSeagull_BoostProfitTime < 0) this.AdSeagull_BoostProfitTime = 0;

		this.AdSeagull_TapPowerTime -= DeltaTime;
		if (this.AdSeagull_TapPowerTime < 0) this.AdSeagull_TapPowerTime = 0;
	}


	/// <summary>
	/// Each case overwrites the timer, so granting a perk that is already active restarts it at
	/// Duration. Perk types not listed here change nothing.
	/// </summary>
	public void ApplyPerk(EPerkType Type, double Duration)
	{
		switch(Type)
		{
			case EPerkType.PROFITS24HS_X2: this.Perk_24hs_x2_RemainTime = Duration; break;
			case EPerkType.PROFITS24HS_X4: this.Perk_24hs_x4_RemainTime = Duration; break;
			case EPerkType.PROFITS24HS_X7: this.Perk_24hs_x7_RemainTime = Duration; break;

			case EPerkType.MAKEITRAIN_12HS: this.Perk_Rain24hs_RemainTime = Duration; break;
			case EPerkType.MAKEITRAIN_24HS: this.Perk_Rain72hs_RemainTime = Duration; break;
			case EPerkType.MAKEITRAIN_48HS: this.Perk_Rain250hs_RemainTime = Duration; break;
			case EPerkType.HOLD_TAP_POWER: this.Perk_Hold_TapPower_1hs_Time = Duration; break;
		}
	}

	//Acivamos el doble de profit por el boost del login diario
	public void ActivateDoubleBoost_DailyRewards()
	{
		// 3600 * 24 gives 86400 seconds, replacing any time still left on the daily x2 boost.
		this.DailyReward_x2_RemainTime = (3600 * 24);
	}



	/// <summary>
	/// Returns the ad seagull tap multiplier only while its timer is above zero, and 1 otherwise.
	/// </summary>
	public double GetTapMultiplier()
	{
		double ret = 1;

        //Tap power multiplier
		if (this.AdSeagull_TapPowerTime > 0)
		{
			ret = this.AdSeagull_TapPowerMultiplier;
		}


		return (ret);
	}


	/// <summary>
	/// Scales the caller's values in place, so they must already hold their base values; calling
	/// twice on the same variables applies every active boost twice.
	/// </summary>
	public void UpdateMultipliers(ref double SpeedMultiplier, ref double ProfitMultiplier, ref double CostMultiplier)
	{

		//Reset y aplico de los buffos de ads
		this.CurrentAds_ProfitMultiplier = 1;
		this.CurrentAds_CostMultiplier = 1;
		this.CurrentAds_TimeMultiplier = 1;

		//BUFFOS DE ADS
		if (this.NatsBuff_Profit_RemainingTime > 0)
        {
			this.CurrentAds_ProfitMultiplier *= ConfigFile.NATS_PROFITS_MULT;
			// The power card factor is used only when positive, so a 0 leaves the profit buff at
			// its configured value instead of zeroing it.
			if (PowerCardsManager.Instance.AdBoostMultiplier_Profits > 0)
			{
				this.CurrentAds_ProfitMultiplier *= PowerCardsManager.Instance.AdBoostMultiplier_Profits;
			}
		}
			
		if (this.NatsBuff_Time_RemainingTime > 0)
        {
			this.CurrentAds_TimeMultiplier *= ConfigFile.NATS_TIME_MULTIPLIER;
		}
		
		if (this.NatsBuff_Costs_RemainingTime > 0)
        {
			this.CurrentAds_CostMultiplier *= ConfigFile.NATS_COSTS_MULTIPLIER;
			if (PowerCardsManager.Instance.AdBoostMultiplier_Costs > 0)
			{
				this.CurrentAds_CostMultiplier *= PowerCardsManager.Instance.AdBoostMultiplier_Costs;
			}
		}
			

		// Applies the ad buff products once to the caller's values.
		ProfitMultiplier = ProfitMultiplier * this.CurrentAds_ProfitMultiplier;
		CostMultiplier = CostMultiplier * this.CurrentAds_CostMultiplier;
		SpeedMultiplier = SpeedMultiplier * this.CurrentAds_TimeMultiplier;


		//Perks
		if (this.Perk_24hs_x2_RemainTime > 0) ProfitMultiplier = ProfitMultiplier * 2;
		// Active perks multiply together rather than replace one another. For example, a base of 1
		// with the x2, x4 and daily x2 boosts all active gives 1 * 2 * 4 * 2 = 16.
		if (this.Perk_24hs_x4_RemainTime > 0) ProfitMultiplier = ProfitMultiplier * 4;
		if (this.Perk_24hs_x7_RemainTime > 0) ProfitMultiplier = ProfitMultiplier * 7;
		if (this.DailyReward_x2_RemainTime > 0) ProfitMultiplier = ProfitMultiplier * 2;

		//Adds Seagull
		if (this.AdSeagull_BoostProfitTime > 0)
        {
			ProfitMultiplier = ProfitMultiplier * this.AdSeagull_BoostProfitMultiplier;
		}


		//Multplicadores que dependen de minijuegos
		if (this.Circus_RemainingTime > 0) ProfitMultiplier = ProfitMultiplier * this.Circus_Multiplier;
		// Speed is divided rather than multiplied, so a LoopyRoads multiplier of 2 halves
		// SpeedMultiplier. The float literal is widened to double before the division.
		if (this.LoopyRoads_RemainingTime > 0) SpeedMultiplier = SpeedMultiplier * (1.0f / this.LoopyRoads_Multiplier);
		if (this.Flappy_RemainingTime > 0) ProfitMultiplier = ProfitMultiplier * this.Flappy_Multiplier;
	}


	/// <summary>
	/// Sets the profit buff to the configured duration, dropping any time still left, and schedules
	/// the expiry notification.
	/// </summary>
	public void AddBoost_Profits()
    {
		this.NatsBuff_Profit_RemainingTime = ConfigFile.NATS_PROFITS_DURATION;
		NotificationManager.Instance.ScheduleNotification_NatsExpired();
	}

	
	/// <summary>
	/// Sets the time buff to the configured duration, dropping any time still left, and schedules
	/// the same expiry notification.
	/// </summary>
	public void AddBoost_Time()
	{
		this.NatsBuff_Time_RemainingTime = ConfigFile.NATS_TIME_DURATION;
		NotificationManager.Instance.ScheduleNotification_NatsExpired();
	}


	/// <summary>
	/// Sets the costs buff to the configured duration, dropping any time still left, and schedules
	/// the same notification.
	/// </summary>
	public void AddBost_Costs()
	{
		this.NatsBuff_Costs_RemainingTime = ConfigFile.NATS_COSTS_DURATION;
		NotificationManager.Instance.ScheduleNotification_NatsExpired();
	}


}
