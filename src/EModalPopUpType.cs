//-----------------------------------------
//     Modal pop ups of the UI
//-----------------------------------------
public enum EModalPopUpType
{
	INGAME_ACHIEVEMENTS,
	DAILY_REWARD,
	NEWS,
	STATS
}
