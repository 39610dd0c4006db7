// Stand-ins for Unity namespaces that the game's files name only in `using` lines.
namespace UnityEngine.Events
{
	internal static class NamespaceMarker { }
}

namespace UnityEngine.Serialization
{
	internal static class NamespaceMarker { }
}
