// Stand-in for the Unity engine (UnityEngine): objects, components and the messages that the
// engine sends them. A plain object model: no renderer, no physics engine, no real sound.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>False for null and for destroyed objects, as in the engine.</summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>
		/// Only a GameObject can be copied here, so passing a component throws
		/// InvalidCastException; Unity's Instantiate also accepts a component, copies its whole
		/// object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) => ((GameObject)original).Clone();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			((GameObject)original).Clone(position, rotation);

		/// <summary>Takes an object and its children out of the scene; null does nothing.</summary>
		public static void Destroy(Object o)
		{
			// In this stub, removal happens at once and a component passed in is ignored; Unity
			// waits until after the current frame's update to destroy, and it also destroys a
			// component passed to it by removing it from its object.
			if (o is GameObject g && !g.destroyed)
			{
				g.transform.parent?.children.Remove(g.transform);
				g.MarkDestroyed();
				GameObject.all.RemoveAll(x => x.destroyed);
			}
		}

		public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).keep = true;

		public static Object FindObjectOfType(Type type)
		{
			foreach (var g in GameObject.all)
				if (g.active && g.GetComponent(type) is Component c) return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		/// <summary>Every object in the scene, in creation order.</summary>
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool mActive = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			all.Add(this);
		}

		public bool active { get => mActive; set => SetActive(value, false); }

		public void SetActiveRecursively(bool state) => SetActive(state, true);

		void SetActive(bool state, bool deep)
		{
			mActive = state;
			if (state) WakeUp();
			if (deep)
				foreach (var t in transform.children.ToArray()) t.gameObject.SetActive(state, true);
		}

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Animation animation => (Animation)GetComponent(typeof(Animation));
		public Light light => (Light)GetComponent(typeof(Light));
		public ParticleEmitter particleEmitter => (ParticleEmitter)GetComponent(typeof(ParticleEmitter));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			WakeUp();
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public Component[] GetComponents(Type type) => components.FindAll(type.IsInstanceOfType).ToArray();

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => all.Find(g => g.mActive && g.name == name);

		/// <summary>Calls the method of that name, public or private, on each component.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no component defines is skipped silently here, while Unity's
			// SendMessage by default logs an error when nothing receives the message.
			foreach (var c in components.ToArray()) Messages.Send(c, methodName, value);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		/// <summary>Awake, once, for each behaviour of an active object, unless a scene is being built:
		/// the scene's load wakes its objects once they all stand, with the values set.</summary>
		internal void WakeUp()
		{
			if (!mActive || destroyed || Application.loading) return;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b && !b.awoken)
				{
					b.awoken = true;
					Messages.Send(b, "Awake");
				}
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			foreach (var t in transform.children) t.gameObject.MarkDestroyed();
		}

		internal GameObject Clone(Vector3? position = null, Quaternion? rotation = null)
		{
			var lClone = CloneTree(null);
			if (position != null) lClone.transform.position = position.Value;
			if (rotation != null) lClone.transform.rotation = rotation.Value;
			lClone.WakeTree();
			return lClone;
		}

		GameObject CloneTree(Transform parent)
		{
			var g = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, mActive = mActive };
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			g.transform.mParent = parent;
			parent?.children.Add(g.transform);
			foreach (var c in components)
				if (c != transform) g.Attach(c.CloneFor(g));
			foreach (var t in transform.children) t.gameObject.CloneTree(g.transform);
			return g;
		}

		void WakeTree()
		{
			WakeUp();
			foreach (var t in transform.children.ToArray()) t.gameObject.WakeTree();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public Light light => gameObject.light;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		/// <summary>A copy with every field copied, for Instantiate.</summary>
		internal virtual Component CloneFor(GameObject g)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}

		/// <summary>What the engine does to this component each frame.</summary>
		internal virtual void Tick(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override Component CloneFor(GameObject g)
		{
			var b = (MonoBehaviour)base.CloneFor(g);
			b.awoken = b.started = false;
			return b;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>World position: children follow their parent's position and rotation.</summary>
		public Vector3 position
		{
			// Parent scale is ignored here: localScale never enters the world position, while
			// Unity's position applies each parent's scale.
			get => mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition;
			set => localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
		}

		public Quaternion rotation
		{
			get => mParent == null ? localRotation : mParent.rotation * localRotation;
			set => localRotation = (mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value).normalized;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get => mParent;
			set
			{
				var p = position;
				var r = rotation;
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) =>
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
	}

	/// <summary>Delivers the engine's messages by name, as the engine does.</summary>
	static class Messages
	{
		static Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Send(Component c, string name, object value = null)
		{
			if (!mMethods.TryGetValue((c.GetType(), name), out var m))
				mMethods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}
