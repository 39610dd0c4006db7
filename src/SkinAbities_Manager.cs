/*
 * Static helpers that scale a caller's multiplier by the selected skin's AbilityValue when its
 * AbilityType matches, otherwise by 1. Every method reads
 * SkinsManager.Instance.SelectedSkinContainer, so a skin must be selected before any of them is
 * called.
 */
using UnityEngine;

public class SkinAbities_Manager {

	//ACCESS Static methods

	public static void ApplyTapMultiplier(ref double Multiplier)
	{
		double aux = 1;
		if (SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityType == OneSkin.ABILITY_TYPE.TAP_POWER) 
		{
			aux = SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityValue;
		}
		Multiplier = Multiplier * aux;
	}
	public static void ApplyCollectsMultiplier(ref double Multiplier)
	{
		double aux = 1;
		if (SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityType == OneSkin.ABILITY_TYPE.COLLECTS_MULTIPLIER) 
		{
			aux = SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityValue;
		}
		Multiplier = Multiplier * aux;
	}
	public static void ApplySpeedMultiplier(ref double Multiplier)
	{
		double aux = 1;
		if (SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityType == OneSkin.ABILITY_TYPE.SPEED_MULTIPLIER) 
		{
			aux = SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityValue;
		}
		Multiplier = Multiplier * aux;
	}

	public static void Apply_CollectsByTeamPos(ref double Multiplier)
	{
		double aux = 1;

		if (SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityType == OneSkin.ABILITY_TYPE.TEAM_POS_COLLECTS)
		{
			OneTeamInfo TMP = TeamsManager.Instance.GetSelectedTeamInfo ();
			if (null != TMP) 
			{
				// The factor drops by 0.2 per place: LastPos 1 gives 2.0, 3 gives 1.6, 6 gives 1.0
				// and 11 gives 0. With no team info the factor stays 1.
				aux = 2-(0.2*((double)(TMP.LastPos - 1)));
			}
		}
		Multiplier = Multiplier * aux;
	}

	/// <summary>
	/// Returns the value itself instead of scaling a ref argument. It returns 0, not 1, when the
	/// ability does not match.
	/// </summary>
	public static double GetCurrent_TimeBoost_PowerCake()
	{
		double aux = 0;

		if (SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityType == OneSkin.ABILITY_TYPE.HONGO_POWERCAKES)
		{
			aux = SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityValue;
		}
		return aux;
	}
	/// <summary>
	/// This only scales the caller's multiplier by AbilityValue; how it feeds into a chance is
	/// decided by the caller.
	/// </summary>
	public static void Apply_TapCriticalChance(ref double Multiplier)
	{
		double aux = 1;

		if (SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityType == OneSkin.ABILITY_TYPE.CRITICAL_TAP_CHANCE)
		{
			aux = SkinsManager.Instance.SelectedSkinContainer.MySkin.AbilityValue;
		}
		Multiplier = Multiplier * aux;
	}
}
