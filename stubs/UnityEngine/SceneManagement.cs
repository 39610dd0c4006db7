// Stand-in for Unity's UnityEngine.SceneManagement, AsyncOperation and WWW: scenes are built by the builders
// registered with Engine.RegisterScene; WWW reads file:// URLs and answers anything else with an error (no network).
using System;
using System.IO;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly string _name;
		internal Scene(string name) { _name = name; }
		public string name { get { return _name; } }
		public bool isLoaded { get { return _name != null && Engine.loadedScenes.Contains(_name); } }
	}

	public static class SceneManager
	{
		// Completes at the start of the next frame, as in Unity.
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.QueueScene(sceneName, mode == LoadSceneMode.Additive, false, 0); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.QueueScene(sceneName, mode == LoadSceneMode.Additive, false, 3); }
		public static AsyncOperation UnloadSceneAsync(string sceneName) { return Engine.QueueScene(sceneName, true, true, 0); }
		public static Scene GetActiveScene() { return Engine.ActiveScene; }
		public static Scene GetSceneByName(string name) { return new Scene(name); }
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float progressValue;
		bool done;
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get { return done; } }
		public float progress { get { return progressValue; } }
		internal void Complete() { done = true; progressValue = 1f; }
	}

	public class WWW : CustomYieldInstruction
	{
		readonly string url;
		string _text, _error;
		bool done;

		public WWW(string url)
		{
			this.url = url;
			// the answer arrives on the next frame
			Engine.NextFrame(Fetch);
		}

		void Fetch()
		{
			try
			{
				if (url.StartsWith("file://")) _text = File.ReadAllText(new Uri(url).LocalPath);
				else _error = "Cannot connect to destination host (no network): " + url;
			}
			catch (Exception e) { _error = e.Message; }
			done = true;
		}

		public override bool keepWaiting { get { return !done; } }
		public bool isDone { get { return done; } }
		public string text { get { return _text ?? ""; } }
		public string error { get { return _error; } }
	}
}
