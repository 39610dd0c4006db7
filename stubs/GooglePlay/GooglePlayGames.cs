// Stand-in for the Google Play Games plugin's GooglePlayGames, GooglePlayGames.BasicApi and
// GooglePlayGames.BasicApi.Multiplayer namespaces: the game only names them in using lines, so each holds one empty
// placeholder class to make the namespace exist.
namespace GooglePlayGames
{
	internal static class GooglePlayGamesNamespacePlaceholder
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	internal static class GooglePlayGamesBasicApiNamespacePlaceholder
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	internal static class GooglePlayGamesMultiplayerNamespacePlaceholder
	{
	}
}
