/*
 * Exercises the combo skill scripts by loading a level with the camera, the hero and a skill
 * prefab, letting the hero climb, then instantiating the skill and waiting for it to destroy
 * itself. Level, Cast and RunsOut hold this shared sequence in that order, and RunsOut also checks
 * that the hero is back in ToUp once the skill is gone. Single tests add checks of what a skill
 * spawns, moves or dims along the way.
 */
using UnityEngine;
using Xunit;

public class SkillTests
{
	/// <summary>A level with the hero climbing for a while, then the skill placed as the hero's combo places it.</summary>
	static GameObject Cast(GameObject skill, float after = 1.1f)
	{
		// The 1.1 s default lets the hero's climb get under way before the skill appears; the beer
		// test passes 3.
		Host.Run(after);
		return (GameObject)Object.Instantiate(skill);
	}

	static GameObject Level<T>(System.Action<T> set = null) where T : Component
	{
		// Filled by the build callback when the level loads.
		GameObject skill = null;
		Scene.Level("LevelDream", () => { Scene.Camera(); Scene.Hero(); skill = Scene.Skill(set); });
		return skill;
	}

	static void RunsOut(GameObject skill, float seconds)
	{
		// Fails if the skill still exists after the given seconds; the extra frame lets the hero's
		// state update after the destruction.
		Assert.True(Host.RunUntil(() => skill == null, seconds));
		Host.Frame();
		Assert.Equal(Hero.MoveState.ToUp, Hero.hero.moveState);
	}

	[Fact]
	public void SkillCommonSpeedsUpClearsAndPutsTheHeroBackAtItsSide()
	{
		GameObject prefab = null, rock = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			Scene.Hero();
			prefab = Scene.Prefab("Skill").Box();
			// A skill holding only SkillCommon, to test the behaviour the skills share.
			prefab.Add<SkillCommon>(s => s.explodePrefab = Scene.Prefab("Boom").Flare().transform);
			rock = Scene.Prefab("Rock", 0, 0, 0, "Barrier").Box();
		});
		GameObject skill = Cast(prefab);
		Host.Frame();
		// One frame after the cast, the hero moves at 10 and is Invincible.
		Assert.Equal(10, Hero.hero.moveSpeed);
		Assert.Equal(Hero.MoveState.Invincible, Hero.hero.moveState);
		// A barrier placed on the skill must be gone within 0.04 s.
		GameObject touched = (GameObject)Object.Instantiate(rock, skill.transform.position, Quaternion.identity);
		Host.Run(0.04f);
		Assert.True(touched == null);
		// Moving the skill to x 1 before destroying it is expected to put the hero on the right at
		// x 2, facing left with scale -1, 3 below the camera.
		skill.transform.position = new Vector3(1, skill.transform.position.y, 0);
		// Camera z -10 plus 10 puts this barrier in the play plane near the view centre; ending
		// the skill must remove it too.
		GameObject near = (GameObject)Object.Instantiate(rock, Camera.main.transform.position + new Vector3(-1, 1, 10), Quaternion.identity);
		Object.Destroy(skill);
		Host.Frame();
		Assert.Equal(5, Hero.hero.moveSpeed);
		Assert.Equal(Hero.MoveState.ToUp, Hero.hero.moveState);
		Vector3 cam = Camera.main.transform.position;
		Assert.Equal(2, Hero.hero.transform.position.x);
		Assert.Equal(cam.y - 3, Hero.hero.transform.position.y, 0.01);
		Assert.Equal(-1, Hero.hero.transform.localScale.x);
		Assert.True(near == null);
	}

	[Fact]
	public void ArmorBirdAssemblesAndFliesOff()
	{
		GameObject prefab = Level<SkillArmorBird>(a =>
		{
			GameObject go = a.gameObject;
			a.cocoon = go.Child("Cocoon", 0, 0).transform;
			a.Helmet = go.Child("Helmet", 0, 1).transform;
			a.wing2 = go.Child("Wing2", 0, -1).transform;
			a.shoulderLeft = go.Child("ShoulderLeft", -1, 0.5f).transform;
			a.shoulderRight = go.Child("ShoulderRight", 1, 0.5f).transform;
			a.wing1Left = go.Child("WingLeft", -1.5f, 0).transform;
			a.wing1Right = go.Child("WingRight", 1.5f, 0).transform;
			// The side parts start turned 180 degrees about y.
			foreach (Transform t in new[] { a.shoulderLeft, a.shoulderRight, a.wing1Left, a.wing1Right }) t.rotation = Quaternion.Euler(0, 180, 0);
		});
		GameObject skill = Cast(prefab);
		// Assembly counts as done once the helmet reaches local (0, 1, 0) within 5 s.
		Assert.True(Host.RunUntil(() => skill.GetComponent<SkillArmorBird>().Helmet.localPosition == new Vector3(0, 1, 0), 5));
		RunsOut(skill, 5);
	}

	[Fact]
	public void BeerFadesInOverOneAndAHalfSecondsFromWhenItAppearsAndTakesItsGlassesWithIt()
	{
		GameObject prefab = Level<SkillBeer>(b =>
		{
			GameObject glass = Scene.Prefab("Glass").Flare();
			glass.Add<Renderer>();
			b.glassPrefab = glass.transform;
		});
		GameObject skill = Cast(prefab, 3);
		Host.Run(0.75f);
		// Halfway through a 1.5 s fade, at 0.75 s, the alpha should be about half, 0.4 to 0.6.
		Assert.InRange(skill.renderer.material.color.a, 0.4f, 0.6f);
		Assert.True(Host.RunUntil(() => GameObject.Find("Glass(Clone)") != null, 1));
		RunsOut(skill, 6);
		Assert.Equal(0, Scene.Count("Glass(Clone)"));
	}

	[Fact]
	public void CupidZigzagsShootingArrowsAndDivesBack()
	{
		GameObject prefab = Level<SkillCupid>(c => { c.moveSpeed = new Vector2(8, 3); c.offset = 1; c.arrowPrefab = Scene.Prefab("Arrow").Add<Move>().transform; });
		GameObject skill = Cast(prefab);
		Assert.True(Host.RunUntil(() => GameObject.Find("Arrow(Clone)") != null, 5));
		// Arrows start more than 0.8 left of the hero's leftmost x.
		Assert.True(GameObject.Find("Arrow(Clone)").transform.position.x < Hero.hero.leftMinPosX - 0.8f);
		RunsOut(skill, 20);
		// Arrows outlast the skill; at least two are fired.
		Assert.True(Scene.Count("Arrow(Clone)") >= 2);
	}

	[Fact]
	public void DogRunsSideToSideForItsTime()
	{
		GameObject skill = Cast(Level<SkillDog>(d => { d.moveSpeed = new Vector2(8, 6); d.duringTime = 2; }));
		// duringTime 2 keeps the dog alive at 1.9 s.
		Host.Run(1.9f);
		Assert.True(skill != null);
		RunsOut(skill, 5);
	}

	[Fact]
	public void DonutsSweepUpAndFallBack()
	{
		RunsOut(Cast(Level<SkillDonuts>()), 10);
	}

	[Fact]
	public void DurkBouncesUpAndTakesItsWaterWithIt()
	{
		GameObject prefab = Level<SkillDurk>(d => { d.moveSpeed = new Vector2(6, 4); d.waterPrefab = Scene.Prefab("Water").transform; });
		GameObject skill = Cast(prefab);
		Host.Frame();
		// The water is created in the first frame and removed along with the skill.
		Assert.Equal(1, Scene.Count("Water(Clone)"));
		RunsOut(skill, 15);
		Assert.Equal(0, Scene.Count("Water(Clone)"));
	}

	[Fact]
	public void GhostPushesTheHeroDownThenRisesOff()
	{
		GameObject skill = Cast(Level<SkillGlost>(g => g.moveSpeed = new Vector2(0, 6)));
		// The hero is pushed to at least 5 below the camera centre, the bottom edge of the 10-high
		// view.
		Assert.True(Host.RunUntil(() => Hero.hero.transform.position.y <= Camera.main.transform.position.y - 5, 2));
		RunsOut(skill, 5);
	}

	[Fact]
	public void LaserSweepsFiringAndLeaves()
	{
		// laserTsfm points at the skill itself.
		GameObject prefab = Level<SkillLaser>(l => { l.laserTsfm = l.transform; l.laserPrefab = Scene.Prefab("Laser").Add<Move>().transform; });
		RunsOut(Cast(prefab), 15);
		Assert.True(Scene.Count("Laser(Clone)") >= 2);
	}

	[Fact]
	public void LightningDimsTheCameraLightWhileAlive()
	{
		GameObject prefab = Level<SkillLightning>(l =>
		{
			l.moveSpeedY = 8;
			GameObject big = Scene.Prefab("BigLightning");
			big.Add<Renderer>();
			big.Child("Flash").Add<Renderer>();
			l.bigLightningPrefab = big.transform;
		});
		GameObject skill = Cast(prefab);
		Host.Frame();
		// The light drops to 0.2 one frame after the cast and returns to 1 when the skill ends.
		Assert.Equal(0.2f, Camera.main.light.intensity, 4);
		RunsOut(skill, 10);
		Assert.Equal(1, Camera.main.light.intensity);
		Assert.Equal(0, Scene.Count("BigLightning(Clone)"));
	}

	[Fact]
	public void MusicianFloatsToMidScreenDimmingTheLightThenGoes()
	{
		GameObject skill = Cast(Level<SkillMusician>(m => m.moveSpeed = new Vector2(0, 6)));
		Assert.True(Host.RunUntil(() => Camera.main.light.intensity < 0.9f, 3));
		RunsOut(skill, 5);
		Assert.Equal(1, Camera.main.light.intensity);
	}

	[Fact]
	public void RobotSlidesAcrossThenGoesAfterItsTime()
	{
		GameObject skill = Cast(Level<SkillRobet>(r => r.duringTime = 2));
		// The start is taken after Cast, so the 2 to 2.1 s window covers duringTime plus the extra
		// frame in RunsOut.
		float start = Time.time;
		RunsOut(skill, 3);
		Assert.InRange(Time.time - start, 2, 2.1f);
	}

	[Fact]
	public void ShipMakesThreePassesThenABiggerOneBack()
	{
		GameObject skill = Cast(Level<SkillShip>());
		// z 9.1 marks the larger pass that follows the three smaller ones.
		Assert.True(Host.RunUntil(() => skill.transform.position.z == 9.1f, 5));
		RunsOut(skill, 5);
	}
}
