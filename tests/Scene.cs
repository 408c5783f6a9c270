using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' one shared scene-building helper: it does the engine's part, building scenes and prefabs
/// in code on an empty world.
/// </summary>
static class Scene
{
	/// <summary>Starts from an empty world and loads a level built as the engine loads a scene.</summary>
	public static void Level(string name, Action build)
	{
		Host.Reset();
		global::Hero.hero = null;
		global::Hero.heartCounter = 0;
		DistanceCounter.distance = 0;
		MainCamera.tsfm = null;
		MainCamera.aspectScale = 1;
		LevelCountDown.isTimeOK = new bool[2];
		LevelCountDown.progressValue = new float[2];
		LevelCountDown.realTimeOffset = new float[2];
		Shop.itemId = Shop.ItemId.None;
		GameCenter.Authentication_Result = GameCenter.AUTHENTICATION_STATE_READY;
		GameCenter.Submit_Score_Result = GameCenter.SUBMIT_SCORE_STATE_NONE;
		GameCenter.Submit_Achievement_Result = GameCenter.SUBMIT_ACHIEVEMENT_STATE_NONE;
		Host.AddLevel(name, build);
		Host.Load(name);
	}

	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Prefab(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Child(this GameObject parent, string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, x, y, z);
		go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// <summary>Adds a box collider and sets the box's size.</summary>
	public static GameObject Box(this GameObject go, float w = 1, float h = 1)
	{
		go.transform.localScale = new Vector3(w, h, 1);
		go.Add<Collider>();
		return go;
	}

	/// <summary>The main camera: 10 units high, 7.5 wide on the 768x1024 screen, at z -10.</summary>
	public static GameObject Camera(float y = 0)
	{
		GameObject cam = Obj("Main Camera", 0, y, -10, "MainCamera");
		cam.Add<Camera>();
		cam.Add<Light>();
		cam.Add<MainCamera>(m => m.screenOriginalScale = 0.75f);
		return cam;
	}

	/// <summary>The hero at its left start, with its sprite, collider and shield anchor.</summary>
	public static Hero Hero(float x = -2, float y = -3)
	{
		GameObject go = Obj("Hero", x, y, 0, "Player").Box();
		go.Add<PackedSprite>();
		go.Child("ShieldPos", x, y + 0.5f);
		return go.Add<Hero>();
	}

	/// <summary>Adds the particle emitter and collider of something the hero flares when it takes it.</summary>
	public static GameObject Flare(this GameObject go)
	{
		go.Add<ParticleEmitter>();
		return go.Box();
	}

	/// <summary>A child holding a SpriteText.</summary>
	public static SpriteText Text(this GameObject parent, string name)
	{
		return parent.Child(name).Add<SpriteText>();
	}

	public static GameObject[] All(string name) { return Host.SceneObjects.Where(g => g.name == name).ToArray(); }

	public static int Count(string name) { return All(name).Length; }

	/// <summary>Puts a clone of a prefab on the hero, so that they touch in the next frame, and runs that frame.</summary>
	public static GameObject Hit(GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, global::Hero.hero.transform.position, Quaternion.identity);
		Host.Frame();
		return go;
	}

	/// <summary>A combo skill prefab: its sprite, SkillCommon and the skill script.</summary>
	public static GameObject Skill<T>(Action<T> set = null) where T : Component
	{
		GameObject go = Prefab("Skill");
		go.Add<Renderer>();
		go.Add<PackedSprite>();
		go.Add<SkillCommon>();
		go.Add(set);
		return go;
	}

	/// <summary>A private field of a script, for what a script keeps to itself (a game's state).</summary>
	public static object Field(object script, string name)
	{
		return script.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(script);
	}

	/// <summary>Scene buttons with colliders, named as the scripts look for them, in a row low on the screen.</summary>
	public static void Buttons(params string[] names)
	{
		for (int i = 0; i < names.Length; i++) Obj(names[i], -3 + 1.5f * i, -4.5f).Box().Add<Renderer>();
	}

	public static Vector3 Screen(Vector3 world) { return UnityEngine.Camera.main.WorldToScreenPoint(world); }

	/// <summary>A tap on a world point.</summary>
	public static void Tap(Vector3 world) { Host.Tap(Screen(world)); }
}
