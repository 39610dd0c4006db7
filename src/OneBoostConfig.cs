/*
 * Defines the boost kinds and serializable records that pair one kind with a numeric value and
 * descriptions, grouped per clicker as a list.
 */
using UnityEngine;
using System.Collections.Generic;

public enum EBOOST_TYPE { PROFITS, TIME, WORKERS, SKILL, TOTAL_PROFITS, CLICKS_PROFITS, DISCOUNT_COST_TOTAL, DISCOUNT_COST_BULK, ASCENSION, SKILL_MULTIPLIER, TAP_POWER, THIS_CLICKER_PROFITS, THIS_CLICKER_SPEED, ALL_CLICKERS_PROFITS, ALL_CLICKERS_SPEED };


[System.Serializable]
public class OneBoost_Data
{
	public EBOOST_TYPE Type;
	public double		Value;

	public string DescriptionShort;
	public string DescriptionLong;
}

[System.Serializable]
public class OneClicker_ConfigData
{
	public List<OneBoost_Data> Boosts_Data;
}
