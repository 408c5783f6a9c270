// Stand-in for the game engine's services (UnityEngine 3): time, input, screen, application and levels,
// saved preferences, logging and a plain box physics. The host sets what a device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float timeScale = 1;
		public static float deltaTime;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Grows by Host.step each frame rather than by wall-clock time, as it does in Unity.
		/// </summary>
		public static float realtimeSinceStartup;

		internal static void Advance()
		{
			deltaTime = Host.step * timeScale;
			now += 0.02 * timeScale;
			realtimeSinceStartup += Host.step;
		}

		internal static void Reset()
		{
			now = 0;
			timeScale = 1;
			deltaTime = 0;
			realtimeSinceStartup = 0;
		}
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;

		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		static bool held, down, up;
		static Vector3 position;
		static Touch[] current = new Touch[0];

		internal static void Read(bool mouseHeld, Vector3 mousePosition, Touch[] touches)
		{
			down = mouseHeld && !held;
			up = !mouseHeld && held;
			held = mouseHeld;
			position = mousePosition;
			current = touches.ToArray();
		}

		internal static void Reset()
		{
			held = down = up = false;
			position = Vector3.zero;
			current = new Touch[0];
		}

		/// <summary>
		/// Only button 0 is tracked; other buttons always answer false, while Unity reports the
		/// right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Vector3 mousePosition { get { return position; } }
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return current.ToArray(); } }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public enum SystemLanguage { Chinese, English }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static bool isLoadingLevel;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isEditor { get { return false; } }

		/// <summary>The last address OpenURL was given; nothing is opened.</summary>
		public static string openedURL;
		/// <summary>Set by Quit; the host ends the run.</summary>
		public static bool quitting;

		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		public static void LoadLevel(int index) { Host.RequestLevel(index); }

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit() { quitting = true; }

		internal static void Reset()
		{
			loadedLevelName = "";
			loadedLevel = 0;
			isLoadingLevel = false;
			platform = RuntimePlatform.LinuxPlayer;
			systemLanguage = SystemLanguage.English;
			openedURL = null;
			quitting = false;
		}
	}

	/// <summary>Saved preferences, kept in a file when the host opens one (one "type key value" line each).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		/// <summary>Starts from what the file holds; null keeps them in memory only, starting empty.</summary>
		public static void Open(string file)
		{
			values.Clear();
			path = file;
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[0] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
			}
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (path == null) return;
			// Rewrites the whole file on every set, whereas Unity writes preferences on
			// PlayerPrefs.Save or on quit.
			File.WriteAllLines(path, values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t"
				+ Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute { }

	public enum ForceMode { Acceleration }

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>
	/// Boxes only: a collider is a box centred on its transform with the size of |lossyScale|. Only active
	/// scene objects take part; two colliders of different hierarchies that begin to overlap both get
	/// OnTriggerEnter.
	/// </summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static Collider[] Colliders()
		{
			return Host.objects.Where(g => g.Live).SelectMany(g => g.components.OfType<Collider>().Where(c => !c.destroyed)).ToArray();
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		static Vector3 Half(Collider c)
		{
			Vector3 s = c.transform.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
		}

		/// <summary>
		/// A ray that starts inside a box hits it at distance 0, while Unity's raycasts miss
		/// colliders that contain their origin.
		/// </summary>
		static bool Cast(Vector3 origin, Vector3 direction, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders())
			{
				Vector3 centre = c.transform.position, half = Half(c);
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = Axis(origin, i), d = Axis(direction, i), lo = Axis(centre, i) - Axis(half, i), hi = Axis(centre, i) + Axis(half, i);
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < lo || o > hi) near = far + 1;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { collider = c, distance = near, point = origin + direction * near };
			}
			return hit.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Cast(ray.origin, ray.direction, distance, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Cast(start, (end - start).normalized, (end - start).magnitude, out hitInfo);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 centre = c.transform.position, half = Half(c);
				float d = 0;
				for (int i = 0; i < 3; i++)
				{
					float gap = Math.Max(0, Math.Abs(Axis(position, i) - Axis(centre, i)) - Axis(half, i));
					d += gap * gap;
				}
				return d <= radius * radius;
			}).ToArray();
		}

		/// <summary>
		/// Bodies only fall and drift: nothing stops them on meeting a collider, unlike Unity's
		/// solver.
		/// </summary>
		internal static void Move()
		{
			foreach (Rigidbody rb in Host.objects.Where(g => g.Live).Select(g => g.rigidbody).Where(r => r != null).ToArray())
			{
				if (rb.useGravity) rb.velocity += gravity * Host.step;
				rb.transform.position += rb.velocity * Host.step;
			}
		}

		/// <summary>
		/// Overlapping colliders of different roots fire with no Rigidbody or isTrigger needed,
		/// though Unity requires them, and only OnTriggerEnter is sent, never OnTriggerStay or
		/// OnTriggerExit.
		/// </summary>
		internal static void Triggers()
		{
			Collider[] all = Colliders();
			List<KeyValuePair<Collider, Collider>> began = new List<KeyValuePair<Collider, Collider>>();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root) continue;
					Vector3 d = a.transform.position - b.transform.position, h = Half(a) + Half(b);
					if (Math.Abs(d.x) >= h.x || Math.Abs(d.y) >= h.y || Math.Abs(d.z) >= h.z) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) began.Add(pair);
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (KeyValuePair<Collider, Collider> p in began)
			{
				if (!p.Key.destroyed && !p.Value.destroyed) p.Key.gameObject.SendMessage("OnTriggerEnter", p.Value);
				if (!p.Key.destroyed && !p.Value.destroyed) p.Value.gameObject.SendMessage("OnTriggerEnter", p.Key);
			}
		}
	}
}
