using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Starts the game the way the player does (scenes from player/Scenes.cs, 00LoaderScene, frames, taps), each test in
// its own empty data folder. A restart within one test process is a new launch: the engine drops every object and the
// game's static fields go back to their values at the first launch, as in a new process.
public static class GameRun
{
	static List<(FieldInfo field, object value, bool freshCollection)> statics;

	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	public static void Launch(string dataFolder)
	{
		Engine.Reset();
		RestoreStatics();
		// the same draws every run, so a test's path does not depend on luck
		UnityEngine.Random.InitState(7);
		Engine.DataFolder = dataFolder;
		Scenes.Register();
		Engine.Launch(Scenes.First);
	}

	// A new player: launch in an empty folder, close the disclaimer, wait for GameLogic to be INITED.
	public static string StartNewPlayer()
	{
		string folder = NewDataFolder();
		Launch(folder);
		CloseDisclaimerAndWait();
		return folder;
	}

	public static void CloseDisclaimerAndWait()
	{
		Assert.True(Engine.RunUntil(() => GameObject.Find("btn_CloseDisclaimer") != null, 30f), "the disclaimer shows");
		Tap("btn_CloseDisclaimer");
		Assert.True(Engine.RunUntil(() => GameLogic.Instance != null && GameLogic.Instance.INITED && LoaderSceneManager.DisclaimerClosed, 60f), "GameLogic is INITED");
		Engine.Run(1f);
	}

	// A new player who went through the story, the first tutorial and chose a name.
	public static string StartNamedPlayer(string name = "Tester")
	{
		string folder = StartNewPlayer();
		ReadStoryAndTutorial();
		Assert.True(Engine.Type("InputName", name));
		Tap("btn_NameOk");
		Engine.Run(1f);
		return folder;
	}

	// Closes the story popup and taps through the first tutorial until the name popup shows.
	public static void ReadStoryAndTutorial()
	{
		Tap("btn_CloseStory");
		for (int i = 0; i < 40 && GameObject.Find("InputName") == null; i++)
		{
			Engine.Tap("btn_TutorialContinue");
			Engine.Run(0.5f);
		}
		Assert.NotNull(GameObject.Find("InputName"));
	}

	public static void Tap(string objectName)
	{
		Assert.True(Engine.Tap(objectName), "tap " + objectName);
		Engine.Frame();
	}

	// The text shown at the path that ends with this name (as `look` prints it), or null.
	public static string Shown(string pathEnd)
	{
		string line = Engine.Look().FirstOrDefault(l => l.Substring(0, l.IndexOf(": ")).EndsWith(pathEnd));
		return line?.Substring(line.IndexOf(": ") + 2);
	}

	static void RestoreStatics()
	{
		Assembly game = typeof(GameLogic).Assembly;
		if (statics == null)
		{
			statics = new List<(FieldInfo, object, bool)>();
			foreach (Type t in game.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					object value = f.GetValue(null);
					bool fresh = value is ICollection c && c.Count == 0 && !(value is Array);
					statics.Add((f, value, fresh));
				}
			}
			return;
		}
		foreach (var s in statics)
			s.field.SetValue(null, s.freshCollection ? Activator.CreateInstance(s.value.GetType()) : s.value);
	}
}
