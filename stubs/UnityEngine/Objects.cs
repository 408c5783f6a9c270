// Stand-in for the game engine's object model (UnityEngine 3): objects with the engine's null rule,
// game objects with their components, behaviours and their messages, and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Equals compares references only, so a destroyed object's Equals(null) is false here.
		/// Unity's Equals applies the same destroyed-counts-as-null rule as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Host.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, keep;
		bool isActive = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }

		internal bool InScene { get { return !destroyed && !transform.root.gameObject.prefab; } }
		internal bool Live { get { return isActive && InScene; } }

		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				if (value) Host.Activate(this);
				else foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>()) mb.live = false;
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour) Host.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
			return AddComponent(type);
		}

		/// <summary>As the engine deserialises a new script, its public arrays and strings are never null.</summary>
		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType == typeof(string)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : (object)"");
			Host.Activate(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.Live);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				if (!mb.destroyed) Host.Call(mb, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Light light { get { return owner.light; } }
		public Animation animation { get { return owner.animation; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null) return;
				if (value) Host.Activate(owner);
				else mb.live = false;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int lastFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum Space { World, Self }

	/// <summary>
	/// Position, rotation and scale relative to the parent. A child's world position, rotation and lossy
	/// scale follow its parent's; scales multiply, so a negative scale mirrors.
	/// </summary>
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTsfm;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTsfm; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (parentTsfm != null) parentTsfm.children.Remove(this);
				parentTsfm = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
			}
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root { get { return parentTsfm == null ? this : parentTsfm.root; } }

		public Vector3 position
		{
			get { return parentTsfm == null ? localPosition : parentTsfm.TransformPoint(localPosition); }
			set { localPosition = parentTsfm == null ? value : parentTsfm.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get
			{
				if (parentTsfm == null) return localRotation;
				Quaternion p = parentTsfm.rotation;
				return p.IsIdentity ? localRotation : p * localRotation;
			}
			set
			{
				Quaternion p = parentTsfm == null ? Quaternion.identity : parentTsfm.rotation;
				localRotation = p.IsIdentity ? value : Quaternion.Inverse(p) * value;
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTsfm == null ? localScale : Vector3.Scale(parentTsfm.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Divide(v.x, s.x), Divide(v.y, s.y), Divide(v.z, s.z));
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches only direct children by their exact name. Unity also accepts a slash-separated
		/// path to a deeper child.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotation * turn;
			else rotation = turn * rotation;
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray()) child.parent = null;
		}
	}
}
