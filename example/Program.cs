// The start: does the engine's part for one level, LevelDream. It builds the scene in code (blank art),
// runs frames, taps at the seconds given on the command line and prints one line a second until the hero
// dies or the time limit passes. Saved preferences are kept in a file beside the program between runs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Compared with realtimeSinceStartup, which grows by Host.step (0.02 s) each frame, so the
	/// limit is about 4500 frames.
	/// </summary>
	const float timeLimit = 90;

	static void Main(string[] args)
	{
		// Parsed with the invariant culture so "2.5" reads the same in every locale, and sorted so
		// one index can walk the taps in time order; a non-numeric argument throws here.
		float[] taps = args.Select(a => float.Parse(a, CultureInfo.InvariantCulture)).OrderBy(t => t).ToArray();
		Host.Reset();
		// Must follow Host.Reset, which calls PlayerPrefs.Open(null) and so empties the
		// preferences; opening the file afterwards loads this run's saved values.
		PlayerPrefs.Open(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Host.AddLevel("LevelDream", BuildLevelDream);
		Host.Load("LevelDream");
		// Load gives Awake and OnEnable, but Start comes only inside Frame, so one frame runs
		// before the scene is searched.
		Host.Frame();
		// Instantiate names copies with "(Clone)", and prefabs lie outside the scene where Find
		// misses them, so only a copy placed by the scripts is found.
		GameObject banner = GameObject.Find("RecordBanner(Clone)");
		Console.WriteLine(banner == null ? "No saved best yet." : "Record banner at the saved best, height " + (int)(banner.transform.position.y + 3));
		Console.WriteLine("Hearts at the start: " + Hero.heartCounter);
		int tap = 0, second = 0;
		while (Time.realtimeSinceStartup < timeLimit && !Application.quitting)
		{
			// At most one tap per pass, and Tap runs two frames (button down, then up): taps given
			// as "3 3" fire one after the other, about 0.04 s apart.
			if (tap < taps.Length && Time.realtimeSinceStartup >= taps[tap])
			{
				tap++;
				Console.WriteLine("tap at " + Time.realtimeSinceStartup.ToString("F2", CultureInfo.InvariantCulture) + " s");
				Host.Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			}
			else
				Host.Frame();
			// A pass advances the clock by at most 0.04 s, so no whole second is skipped.
			if ((int)Time.realtimeSinceStartup > second)
			{
				second = (int)Time.realtimeSinceStartup;
				Console.WriteLine(second + " s: distance " + DistanceCounter.distance + ", hearts " + Hero.heartCounter + ", hero " + Hero.hero.moveState);
			}
			GameObject gameOver = GameObject.Find("GameOver(Clone)");
			if (gameOver != null)
			{
				GameOverMenu menu = gameOver.GetComponent<GameOverMenu>();
				// These fields point at the clone's own Best, Height and Hearts children, because
				// Clone remaps references inside the copied hierarchy.
				Console.WriteLine("Game over. Best " + menu.bestText.Text + ", height " + menu.heightText.Text + ", hearts " + menu.diamondText.Text);
				return;
			}
		}
		Console.WriteLine("Time limit reached.");
	}

	/// <summary>
	/// Physics treats a collider as a box of size |lossyScale| at its position, so w and h also set
	/// the box size; depth is always 1.
	/// </summary>
	static GameObject Make(GameObject go, float x, float y, float z, float w = 1, float h = 1, string tag = "Untagged")
	{
		go.tag = tag;
		go.transform.position = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}

	static SpriteText Text(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<SpriteText>();
	}

	/// <summary>
	/// Host.Load runs this inside Host.Build, so Awake and OnEnable wait until every field below is
	/// set.
	/// </summary>
	static void BuildLevelDream()
	{
		// Prefab objects get no messages and no physics; only copies made with Instantiate act.
		GameObject heart = Make(Host.Prefab("Heart"), 0, 0, 0, 0.6f, 0.6f, "Heart");
		heart.AddComponent<Collider>();
		heart.AddComponent<ParticleEmitter>();
		heart.AddComponent<AudioSource>();

		GameObject[] barriers = new GameObject[3];
		for (int i = 0; i < barriers.Length; i++)
		{
			// Barrier i sits at x = -2 + 0.3i, y = 7 + i with width 1.2 + 0.4i: for i = 2 that is
			// x -1.4, y 9, width 2.0.
			barriers[i] = Make(Host.Prefab("Barrier" + (i + 1)), -2 + 0.3f * i, 7 + i, 0, 1.2f + 0.4f * i, 0.8f, "Barrier");
			barriers[i].AddComponent<Collider>();
			barriers[i].AddComponent<BarrierCleaner>().duringTime = 12;
		}
		GameObject stage = Host.Prefab("BarrierGenerater");
		BarrierGenerater generater = stage.AddComponent<BarrierGenerater>();
		generater.barrierPrefab = barriers;
		generater.timeInterval = 1.5f;

		GameObject gameOver = Host.Prefab("GameOver");
		GameOverMenu menu = gameOver.AddComponent<GameOverMenu>();
		menu.bestText = Text(gameOver, "Best");
		menu.heightText = Text(gameOver, "Height");
		menu.diamondText = Text(gameOver, "Hearts");

		// Camera.main takes the first live object tagged MainCamera that has a Camera, so both the
		// tag and the component are needed.
		GameObject camera = Make(new GameObject("Main Camera"), 0, 0, -10, 1, 1, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<Light>();
		camera.AddComponent<MainCamera>().screenOriginalScale = 0.75f;

		GameObject hero = Make(new GameObject("Hero"), -2, -3, 0, 1, 1, "Player");
		hero.AddComponent<Collider>();
		hero.AddComponent<PackedSprite>();
		Make(new GameObject("ShieldPos"), -2, -2.5f, 0).transform.parent = hero.transform;
		hero.AddComponent<Hero>();

		// Added after the hero, so that the generater's Start reads the hero's limits set in the hero's Start.
		ObjectGenerater objects = camera.AddComponent<ObjectGenerater>();
		objects.barrierGeneraterPrefab = new Transform[] { stage.transform };
		objects.collections = new Transform[] { null };
		objects.heartPrefab = heart.transform;
		objects.heartHeightIntervel = 8;
		AplicationListener listener = camera.AddComponent<AplicationListener>();
		listener.bgSound = camera.AddComponent<AudioSource>();
		listener.gameOverPrefab = gameOver.transform;

		GameObject distance = new GameObject("DistanceCounter");
		distance.AddComponent<SpriteText>();
		DistanceCounter counter = distance.AddComponent<DistanceCounter>();
		counter.recordBanner = Host.Prefab("RecordBanner").transform;
		counter.fireWorkPrefab = Host.Prefab("FireWork").transform;
		counter.recordSound = distance.AddComponent<AudioSource>();

		new GameObject("LevelCountDown").AddComponent<LevelCountDown>().duringTime = new float[] { 600, 600 };
	}
}
