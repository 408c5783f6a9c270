/*
 * Checks the level's moving actors one behaviour at a time. Each test builds a dream level with a
 * camera, a hero and a few objects through Level, then drives the clock with Host.Frame, Host.Run
 * or Host.RunUntil. It then asserts positions, angles, counts or enabled flags. Expected values
 * are worked from the speeds the test sets, and names ending in (Clone) pick out objects an actor
 * spawned from a prefab.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ActorTests
{
	/// <summary>
	/// Creates the camera and the hero before the test's own objects, so each actor's setup can
	/// find both. Returns that hero for tests that compare against it.
	/// </summary>
	static Hero Level(System.Action build)
	{
		Hero hero = null;
		Scene.Level("LevelDream", () => { Scene.Camera(); hero = Scene.Hero(); build(); });
		return hero;
	}

	static Move Mover(GameObject go, float x, float y)
	{
		return go.Add<Move>(m => m.moveSpeed = new Vector2(x, y));
	}

	[Fact]
	public void MoveGoesAtItsSpeedWithXScaledAndTheHeroSpeedAdded()
	{
		Transform note = null;
		Hero hero = Level(() => note = Mover(Scene.Obj("Note", 1, 0), 2, 1).gameObject.Add<Move>(m => m.isAtHeroSpeed = true).transform);
		Camera.main.GetComponent<MainCamera>().screenOriginalScale = 0.6f;
		MainCamera.aspectScale = 1.25f;
		Host.Run(2);
		// 1 + 2 × 1.25 × 2 s = 6: the x speed is multiplied by aspectScale, and the 0.6 screen
		// scale leaves it unchanged.
		Assert.Equal(6, note.position.x, 3);
		// Moving at the hero's speed ties y to the hero: the hero's y plus 3, plus 1 unit per
		// second over 2 s.
		Assert.Equal(hero.transform.position.y + 3 + 2, note.position.y, 3);
	}

	[Fact]
	public void RotateTurnsTheRightSideTheOtherWay()
	{
		Transform left = null, right = null;
		Level(() =>
		{
			left = Scene.Obj("Left", -1, 0).Add<Rotate>(r => r.RotateSpeed = new Vector3(0, 0, 45)).transform;
			right = Scene.Obj("Right", 1, 0).Add<Rotate>(r => r.RotateSpeed = new Vector3(0, 0, 45)).transform;
		});
		Host.Run(1);
		// 45 degrees per second for 1 s. The right one turns by −45, which eulerAngles reports as
		// 315.
		Assert.Equal(45, left.eulerAngles.z, 1);
		Assert.Equal(315, right.eulerAngles.z, 1);
	}

	[Fact]
	public void LightRotateTurnsEachFrameEvenWhilePaused()
	{
		Transform beam = null;
		Level(() => beam = Scene.Obj("Beam").Add<LightRotate>(l => l.rotateSpeed = 50).transform);
		Time.timeScale = 0;
		Host.Run(0.2f);
		// With timeScale 0 the beam still turns 50 × 0.2 = 10 degrees the negative way, so 360 −
		// 10 = 350.
		Assert.Equal(350, beam.eulerAngles.z, 1);
	}

	[Fact]
	public void DurkPatrolsBetweenTheHerosLimits()
	{
		Transform durk = null, child = null;
		Level(() =>
		{
			durk = Scene.Obj("Durk", 0, 2).Add<Durk>(d => d.moveSpeed = 8).transform;
			child = durk.gameObject.Child("Splash").transform;
		});
		float min = 0, max = 0;
		for (int i = 0; i < 100; i++)
		{
			Host.Frame();
			min = System.Math.Min(min, durk.position.x);
			max = System.Math.Max(max, durk.position.x);
		}
		// Both limits lie within 0.2 of ±2, and the Splash child ends up with no parent.
		Assert.InRange(min, -2, -1.8f);
		Assert.InRange(max, 1.8f, 2);
		Assert.Null(child.parent);
	}

	[Fact]
	public void CupidWaitsForTheViewShootsOneArrowToTheCentreAndLeaves()
	{
		GameObject cupid = null;
		Level(() =>
		{
			cupid = Scene.Obj("Cupid", 2, 7);
			cupid.Add<Renderer>();
			GameObject arrow = Mover(Scene.Prefab("Arrow"), 3, 0).gameObject;
			arrow.transform.rotation = Quaternion.Euler(0, 0, 315);
			cupid.Add<EnemyCupid>(c => { c.moveSpeed = new Vector2(3, 0); c.ArrowPrefab = arrow; });
		});
		Host.Run(1.5f);
		// No arrow during the first 1.5 s. The next 2 s must bring one, flying left toward the
		// centre from x = 2 and turned to 90 degrees whatever the prefab's 315.
		Assert.Equal(0, Scene.Count("Arrow(Clone)"));
		Assert.True(Host.RunUntil(() => GameObject.Find("Arrow(Clone)") != null, 2));
		Assert.True(GameObject.Find("Arrow(Clone)").GetComponent<Move>().moveSpeed.x < 0);
		Assert.Equal(90, GameObject.Find("Arrow(Clone)").transform.eulerAngles.z, 1);
		Assert.True(Host.RunUntil(() => cupid == null, 5));
		// After the cupid is gone there is still only that one arrow.
		Assert.Equal(1, Scene.Count("Arrow(Clone)"));
	}

	[Fact]
	public void GlassFliesAParabolaMirroredOnTheRight()
	{
		Transform left = null, right = null;
		Level(() =>
		{
			left = Scene.Obj("Glass", -3, 0).Add<EnemyGlass>(g => { g.speedX = 2; g.a = 0.5f; g.b = 1; }).transform;
			right = Scene.Obj("Glass", 3, 0).Add<EnemyGlass>(g => { g.speedX = 2; g.a = 0.5f; g.b = 1; }).transform;
		});
		Host.Run(1);
		// x moves 2 units in 1 s toward the centre from ±3 and both rise to y = 4, so the right
		// path mirrors the left.
		Assert.Equal(new Vector3(-1, 4, 0), left.position);
		Assert.Equal(new Vector3(1, 4, 0), right.position);
	}

	[Fact]
	public void ThreeHorsesGallopInAndOutAndAreRemoved()
	{
		GameObject[] horses = null;
		Level(() =>
		{
			GameObject group = Scene.Obj("Horses");
			// Horses start at x 4.5, 5.5 and 6.5 with heights 0, 1 and 2 under one group, each
			// turned 180 degrees about y.
			horses = Enumerable.Range(0, 3).Select(i => group.Child("Horse" + i, 4.5f + i, i)).ToArray();
			foreach (GameObject h in horses) h.transform.rotation = Quaternion.Euler(0, 180, 0);
			group.Add<EnemyHourse>(e => e.hoursePrefab = horses);
		});
		float nearest = 9;
		for (int i = 0; i < 300 && horses[2] != null; i++)
		{
			Host.Frame();
			if (horses[2] != null) nearest = System.Math.Min(nearest, horses[2].transform.position.x);
		}
		Assert.True(horses.All(h => h == null));
		// 3.75 − 3 = 0.75: the last horse must come at least that far in. 3.75 is the same bound
		// the duck test takes for the view's edge.
		Assert.True(nearest <= 3.75f - 3);
	}

	[Fact]
	public void RobotRisesFromBelowTheViewHoversThenDashes()
	{
		Transform robot = null;
		Level(() => robot = Scene.Obj("Robot", 2, -2).Add<EnemyRobet>(r => { r.upSpeed = 10; r.attackSpeed = new Vector2(3, 0); }).transform);
		Host.Frame();
		// −7.8 is 0.2 above −8, which fits 10 units per second over one 0.02 s step.
		Assert.Equal(-7.8f, robot.position.y, 3);
		Assert.True(Host.RunUntil(() => robot.position.y > 0, 1));
		Host.Run(0.4f);
		// Hovering keeps x at 2; the dash then takes it left past 1.8.
		Assert.Equal(2, robot.position.x);
		Host.Run(0.4f);
		Assert.True(robot.position.x < 1.8f);
	}

	[Fact]
	public void GhostWaitsOnScreenThenDriftsTowardTheCentre()
	{
		Move move = null;
		Level(() => move = Mover(Scene.Obj("Ghost", 2, 0), 1, 0).gameObject.Add<Glost>(g => g.moveSpeed = 1).GetComponent<Move>());
		Host.Frame();
		// Move stays off while the ghost waits. After 1.1 s it is on and aims left toward the
		// centre from x = 2.
		Assert.False(move.enabled);
		Host.Run(1.1f);
		Assert.True(move.enabled);
		Assert.True(move.moveSpeed.x < 0);
	}

	[Fact]
	public void FlyDuckIsPlacedInTheViewAndPushedForOnlyAFewFrames()
	{
		Rigidbody duck = null;
		Level(() =>
		{
			GameObject go = Scene.Obj("Duck", 0, -4);
			duck = go.Add<Rigidbody>(r => r.useGravity = false);
			go.Add<FlyDuck>(f => { f.forceMin = new Vector2(2, 3); f.forceMax = new Vector2(2, 3); });
		});
		Host.Frame();
		float x = duck.transform.position.x;
		Assert.InRange(x, -3.75f, 3.75f);
		// Facing follows the side: localScale.x is 1 right of centre and −1 left of it.
		Assert.Equal(x > 0 ? 1 : -1, duck.transform.localScale.x);
		Host.Run(0.5f);
		Vector3 v = duck.velocity;
		// The push lasts only a few frames: the y velocity settles at 3 × 0.44 and, with gravity
		// off, is unchanged half a second later.
		Assert.Equal(3 * 0.44f, v.y, 2);
		Host.Run(0.5f);
		Assert.Equal(v, duck.velocity);
	}

	[Fact]
	public void SmallMonsterMovesOnlyOnceOnScreen()
	{
		Move move = null;
		Level(() => move = Mover(Scene.Obj("Monster", 0, 7), 0, -1).gameObject.Add<SmallMonster>().GetComponent<Move>());
		Host.Frame();
		Assert.False(move.enabled);
		Host.Run(1);
		// Still at y = 7 after 1 s, since Move stays off until the monster is on screen and then
		// carries it down.
		Assert.Equal(7, move.transform.position.y);
		Assert.True(Host.RunUntil(() => move.enabled, 1));
		Host.Run(0.5f);
		Assert.True(move.transform.position.y < 7);
	}

	[Fact]
	public void ShipCrossesDropsOneBonusAndGoesAfterItsLifeTime()
	{
		GameObject ship = null;
		Level(() => ship = Scene.Obj("Ship", 3, 3).Add<Ship>(s => { s.moveSpeed = 2; s.lifeTime = 3; s.bonutsPrefab = Mover(Scene.Prefab("Bonus"), 1, 0).gameObject; }).gameObject);
		Assert.True(Host.RunUntil(() => GameObject.Find("Bonus(Clone)") != null, 2));
		Assert.InRange(ship.transform.position.x, 1, 1.5f);
		Host.Run(1.5f);
		Assert.Equal(1, Scene.Count("Bonus(Clone)"));
		Assert.True(Host.RunUntil(() => ship == null, 1));
		// The ship goes at its 3 s lifeTime, within a tenth of a second, having dropped just one
		// bonus.
		Assert.InRange(Time.time, 3, 3.1f);
	}

	[Fact]
	public void DarkCloudNearTheTopFiresMirroredLightningEveryTwoSeconds()
	{
		PackedSprite cloud = null;
		Level(() =>
		{
			GameObject go = Scene.Obj("Cloud", 1, 5);
			cloud = go.Add<PackedSprite>(p => p.defaultAnim = 2);
			go.Add<DarkCloud>(d => d.LigntningPrefab = new[] { Mover(Scene.Prefab("Bolt"), 2, 0).gameObject });
		});
		Host.Run(0.3f);
		// Near the top the cloud plays animation 2. From x = 1 the bolt is mirrored and sent left,
		// and a second one follows about 2 s later.
		Assert.Equal(2, cloud.playing);
		GameObject bolt = GameObject.Find("Bolt(Clone)");
		Assert.Equal(-1, bolt.transform.localScale.x);
		Assert.True(bolt.GetComponent<Move>().moveSpeed.x < 0);
		Host.Run(2.2f);
		Assert.Equal(2, Scene.Count("Bolt(Clone)"));
	}

	[Fact]
	public void RadioSendsNotesTowardTheCentreEveryThreeSeconds()
	{
		Level(() => Scene.Obj("Radio", 2, 0).Add<Radio>(r => r.NotePrefab = new[] { Mover(Scene.Prefab("Note"), 1, 0).gameObject }));
		Host.Run(0.04f);
		GameObject note = GameObject.Find("Note(Clone)");
		// A note appears within 0.04 s, mirrored and heading left from x = 2. By 3.14 s a second
		// one has been sent.
		Assert.Equal(-1, note.transform.localScale.x);
		Host.Run(0.5f);
		Assert.True(note.transform.position.x < 2);
		Host.Run(2.6f);
		Assert.Equal(2, Scene.Count("Note(Clone)"));
	}

	[Fact]
	public void ExplodeLeavesAnExplosionWhenRemovedInViewButNotDuringALevelLoad()
	{
		GameObject rock = null;
		Level(() => rock = Scene.Obj("Rock").Add<Explode>(e => e.explosionPrefab = Scene.Prefab("Boom").Flare()).gameObject);
		Host.Frame();
		Object.Destroy(rock);
		Host.Frame();
		// Destroyed in view, the rock leaves a Boom clone whose emitter is on; destroyed during
		// the reload, it leaves none.
		Assert.True(GameObject.Find("Boom(Clone)").particleEmitter.emit);
		Host.Load("LevelDream");
		Host.Frame();
		Object.Destroy(GameObject.Find("Rock"));
		Host.Frame();
		Host.Load("LevelDream");
		Assert.Equal(0, Scene.Count("Boom(Clone)"));
	}

	[Fact]
	public void MyLightFadesFromNineTenthsToNothingThenGoes()
	{
		Renderer glow = null;
		Level(() => glow = Scene.Obj("Glow").Add<Renderer>().gameObject.Add<MyLight>(l => l.duringTime = 1).renderer);
		Host.Run(0.5f);
		// Fading from 0.9 over duringTime 1, the alpha after 0.5 s matches 0.48 of the fade done.
		Assert.Equal(0.9f * (1 - 0.48f), glow.material.color.a, 3);
		Host.Run(0.52f);
		// About 1.02 s in, the glow's object is gone.
		Assert.True(glow == null);
	}
}
