// Stand-in for Unity's UnityEngine.GameObject: components, activation, tags, layers and messages by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal Scene sceneValue;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			sceneValue = Engine.SceneForNewObjects;
			_transform = new Transform();
			_transform.AttachTo(this);
			components.Add(_transform);
			Engine.Register(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any tag string is accepted here, unlike Unity, which throws when the tag is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored here, unlike Unity, which logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public Scene scene { get { return transform.root.gameObject.sceneValue; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfValue) return false;
				Transform p = transform.parent;
				return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
			}
		}

		internal void SetScene(Scene s) { sceneValue = s; }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value || destroyed) return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActivationChanged(this, before);
		}

		[Obsolete] public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in transform.ChildrenSnapshot()) t.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// The type's [RequireComponent] attributes are ignored here, unlike Unity, which adds the
		/// required components too.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.AttachTo(this);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		// Used by Instantiate: a component attached with no life cycle yet.
		internal void AttachQuiet(Component c) { c.AttachTo(this); components.Add(c); Engine.RegisterQuiet(c); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.ChildrenSnapshot())
			{
				T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}
		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.ChildrenSnapshot()) child.gameObject.CollectInChildren(list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				if (Messages.Call(c, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		/// <summary>
		/// The options argument is never read, so nothing is logged when no component receives the
		/// message, unlike Unity with RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c is MonoBehaviour) Messages.Call(c, methodName, value);
			foreach (Transform child in transform.ChildrenSnapshot()) child.gameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Only the object's own name is compared here, unlike Unity, which treats a name
		/// containing '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}
	}

	// Messages found by name, private ones too, as Unity does.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			lock (cache)
			{
				if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsAbstract && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				found = list.ToArray();
				cache[(type, name)] = found;
				return found;
			}
		}

		internal static MethodInfo FindOne(Type type, string name, bool withArgument)
		{
			MethodInfo best = null;
			foreach (MethodInfo m in Find(type, name))
			{
				int n = m.GetParameters().Length;
				if ((n == 1) == withArgument) return m;
				best = best ?? m;
			}
			return best;
		}

		// Calls the method by name; a coroutine method is started. Returns false when there is none.
		internal static bool Call(object target, string name, object arg, bool hasArg = true)
		{
			MethodInfo m = FindOne(target.GetType(), name, hasArg && arg != null);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			if (args != null && arg == null && m.GetParameters()[0].ParameterType.IsValueType)
				args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Engine.ReportException(e.InnerException); return true; }
			if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			return true;
		}
	}
}
