/*
 * Tests the spawning scripts: the camera's ObjectGenerater, which runs its stages one after
 * another and places hearts, shields, props and collectables above the view; BarrierGenerater,
 * BarrierRandom and BarrierCleaner, which place and remove obstacles on timers; BarrierDonuts'
 * choice of material; and the shield and bonus pickups. Each test builds its level with
 * Scene.Level and advances game time with Host.Run or Host.RunUntil. The Time.time checks assume
 * game time starts at zero with the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawningTests
{
	static Transform Stage(string name, float duringTime)
	{
		// timeInterval 100 keeps a stage from placing obstacles during these tests, so only its
		// lifetime matters.
		return Scene.Prefab(name).Add<BarrierGenerater>(b => { b.duringTime = duringTime; b.timeInterval = 100; }).transform;
	}

	[Fact]
	public void GeneraterReplacesTheStagesThenRaisesTimeScaleUpTo145()
	{
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera().Add<ObjectGenerater>(g => g.barrierGeneraterPrefab = new[] { Stage("Stage1", 1), Stage("Stage2", 1) });
			Scene.Hero();
		});
		Host.Frame();
		// After one frame the first stage's clone is in place.
		Assert.Equal(1, Scene.Count("Stage1(Clone)"));
		Host.Run(1.1f);
		// Stage1's duringTime of 1 has passed, so its clone is gone and Stage2 follows it.
		Assert.Equal(0, Scene.Count("Stage1(Clone)"));
		// The clone's duringTime reads 0.5, not the prefab's 1.
		Assert.Equal(0.5f, GameObject.Find("Stage2(Clone)").GetComponent<BarrierGenerater>().duringTime);
		Host.Run(0.5f);
		// Half a second later the time scale has risen to 1.02.
		Assert.Equal(1.02f, Time.timeScale, 4);
		float most = 0;
		// The predicate returns false every time, so the full 20 s run and record the highest time
		// scale; 1.45 must be both the peak and the final value.
		Host.RunUntil(() => { most = System.Math.Max(most, Time.timeScale); return false; }, 20);
		Assert.Equal(1.45f, most, 4);
		Assert.Equal(1.45f, Time.timeScale, 4);
	}

	[Fact]
	public void GeneraterPlacesPickupsAboveTheViewAndRemovesTheLatestBelowIt()
	{
		ObjectGenerater generater = null;
		Scene.Level("LevelDream", () =>
		{
			GameObject cam = Scene.Camera();
			Scene.Hero();
			Scene.Obj("Distance").Add<SpriteText>().gameObject.Add<DistanceCounter>();
			generater = cam.Add<ObjectGenerater>(g =>
			{
				g.barrierGeneraterPrefab = new[] { Stage("Stage", 100) };
				g.heartPrefab = Scene.Prefab("Heart").transform;
				// One heart per 2 units of height; raised to 1000 below so no new heart follows
				// the first.
				g.heartHeightIntervel = 2;
				g.collections = new[] { Scene.Prefab("Chicken1").transform };
				g.propsPrefab = new[] { Scene.Prefab("Wheel").transform };
				g.shieldPrefab = Scene.Prefab("Shield").transform;
				// Probability 1 makes every shield chance succeed.
				g.shieldProbability = 1;
				g.shieldHeightInterel = 10;
			});
		});
		Assert.True(Host.RunUntil(() => GameObject.Find("Heart(Clone)") != null, 3));
		Transform heart = GameObject.Find("Heart(Clone)").transform;
		// Hearts land within x -2 to 2 and above the view's top edge, 5 over the camera centre.
		Assert.InRange(heart.position.x, -2, 2);
		Assert.True(heart.position.y > Camera.main.transform.position.y + 5);
		generater.heartHeightIntervel = 1000;
		// The first heart must be removed once it falls below the view.
		Assert.True(Host.RunUntil(() => heart == null, 4));
		Assert.True(Host.RunUntil(() => Scene.All("Shield(Clone)").Any(g => g.transform.position.y > Camera.main.transform.position.y + 5), 3));
		Assert.True(Host.RunUntil(() => GameObject.Find("Wheel(Clone)") != null, 20));
		// The wheel prop first appears 19 s in and the collectable 30 s in.
		Assert.InRange(Time.time, 19, 19.1f);
		Assert.True(Host.RunUntil(() => GameObject.Find("Chicken1(Clone)") != null, 12));
		Assert.InRange(Time.time, 30, 30.1f);
	}

	[Fact]
	public void BarrierGeneraterPlacesObstaclesAboveTheCameraOnARandomSide()
	{
		Scene.Level("LevelDream", () =>
		{
			// The camera sits at y 2 with a changed screenOriginalScale, which sets the side
			// offset checked below.
			Scene.Camera(2).GetComponent<MainCamera>().screenOriginalScale = 0.6f;
			GameObject rock = Scene.Prefab("Barrier1", 2, 6);
			Scene.Obj("Stage").Add<BarrierGenerater>(b => { b.barrierPrefab = new[] { rock }; b.timeInterval = 0.5f; });
		});
		// 5.1 s at one obstacle per 0.5 s gives 8 to 10 obstacles.
		Host.Run(5.1f);
		GameObject[] all = Scene.All("Barrier1(Clone)");
		Assert.InRange(all.Length, 8, 10);
		Assert.All(all, b => Assert.Equal(2.625f, Mathf.Abs(b.transform.position.x), 4));
		// Each sits 6 above the camera at y 8 and at x ±2.625, with its x scale flipped to match
		// its side; both sides must occur.
		Assert.All(all, b => Assert.Equal(8, b.transform.position.y, 4));
		Assert.All(all, b => Assert.Equal(Mathf.Sign(b.transform.position.x), Mathf.Sign(b.transform.localScale.x)));
		Assert.Contains(all, b => b.transform.position.x < 0);
		Assert.Contains(all, b => b.transform.position.x > 0);
	}

	[Fact]
	public void BarrierRandomPlacesMinToMaxObstaclesOffsetApartThenGoes()
	{
		BarrierRandom group = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			group = Scene.Obj("Group", 0, 4).Add<BarrierRandom>(r =>
			{
				r.barrierMin = 2;
				r.barrierMax = 3;
				r.offsetY = 1.5f;
				r.duringTime = 1;
				r.barrierPrefab = new[] { Scene.Prefab("Barrier1", -2, 0) };
			});
		});
		Host.Frame();
		// With the group at y 4 and offsetY 1.5, obstacles stand at 4, 5.5 and, when there is a
		// third, 7.
		float[] ys = Scene.All("Barrier1(Clone)").Select(b => b.transform.position.y).OrderBy(y => y).ToArray();
		Assert.InRange(ys.Length, 2, 3);
		for (int i = 0; i < ys.Length; i++) Assert.Equal(4 + 1.5f * i, ys[i], 4);
		Host.Run(1.1f);
		// The group itself goes after its duringTime of 1.
		Assert.True(group == null);
	}

	[Fact]
	public void BarrierCleanerRemovesItsObjectAfterDuringTime()
	{
		GameObject rock = null;
		Scene.Level("LevelDream", () => rock = Scene.Obj("Barrier1").Add<BarrierCleaner>(c => c.duringTime = 1).gameObject);
		// Removal lands between 0.9 and 1.1 s.
		Host.Run(0.9f);
		Assert.True(rock != null);
		Host.Run(0.2f);
		Assert.True(rock == null);
	}

	[Fact]
	public void BarrierDonutsPicksOneOfItsMaterialsOrKeepsTheDefault()
	{
		GameObject donut = null;
		Scene.Level("LevelDream", () =>
		{
			donut = Scene.Prefab("Donut");
			donut.Add<Renderer>();
			donut.Add<BarrierDonuts>(d => d.material = new[] { new Material("Pink"), new Material("Brown") });
		});
		// Twelve clones are expected to show both materials and the untouched Default at least
		// once.
		string[] names = Enumerable.Range(0, 12).Select(i => ((GameObject)Object.Instantiate(donut)).renderer.material.name).ToArray();
		Assert.Equal(new[] { "Brown", "Default", "Pink" }, names.Distinct().OrderBy(n => n));
	}
}

public class ShieldTests
{
	static GameObject ShieldPrefab()
	{
		GameObject shield = Scene.Prefab("Shield").Box();
		shield.Add<Shield>();
		return shield;
	}

	[Fact]
	public void ShieldPickupFlaresAndAttachesOneShieldAtShieldPos()
	{
		Hero hero = null;
		GameObject first = null, second = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			hero = Scene.Hero();
			GameObject shield = ShieldPrefab();
			// Two shield pickups share one prefab; the hero, starting at y -3, reaches the one at
			// -1 first.
			first = Scene.Obj("Props", -2, -1).Flare().Add<Props>(p => { p.propsSort = Props.PropsSort.Shield; p.PropsPrefab = shield; }).gameObject;
			second = Scene.Obj("Props", -2, 1).Flare().Add<Props>(p => { p.propsSort = Props.PropsSort.Shield; p.PropsPrefab = shield; }).gameObject;
		});
		Assert.True(Host.RunUntil(() => hero.isShield, 3));
		Assert.True(first.particleEmitter.emit);
		Transform attached = hero.transform.FindChild("Shield(Clone)");
		Assert.Equal(hero.transform.FindChild("ShieldPos").position, attached.position);
		Assert.True(Host.RunUntil(() => second.particleEmitter.emit, 3));
		Host.Frame();
		// The second pickup flares, but one frame later there is still only one shield clone.
		Assert.Equal(1, Scene.Count("Shield(Clone)"));
	}

	[Fact]
	public void ShieldTakesOneBarrierThenTheHeroFallsOnTheNext()
	{
		Hero hero = null;
		GameObject shield = null, rock = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			hero = Scene.Hero();
			shield = ShieldPrefab();
			// Barrier1 lies in the hero's path, below Barrier2 at y 3.
			rock = Scene.Obj("Barrier1", -2, 0, 0, "Barrier").Box();
			Scene.Obj("Barrier2", -2, 3, 0, "Barrier").Box();
		});
		Host.Frame();
		// The shield clone is placed directly, without a pickup.
		Object.Instantiate(shield);
		Assert.True(Host.RunUntil(() => rock == null, 3));
		Assert.False(hero.isShield);
		Assert.Equal(Hero.MoveState.ToUp, hero.moveState);
		Assert.True(Host.RunUntil(() => hero.moveState == Hero.MoveState.ToDown, 3));
	}
}

public class BonusPickupTests
{
	[Fact]
	public void WheelAndEggPickupsPlaceTheirWordsAtTheCamera()
	{
		GameObject wheel = null, egg = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			Scene.Hero();
			wheel = Scene.Obj("Wheel", -2, -1).Box().Add<Props>(p => { p.propsSort = Props.PropsSort.BigWheel; p.PropsPrefab = Scene.Prefab("WheelWords", 3, 3, -3); }).gameObject;
			egg = Scene.Obj("Egg", -2, 2).Box().Add<Props>(p => { p.propsSort = Props.PropsSort.GoldenEgg; p.PropsPrefab = Scene.Prefab("EggWords", 3, 3, -4); }).gameObject;
		});
		Assert.True(Host.RunUntil(() => wheel == null, 3));
		Vector3 words = GameObject.Find("WheelWords(Clone)").transform.position, cam = Camera.main.transform.position;
		// The wheel words sit 0.1 below the camera centre and keep the prefab's z -3; the egg
		// words keep their z -4.
		Assert.Equal(new Vector3(cam.x, cam.y, -3), words + new Vector3(0, 0.1f, 0));
		Assert.True(Host.RunUntil(() => egg == null, 3));
		Assert.Equal(-4, GameObject.Find("EggWords(Clone)").transform.position.z);
	}
}
