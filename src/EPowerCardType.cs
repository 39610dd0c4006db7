//-----------------------------------------
//     Power card effects
//-----------------------------------------
// Read by name from the power cards CSV (column Type).
public enum EPowerCardType
{
	ADBOOST_COST,
	ADBOOST_PROFITS,
	ADBOOST_TIME,
	CLICKER_INSIDE_PROFIT,
	CLICKER_OUTSIDE_COSTS,
	CLICKER_OUTSIDE_PROFIT,
	CLICKER_OUTSIDE_SPEED,
	HOLD_AUTOTAP_POWER,
	PRESTIGE_FRAGMENTS,
	PRESTIGE_MULTIPLIER,
	TAP_MULTIPLIER,
	TEAM_MULTIPLIER
}
