// Stand-in for Unity's built-in components: camera, audio, colliders, rigidbodies, renderers, particles and
// legacy animation. Nothing is drawn or heard; the values are kept so the game's code can read them back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();

		public Camera() { cameras.Add(this); }

		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				foreach (Camera c in cameras)
					if (!c.IsDead && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		// The screen is taken to be the world plane at the camera's position, one unit a pixel.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, position.z) + new Vector3(transform.position.x, transform.position.y, 0f); }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public void Play() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	// The shapes are flat, in the XY plane: a circle around the collider's centre, or for a box an upright rectangle
	// (the object's rotation is not applied to the box).
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual float Radius { get { return 0.5f; } }
		internal virtual Vector3 WorldCenter { get { return transform.position; } }
		internal virtual bool IsBox { get { return false; } }
		internal virtual Vector2 HalfSize { get { return new Vector2(Radius, Radius); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override bool IsBox { get { return true; } }
		internal override Vector2 HalfSize { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector2(Math.Abs(s.x) * 0.5f, Math.Abs(s.y) * 0.5f); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		// ForceMode.Force, Unity's default: the force acts for one physics step.
		public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force * (Time.fixedDeltaTime / mass); }
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity = angularVelocity + torque * (Time.fixedDeltaTime / mass); }
	}

	// A plain physics step: rigidbodies move under gravity, and overlapping colliders (flat shapes, see Collider) send
	// OnTriggerEnter/Exit.
	internal static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching = new HashSet<(Collider, Collider)>(); }

		internal static void Step(float dt)
		{
			List<Collider> colliders = new List<Collider>();
			List<Collider> moving = new List<Collider>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = null;
				foreach (Component c in go.components)
				{
					if (c is Rigidbody r && !r.destroyed) rb = r;
					else if (c is Collider col && !col.destroyed && col.enabled) colliders.Add(col);
				}
				if (rb == null) continue;
				if (!rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
					go.transform.position = go.transform.position + rb.velocity * dt;
				}
				foreach (Component c in go.components) if (c is Collider col && !col.destroyed && col.enabled) moving.Add(col);
			}
			// only pairs with a rigidbody on one side meet
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in moving)
				foreach (Collider b in colliders)
				{
					if (a.gameObject == b.gameObject || now.Contains((b, a))) continue;
					if (!Overlap(a, b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a))) Notify(a, b, "OnTriggerEnter");
				}
			foreach (var pair in touching)
				if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && !pair.Item1.IsDead && !pair.Item2.IsDead) Notify(pair.Item1, pair.Item2, "OnTriggerExit");
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
			if (a.IsBox && b.IsBox)
			{
				Vector2 ha = a.HalfSize, hb = b.HalfSize;
				return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y;
			}
			if (a.IsBox || b.IsBox)
			{
				Collider box = a.IsBox ? a : b, circle = a.IsBox ? b : a;
				Vector3 bc = box.WorldCenter, cc = circle.WorldCenter;
				Vector2 h = box.HalfSize;
				float dx = cc.x - Math.Max(bc.x - h.x, Math.Min(cc.x, bc.x + h.x));
				float dy = cc.y - Math.Max(bc.y - h.y, Math.Min(cc.y, bc.y + h.y));
				return dx * dx + dy * dy <= circle.Radius * circle.Radius;
			}
			Vector3 d = ca - cb;
			return d.x * d.x + d.y * d.y <= (a.Radius + b.Radius) * (a.Radius + b.Radius);
		}

		static void Notify(Collider a, Collider b, string message)
		{
			foreach (Component c in a.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(c, message, b);
			foreach (Component c in b.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(c, message, a);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }

	public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }

	public class ParticleSystem : Component
	{
		[Obsolete] public ParticleSystemScalingMode scalingMode { get; set; }
		public void Play() { }
		public void Stop() { }
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public class Animation : Behaviour
	{
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { }
		public void Blend(string animation, float targetWeight, float fadeLength) { }
	}

	// The curve's keys are the scene's animation data, not part of this build: a blank curve is the straight line
	// from (0, 0) to (1, 1).
	[Serializable]
	public class AnimationCurve
	{
		public float Evaluate(float time) { return time; }
	}
}
