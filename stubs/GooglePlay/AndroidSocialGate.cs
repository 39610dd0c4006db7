// Stand-in for Stan's Assets Android Native's AndroidSocialGate: the share sheet, printed instead of opened.
using System;
using UnityEngine;

public class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Console.WriteLine("[Share " + packageNamePattern + "] " + caption + ": " + message + (texture != null ? " (with an image)" : ""));
	}
}
