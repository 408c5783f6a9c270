// Stand-in for the game engine's player loop: the host's part. It keeps the one world (scene objects and
// prefabs), sends the behaviours their messages frame by frame on a simulated clock, clones with
// Instantiate, destroys at the end of the frame and loads levels from a table of scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Seconds of real time a frame takes.</summary>
		public const float step = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string levelToLoad;
		static int hold, frame;

		/// <summary>What the host feeds the next frame's input with.</summary>
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		/// <summary>Text typed this frame, taken by a GUI text field.</summary>
		public static string typed = "";

		/// <summary>Exceptions thrown by the scripts' messages; the engine reports them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>The objects in the scene, for the host to look at.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => g.InScene).ToArray(); } }

		/// <summary>Empties the world and sets every engine state back to its start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			pending.Clear();
			levels.Clear();
			errors.Clear();
			Physics.touching.Clear();
			levelToLoad = null;
			hold = frame = 0;
			Time.Reset();
			Input.Reset();
			mouseHeld = false;
			mousePosition = Vector3.zero;
			keys.Clear();
			touches = new Touch[0];
			typed = "";
			Screen.width = 768;
			Screen.height = 1024;
			Application.Reset();
			AudioListener.pause = false;
			AudioListener.volume = 1;
			PlayerPrefs.Open(null);
			GUI.Reset();
			Random.seed = 1;
		}

		/// <summary>A new object outside the scene: it gets no messages, Find and physics miss it.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>
		/// Runs a builder as the engine loads a scene: the objects it makes get Awake and OnEnable only
		/// when it is done, so the fields it sets are in place before.
		/// </summary>
		public static void Build(Action build)
		{
			hold++;
			try
			{
				build();
			}
			finally
			{
				Release();
			}
		}

		static void Release()
		{
			if (--hold > 0) return;
			GameObject[] list = pending.ToArray();
			pending.Clear();
			foreach (GameObject go in list) Activate(go);
		}

		/// <summary>Puts a scene builder into the level table under the next build index.</summary>
		public static void AddLevel(string name, Action build)
		{
			int i = levels.FindIndex(l => l.Key == name);
			if (i >= 0) levels[i] = new KeyValuePair<string, Action>(name, build);
			else levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static void RequestLevel(string name) { levelToLoad = name; }

		internal static void RequestLevel(int index) { levelToLoad = levels[index].Key; }

		/// <summary>Loads a level now: the scene's objects go (but those kept), then its builder runs.</summary>
		public static void Load(string name)
		{
			Application.isLoadingLevel = true;
			foreach (GameObject g in objects.Where(o => o.transform.parent == null && o.InScene && !o.keep).ToArray())
				DestroyNow(g);
			Destroys();
			Application.isLoadingLevel = false;
			if (levels.FindIndex(l => l.Key == name) < 0) AddLevel(name, null);
			int index = levels.FindIndex(l => l.Key == name);
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			Physics.touching.Clear();
			Build(levels[index].Value ?? delegate { });
		}

		/// <summary>One frame: input, FixedUpdate, triggers, Update, coroutines, LateUpdate, OnGUI, destroys, level load.</summary>
		public static void Frame()
		{
			frame++;
			Time.Advance();
			Input.Read(mouseHeld, mousePosition, touches);
			Starts();
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Move();
			}
			Physics.Triggers();
			Starts();
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed) coroutines.Remove(c);
				else if (c.owner.owner.Live && c.lastFrame != frame && Time.now + 1e-6 >= c.resumeAt) Step(c);
			}
			Each("LateUpdate");
			Each("OnGUI");
			typed = "";
			Destroys();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		/// <summary>Runs frames for a number of seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / step); n > 0; n--) Frame();
		}

		/// <summary>Runs frames until done answers true, for at most maxSeconds; answers done.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (int n = (int)Math.Round(maxSeconds / step); n > 0 && !done(); n--) Frame();
			return done();
		}

		/// <summary>A tap at a screen point: a frame with the button down there, then one with it up.</summary>
		public static void Tap(Vector3 screenPoint)
		{
			mousePosition = screenPoint;
			mouseHeld = true;
			Frame();
			mouseHeld = false;
			Frame();
		}

		/// <summary>Sends a message to every behaviour in the scene, as the engine does with OnApplicationPause.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && mb.owner.InScene) Call(mb, message, value);
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || !mb.live || mb.started || !mb.owner.Live) continue;
				mb.started = true;
				Call(mb, "Start", null);
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.live && mb.started && mb.owner.Live) Call(mb, message, null);
		}

		internal static void Activate(GameObject go)
		{
			if (hold > 0)
			{
				if (!pending.Contains(go)) pending.Add(go);
				return;
			}
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.destroyed || !go.Live) continue;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake", null);
				}
				if (mb.enabled && !mb.live && !mb.destroyed && go.Live)
				{
					mb.live = true;
					Call(mb, "OnEnable", null);
				}
			}
		}

		/// <summary>Calls a message method, private or public, found by name; its parameter may be left out.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value)
		{
			Type type = mb.GetType();
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				object result = m.Invoke(mb, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = mb, routine = routine };
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = frame;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : Time.now + wait.seconds;
			if (!coroutines.Contains(c)) coroutines.Add(c);
		}

		static void Destroys()
		{
			while (true)
			{
				List<KeyValuePair<Object, double>> due = destroyQueue.Where(p => p.Value <= Time.now + 1e-6).ToList();
				if (due.Count == 0) break;
				destroyQueue.RemoveAll(due.Contains);
				foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
			}
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is Transform)
			{
				DestroyNow(((Transform)o).gameObject);
				return;
			}
			GameObject go = o as GameObject;
			if (go == null)
			{
				MonoBehaviour mb = o as MonoBehaviour;
				if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
				o.destroyed = true;
				Component c = o as Component;
				if (c != null) c.owner.components.Remove(c);
				return;
			}
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			foreach (GameObject g in all)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
			}
			Transform parent = go.transform.parent;
			if ((object)parent != null) parent.children.Remove(go.transform);
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
		}

		/// <summary>
		/// Instantiate: clones the whole hierarchy with all components into the scene. Public fields of the
		/// scripts (and all state of the engine's own components) are copied, with references into the
		/// cloned hierarchy pointing at the clones; private fields of the scripts keep their initial values.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			hold++;
			try
			{
				GameObject copy = CloneTree(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				copy.transform.localPosition = position ?? src.transform.position;
				copy.transform.localRotation = rotation ?? src.transform.rotation;
			}
			finally
			{
				Release();
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.active = src.active;
			Transform t = go.transform, s = src.transform;
			map[src] = go;
			map[s] = t;
			if (parent != null) t.parent = parent;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Component c in src.components.ToArray())
				if (!(c is Transform) && !c.destroyed) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in s.children.ToArray())
				if (!child.destroyed) CloneTree(child.gameObject, t, map);
			Activate(go);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || f.IsPublic && !f.IsInitOnly) f.SetValue(dst, Map(f.GetValue(src), map, engine));
			if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
		}

		static object Map(object value, Dictionary<Object, Object> map, bool engine)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped)) return mapped;
			if (engine && value is Material) return ((Material)value).Clone();
			Array a = value as Array;
			if (a == null) return value;
			Array b = (Array)a.Clone();
			if (!a.GetType().GetElementType().IsValueType)
				for (int i = 0; i < b.Length; i++) b.SetValue(Map(a.GetValue(i), map, engine), i);
			return b;
		}
	}
}
