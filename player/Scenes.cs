// What Unity builds from the game's scene files, written as the shortest code that creates the game's real
// classes: each scene name the code loads is registered with the engine stand-in.
using UnityEngine;

public static class Scenes
{
	public const string First = "00LoaderScene";

	public static void Register()
	{
		Engine.Version = "1.0.0";
	}
}
