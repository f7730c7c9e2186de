// Stand-in for the Unity engine (UnityEngine): cameras, colliders, animation, sound, lights and
// particles. Cameras compute their projections, animations advance with time, sounds play for
// their clip's length; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var g in GameObject.all)
					if (g.active && g.tag == "MainCamera" && g.GetComponent(typeof(Camera)) is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>The camera-space offset of a screen point (origin bottom left) at depth z.</summary>
		Vector3 Local(Vector3 p, float z)
		{
			var half = orthographic ? orthographicSize : MathF.Tan(fieldOfView * MathF.PI / 360) * z;
			return new Vector3((p.x / Screen.width * 2 - 1) * half * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * half, z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic) return new Ray(transform.position + transform.rotation * Local(position, 0), transform.rotation * new Vector3(0, 0, 1));
			return new Ray(transform.position, transform.rotation * Local(position, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * Local(position, position.z);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var half = orthographic ? orthographicSize : MathF.Tan(fieldOfView * MathF.PI / 360) * l.z;
			return new Vector3((l.x / (half * Screen.width / Screen.height) + 1) / 2 * Screen.width, (l.y / half + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Collider : Component
	{
	}

	/// <summary>Moves without collisions: the start delivers the triggers.</summary>
	public class CharacterController : Collider
	{
		public bool SimpleMove(Vector3 speed)
		{
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length;
		public float time;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;

		public AnimationState this[string name] => mStates[name];

		public void AddClip(AnimationClip clip, string newName) =>
			mStates[newName] = new AnimationState { length = clip.length };

		/// <summary>Starts the state, unless it plays already, and stops the others of its layer.</summary>
		public bool Play(string animation)
		{
			if (!mStates.TryGetValue(animation, out var s)) return false;
			foreach (var o in mStates.Values)
				if (o != s && o.layer == s.layer) Stop(o);
			s.enabled = true;
			return true;
		}

		public void CrossFade(string animation) => Play(animation);

		public bool IsPlaying(string name) => mStates.TryGetValue(name, out var s) && s.enabled;

		public void Stop()
		{
			foreach (var s in mStates.Values) Stop(s);
		}

		static void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		/// <summary>Once stops at the end, Loop wraps; Default takes this Animation's wrapMode.</summary>
		internal override void Tick(float deltaTime)
		{
			foreach (var s in mStates.Values)
			{
				if (!s.enabled) continue;
				s.time += deltaTime;
				if (s.time < s.length) continue;
				if ((s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode) == WrapMode.Loop) s.time %= s.length;
				else Stop(s);
			}
		}

		internal override Component CloneFor(GameObject g)
		{
			var a = (Animation)base.CloneFor(g);
			a.mStates = new Dictionary<string, AnimationState>();
			foreach (var s in mStates) a.mStates[s.Key] = s.Value.Copy();
			return a;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays for the clip's length; what it plays is printed.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float mLeft;
		public bool isPlaying => mLeft > 0;

		public void Play()
		{
			mLeft = clip == null ? 0 : clip.length;
			Console.WriteLine("sound " + (clip == null ? "none" : clip.name) + " at volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}

		internal override void Tick(float deltaTime) => mLeft -= deltaTime;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class ParticleEmitter : Component
	{
		public void Emit() => Console.WriteLine("particles from " + name);
	}
}
