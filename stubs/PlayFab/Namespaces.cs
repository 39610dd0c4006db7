// Stand-in for the PlayFab SDK's PlayFab.Json and PlayFab.AdminModels namespaces: the game only names them in using
// lines, so each holds one empty placeholder class to make the namespace exist.
namespace PlayFab.Json
{
	internal static class PlayFabJsonNamespacePlaceholder
	{
	}
}

namespace PlayFab.AdminModels
{
	internal static class PlayFabAdminModelsNamespacePlaceholder
	{
	}
}
