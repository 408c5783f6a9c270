/*
 * Drives the climbing levels through the Scene and Host helpers and checks the hero, camera,
 * layout, pickups, combos, game-over and record behaviour over simulated time. Each test builds
 * its level in a Scene.Level callback, then advances time with Host.Frame, Host.Run or
 * Host.RunUntil and inspects component state. Many checks read shared statics such as Hero.hero,
 * Hero.heartCounter, DistanceCounter.distance, Time.timeScale and PlayerPrefs. The later
 * assertions therefore depend on the values each test sets inside its builder.
 */
using UnityEngine;
using Xunit;

public class ClimbTests
{
	[Fact]
	public void HeroWaitsASecondThenClimbsFromItsLeftLimit()
	{
		Hero hero = null;
		Scene.Level("LevelDream", () => { Scene.Camera(); hero = Scene.Hero(); });
		// At 0.9 s the hero must still be at its start height of -3, so the climb has not begun
		// within the first second.
		Host.Run(0.9f);
		Assert.Equal(-3, hero.transform.position.y, 3);
		// By 4 s in total the hero has climbed for about 3 s from the left limit x -2. It should
		// be 14.8 to 15 units above its start, roughly five units a second.
		Host.Run(3.1f);
		Assert.Equal(Hero.MoveState.ToUp, hero.moveState);
		Assert.Equal(-2, hero.leftMinPosX);
		Assert.InRange(hero.transform.position.y + 3, 14.8f, 15f);
	}

	[Fact]
	public void CameraScrollsWithTheHeroAndScalesToTheScreen()
	{
		Transform cam = null, child = null;
		Scene.Level("LevelDream", () =>
		{
			cam = Scene.Camera().transform;
			cam.GetComponent<MainCamera>().screenOriginalScale = 0.6f;
			child = cam.gameObject.Child("Icon", 2, 0, 0).transform;
			Scene.Hero();
		});
		// With a screen original scale of 0.6, the camera is expected to report an aspect scale of
		// 1.25.
		Assert.Equal(1.25f, MainCamera.aspectScale, 4);
		// The icon placed at local x 2 under the camera ends at world x 2.5, which is 2 times the
		// 1.25 aspect scale.
		Assert.Equal(2.5f, child.position.x, 4);
		Host.Run(3);
		// After 3 s the camera follows the hero and keeps about 3 units above it, within 0.2.
		Assert.Equal(Hero.hero.transform.position.y + 3, cam.position.y, 0.2);
		Assert.True(cam.position.y > 9);
	}

	[Fact]
	public void DistanceCounterShowsTheWholeUnitsClimbed()
	{
		SpriteText text = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			Scene.Hero();
			GameObject counter = Scene.Obj("Distance");
			text = counter.Add<SpriteText>();
			counter.Add<DistanceCounter>();
		});
		// After 4 s the hero has climbed 14.8 to 15 units, and the counter shows only the whole
		// part, 14.
		Host.Run(4);
		Assert.Equal("14", text.Text);
		Assert.Equal(14, DistanceCounter.distance);
	}
}

public class ClimbLayoutTests
{
	[Fact]
	public void BoardJumpsFourViewHeightsOnceTwoBelowTheCamera()
	{
		Transform low = null, high = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			low = Scene.Obj("Board1", 0, -10.5f).Add<Board>().transform;
			high = Scene.Obj("Board2", 0, -9.5f).Add<Board>().transform;
		});
		// After one frame the board at -10.5 has moved up by 20 to 9.5, while the one at -9.5
		// stays, so the cut-off lies between these heights.
		Host.Frame();
		Assert.Equal(9.5f, low.position.y, 4);
		Assert.Equal(-9.5f, high.position.y, 4);
	}

	[Fact]
	public void AutoPosPushesOffCentreObjectsOutwardByTheAspectScale()
	{
		Transform left = null, centre = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera().GetComponent<MainCamera>().screenOriginalScale = 0.6f;
			left = Scene.Obj("Left", -2, 1).Add<AutoPos>().transform;
			centre = Scene.Obj("Centre", 0, 1).Add<AutoPos>().transform;
		});
		// The object at x -2 is pushed out to -2.625, while the one at x 0 keeps its place.
		Host.Frame();
		Assert.Equal(-2.625f, left.position.x, 4);
		Assert.Equal(0, centre.position.x);
	}
}

public class DodgeTests
{
	[Fact]
	public void TapCrossesMirroredToTheFarLimitButNotOnButtonsOrWhilePaused()
	{
		Hero hero = null;
		Scene.Level("LevelDream", () => { Scene.Camera(); hero = Scene.Hero(); Scene.Obj("BtnPause", 3, 4).Box(); });
		Host.Run(1.1f);
		// A tap on the pause box must not start a dodge, so the hero keeps climbing.
		Scene.Tap(new Vector3(3, 4, 0));
		Assert.Equal(Hero.MoveState.ToUp, hero.moveState);
		// A tap at screen point (384, 512), away from any button, starts the dodge to the right.
		// The hero is mirrored with x scale -1 and turned 180 degrees.
		Host.Tap(new Vector3(384, 512, 0));
		Assert.Equal(Hero.MoveState.ToRight, hero.moveState);
		Assert.Equal(-1, hero.transform.localScale.x);
		Assert.Equal(180, hero.transform.eulerAngles.z);
		// Half a second later the hero has reached the far limit x 2, opposite the left limit -2,
		// and climbs again.
		Host.Run(0.5f);
		Assert.Equal(Hero.MoveState.ToUp, hero.moveState);
		Assert.Equal(2, hero.transform.position.x);
		// With time scale zero, a tap and half a second of running leave the hero's position and
		// state unchanged.
		Time.timeScale = 0;
		Vector3 at = hero.transform.position;
		Host.Tap(new Vector3(384, 512, 0));
		Host.Run(0.5f);
		Assert.Equal(at, hero.transform.position);
		Assert.Equal(Hero.MoveState.ToUp, hero.moveState);
	}
}

public class CrashTests
{
	[Fact]
	public void HeroHittingABarrierFallsAndIsDeadBelowTheView()
	{
		Hero hero = null;
		// The barrier at x -2, y 0 lies on the hero's climbing line from the left limit.
		Scene.Level("LevelDream", () => { Scene.Camera(); hero = Scene.Hero(); Scene.Obj("Barrier1", -2, 0).Box(); });
		// RunUntil reports whether the condition held within the given seconds. The hero must
		// first fall and then die.
		Assert.True(Host.RunUntil(() => hero.moveState == Hero.MoveState.ToDown, 3));
		Assert.True(Host.RunUntil(() => hero.moveState == Hero.MoveState.Dead, 3));
		// Death is expected only once the hero is more than 7 units below the camera.
		Assert.True(hero.transform.position.y < Camera.main.transform.position.y - 7);
	}

	[Fact]
	public void ListenerSpawnsTheGameOverMenuOnceForADeadHero()
	{
		Scene.Level("LevelDream", () =>
		{
			GameObject cam = Scene.Camera();
			Scene.Hero();
			cam.Add<AplicationListener>(l => { l.bgSound = cam.Add<AudioSource>(); l.gameOverPrefab = Scene.Prefab("GameOver").transform; });
		});
		Host.Frame();
		Hero.hero.moveState = Hero.MoveState.Dead;
		Host.Run(0.5f);
		Assert.Equal(1, Scene.Count("GameOver(Clone)"));
		// After spawning the menu, the listener switches the hero to Invincible, and half a second
		// of updates leaves only one menu.
		Assert.Equal(Hero.MoveState.Invincible, Hero.hero.moveState);
	}

	/// <summary>
	/// Builds a game-over menu at z -5 with its three text fields and its notice and shop prefabs
	/// wired up.
	/// </summary>
	static GameOverMenu Menu()
	{
		GameObject go = Scene.Obj("GameOver", 0, 0, -5);
		return go.Add<GameOverMenu>(m =>
		{
			m.bestText = go.Text("Best");
			m.heightText = go.Text("Height");
			m.diamondText = go.Text("Hearts");
			m.DlgNotice = Scene.Prefab("DlgNotice").transform;
			m.ShopMenuPrefab = Scene.Prefab("Shop").transform;
		});
	}

	[Fact]
	public void GameOverMenuSavesABeatenBestAndStopsTimeAndAudioUntilRemoved()
	{
		GameOverMenu menu = null;
		Scene.Level("LevelPink", () =>
		{
			// The saved best is 20 and the run reached 25, so 25 is stored as the new best and
			// shown for both best and height, with 7 hearts.
			PlayerPrefs.SetInt("distanceCountLevelPink", 20);
			PlayerPrefs.SetFloat("SoundVolume", 1);
			DistanceCounter.distance = 25;
			Hero.heartCounter = 7;
			Scene.Camera();
			menu = Menu();
		});
		// While the menu exists, time is stopped and audio is paused.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(25, PlayerPrefs.GetInt("distanceCountLevelPink"));
		Assert.Equal(new[] { "25", "25", "7" }, new[] { menu.bestText.Text, menu.heightText.Text, menu.diamondText.Text });
		// Destroying the menu and running a frame must restore time scale 1 and unpaused audio.
		Object.Destroy(menu.gameObject);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		// A run of 5, below the saved 20, leaves the shown best at 20.
		Scene.Level("LevelPink", () => { PlayerPrefs.SetInt("distanceCountLevelPink", 20); DistanceCounter.distance = 5; Scene.Camera(); menu = Menu(); });
		Assert.Equal("20", menu.bestText.Text);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void GameOverButtonsRetryOpenOneShopAndGoToTheMenu()
	{
		GameOverMenu menu = null;
		Scene.Level("LevelPink", () => { Scene.Camera(); menu = Menu(); });
		// One retry and two shop presses together must leave exactly one notice dialog and one
		// shop.
		menu.SendMessage("BtnRetry");
		menu.SendMessage("BtnShop");
		menu.SendMessage("BtnShop");
		Host.Frame();
		Assert.Equal(1, Scene.Count("DlgNotice(Clone)"));
		Assert.Equal(1, Scene.Count("Shop(Clone)"));
		menu.SendMessage("BtnMenu");
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Retry inside a level reloads that level: the old menu is gone and the level builder has
		// made a new one.
		Host.AddLevel("LevelDream", () => { Scene.Camera(); menu = Menu(); });
		Host.Load("LevelDream");
		GameOverMenu first = menu;
		menu.SendMessage("BtnRetry");
		Host.Frame();
		Assert.True(first == null && menu != null);
		Assert.Equal("LevelDream", Application.loadedLevelName);
	}
}

public class RecordTests
{
	[Fact]
	public void PassingTheSavedBestSlowsTimeOnceWithSoundAndFirework()
	{
		AudioSource sound = null;
		Scene.Level("LevelDream", () =>
		{
			PlayerPrefs.SetInt("distanceCountLevelDream", 3);
			Scene.Camera();
			Scene.Hero();
			GameObject counter = Scene.Obj("Distance");
			counter.Add<SpriteText>();
			sound = counter.Add<AudioSource>();
			counter.Add<DistanceCounter>(d =>
			{
				d.recordSound = sound;
				d.recordBanner = Scene.Prefab("Banner", 0, 0, 1).transform;
				d.fireWorkPrefab = Scene.Prefab("Firework").transform;
			});
		});
		Host.Frame();
		Assert.Equal(0, GameObject.Find("Banner(Clone)").transform.position.y, 4);
		// Passing the saved best of 3 halves the time scale and plays the record sound.
		Assert.True(Host.RunUntil(() => Time.timeScale == 0.5f, 3));
		Assert.True(sound.isPlaying);
		// The slowdown still holds after 1.1 s, has ended after about 3.1 s, and one firework has
		// been spawned.
		Host.Run(1.1f);
		Assert.Equal(0.5f, Time.timeScale);
		Host.Run(2);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Scene.Count("Firework(Clone)"));
	}
}

public class HeartTests
{
	[Fact]
	public void HeroTakesAHeartWithAFlareButNoneWhileInvincible()
	{
		GameObject heart = null, later = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			Scene.Hero();
			// The first heart at (-2, -1) lies on the hero's path, while the second at y 3 is
			// reached only later.
			heart = Scene.Obj("Heart", -2, -1, 0, "Heart").Flare();
			heart.Add<AudioSource>();
			later = Scene.Obj("Heart", -2, 3, 0, "Heart").Flare();
		});
		// Taking a heart raises the counter, saves it under heartCount, starts the flare and
		// sound, and shrinks the heart to zero scale.
		Assert.True(Host.RunUntil(() => Hero.heartCounter == 1, 3));
		Assert.Equal(1, PlayerPrefs.GetInt("heartCount"));
		Assert.True(heart.particleEmitter.emit && heart.audio.isPlaying);
		Assert.Equal(Vector3.zero, heart.transform.localScale);
		// The heart's collider is expected to be gone one frame after pickup.
		Host.Frame();
		Assert.Null(heart.collider);
		// While invincible, the hero passes the second heart without taking it or starting its
		// flare.
		Hero.hero.moveState = Hero.MoveState.Invincible;
		Host.Run(1.5f);
		Assert.Equal(1, Hero.heartCounter);
		Assert.False(later.particleEmitter.emit);
	}

	[Fact]
	public void LevelCountDownLoadsTheSavedHeartsOrSavesTheDefault()
	{
		// With no saved count, the current counter 4 is saved; with a saved 9, the counter is
		// loaded from it.
		Scene.Level("LevelDream", () => { Hero.heartCounter = 4; Scene.Obj("Progress").Add<LevelCountDown>(); });
		Assert.Equal(4, PlayerPrefs.GetInt("heartCount"));
		Scene.Level("LevelDream", () => { PlayerPrefs.SetInt("heartCount", 9); Scene.Obj("Progress").Add<LevelCountDown>(); });
		Assert.Equal(9, Hero.heartCounter);
	}
}

public class ComboTests
{
	[Fact]
	public void KillsWhileDodgingCountAndTheThirdOfAKindPlacesItsCombo()
	{
		Hero hero = null;
		GameObject fly = null, walk = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			hero = Scene.Hero();
			hero.combiWalkEffect = Scene.Prefab("WalkCombo").transform;
			fly = Scene.Prefab("Fly", 0, 0, 0, "EnemyCombiFly").Flare();
			walk = Scene.Prefab("Walk", 0, 0, 0, "EnemyCombiWalk").Flare();
		});
		Host.Run(1.1f);
		// The tap starts a dodge, so the following kills happen while dodging.
		Host.Tap(new Vector3(384, 512, 0));
		// Two fly kills count 2. A walk kill then emits its flare and resets the fly count to 0.
		Scene.Hit(fly);
		Scene.Hit(fly);
		Assert.Equal(2, hero.combiFlyCounter);
		Assert.True(Scene.Hit(walk).particleEmitter.emit);
		Assert.Equal(0, hero.combiFlyCounter);
		// The third walk kill places one WalkCombo effect and resets the walk count.
		Scene.Hit(walk);
		Scene.Hit(walk);
		Assert.Equal(0, hero.combiWalkCounter);
		Assert.Equal(1, Scene.Count("WalkCombo(Clone)"));
		// Once the dodge has ended, touching a fly makes the hero fall.
		Host.Run(0.5f);
		Scene.Hit(fly);
		Assert.Equal(Hero.MoveState.ToDown, hero.moveState);
	}

	[Fact]
	public void IconSlotShowsTheIconOfTheCountedKind()
	{
		IcoCombi slot = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			Scene.Hero();
			slot = Scene.Obj("Slot", 1, 4).Add<IcoCombi>(i => { i.icoIndex = 2; i.icoFlyPrefab = Scene.Prefab("IcoFly").transform; });
		});
		// The slot with index 2 shows the fly icon at a fly count of 2 and has no child once the
		// count drops to 1.
		Hero.hero.combiFlyCounter = 2;
		Host.Frame();
		Assert.Equal("IcoFly(Clone)", slot.transform.GetChild(0).name);
		Hero.hero.combiFlyCounter = 1;
		Host.Frame();
		Assert.Equal(0, slot.transform.childCount);
	}

	[Fact]
	public void TrailIsTintedAndEmitsWhileACountIsSet()
	{
		RideTial trail = null;
		Color[] colors = { Color.white, new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), Color.black };
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			Scene.Hero();
			GameObject go = Scene.Obj("Trail");
			go.Add<Renderer>();
			go.Add<ParticleEmitter>();
			trail = go.Add<RideTial>(r => r.tailColor = colors);
		});
		// A walk count of 1 tints the trail with colors[1] and turns emission on, and a count of 0
		// turns emission off.
		Hero.hero.combiWalkCounter = 1;
		Host.Frame();
		Assert.True(trail.particleEmitter.emit);
		Assert.Equal(colors[1], trail.renderer.material.colors["_TintColor"]);
		Hero.hero.combiWalkCounter = 0;
		Host.Frame();
		Assert.False(trail.particleEmitter.emit);
	}
}
