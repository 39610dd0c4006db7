//-----------------------------------------
//     Bottom panels of the UI
//-----------------------------------------
public enum EPanelType
{
	NONE,
	CARDS,
	MINIONS,
	PLAYER,
	MINIGAMES,
	PERKS
}
