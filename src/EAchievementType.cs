//-----------------------------------------
//     Kinds of in-game achievements
//-----------------------------------------
public enum EAchievementType
{
	/// <summary>
	/// Members take implicit values from 0 in declaration order, so inserting or reordering one
	/// renumbers every member after it.
	/// </summary>
	MAX_MONEY,
	PROFITS_PER_SEC,
	TAPS_DONE,
	CRITICAL_TAP,
	UPGRADES_QTY_ONEGAME,
	UPGRADES_QTY_TOTAL,
	PRESTIGES_QTY,
	SEAGULLS_WATCHED,
	TAPKITTY_DONE,
	COFFEE_CARDS,
	MUSH_COLLECTED,
	POWERCARDS_GOT,
	ZOMBIES_KILLED,
	FRAGMENTS_QTY,
	MINIONS_QTY,
	TOURNAMENTS_PLAYED
}
