//-----------------------------------------
//     Perks bought with diamonds
//-----------------------------------------
// The name (ToString) is the perk id used with the inventory.
public enum EPerkType
{
	PROFITS24HS_X2,
	PROFITS24HS_X4,
	PROFITS24HS_X7,
	MAKEITRAIN_12HS,
	MAKEITRAIN_24HS,
	MAKEITRAIN_48HS,
	HOLD_TAP_POWER
}
