// Stand-in for Stan's Assets Android Native's AndroidMessage: the native dialog the player sees, printed with its
// title, text and button.
using System;

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		return Create(title, message, "Ok");
	}

	public static AndroidMessage Create(string title, string message, string ok)
	{
		Console.WriteLine("[AndroidMessage] " + title + ": " + message + " [" + ok + "]");
		return new AndroidMessage();
	}
}
