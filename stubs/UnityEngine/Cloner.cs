// Part of the engine stand-in: Instantiate's copy of an object with its children and components. As in Unity,
// serialized fields are copied, and references inside the copied hierarchy point to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly stubs = typeof(Object).Assembly;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// What Unity serializes of the game's classes: public or [SerializeField] fields, not [NonSerialized], not readonly.
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			GameObject clone = CopyHierarchy(source, map, pairs);
			clone.name = source.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.from, p.to, map);

			Transform t = clone.transform;
			if (parent != null) t.SetParentQuiet(parent);
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			foreach (var p in pairs) Engine.FillPlaceholders(p.to);
			// the life cycle runs once the whole copy exists
			bool active = clone.activeSelfValue;
			clone.activeSelfValue = false;
			clone.SetActive(active);
			if (!active) { }
			return original is GameObject ? clone : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelfValue = source.activeSelfValue;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.AttachQuiet(cc);
				if (c is Behaviour b) ((Behaviour)cc).enabledValue = b.enabledValue;
				map[c] = cc;
				pairs.Add((c, cc));
			}
			foreach (Transform child in source.transform.children)
			{
				if (child.gameObject.destroyed) continue;
				GameObject childCopy = CopyHierarchy(child.gameObject, map, pairs);
				childCopy.transform.SetParentQuiet(copy.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engineType = t.Assembly == stubs;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsStatic || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engineType && !IsSerialized(f)) continue;
					if (engineType && f.IsInitOnly) continue;
					f.SetValue(to, Copy(f.GetValue(from), map, engineType, 0));
				}
			}
		}

		/// <summary>
		/// For a game class, a serialized field holding a type Unity does not serialize, such as a
		/// Dictionary or a class without [Serializable], comes out null in the copy; Unity's clone
		/// keeps the value its constructor and field initializers gave that field.
		/// </summary>
		static object Copy(object value, Dictionary<Object, Object> map, bool engineType, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
			if (value is Array array)
			{
				Array result = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), map, engineType, depth + 1), i);
				return result;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) result.Add(Copy(item, map, engineType, depth + 1));
				return result;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && depth < 7 && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object result = Activator.CreateInstance(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
						if (!f.IsStatic && !f.IsLiteral && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
							f.SetValue(result, Copy(f.GetValue(value), map, engineType, depth + 1));
				return result;
			}
			// not serialized by Unity: the game's copy starts without it; the engine's own state is shared
			return engineType ? value : null;
		}
	}
}
