// Stand-in for the GameAnalytics SDK's GameAnalyticsSDK namespace: the game only names it in using lines, so it holds
// one empty placeholder class to make the namespace exist.
namespace GameAnalyticsSDK
{
	internal static class GameAnalyticsSDKNamespacePlaceholder
	{
	}
}
