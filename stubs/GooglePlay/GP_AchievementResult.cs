// Stand-in for Stan's Assets Android Native's GP_AchievementResult: the answer to an achievement update (always a
// success here), carried by GooglePlayManager.ActionAchievementUpdated.
using SA.Common.Models;

public class GP_AchievementResult : Result
{
	internal GP_AchievementResult() : base(true)
	{
	}
}
