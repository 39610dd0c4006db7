// Stand-in for Stan's Assets Android Native's GPAchievement and GPAchievementState: an achievement's state as
// GooglePlayManager.GetAchievement reports it.
public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
}

public class GPAchievement
{
	private readonly GPAchievementState _State;

	internal GPAchievement(GPAchievementState state)
	{
		_State = state;
	}

	public GPAchievementState State
	{
		get { return _State; }
	}
}
