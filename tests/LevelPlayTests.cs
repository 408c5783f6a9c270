using UnityEngine;
using Xunit;

public class ClimbTests
{
	[Fact]
	public void HeroWaitsASecondThenClimbsFromItsLeftLimit()
	{
		Hero hero = null;
		Scene.Level("LevelDream", () => { Scene.Camera(); hero = Scene.Hero(); });
		Host.Run(0.9f);
		Assert.Equal(-3, hero.transform.position.y, 3);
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
		Assert.Equal(1.25f, MainCamera.aspectScale, 4);
		Assert.Equal(2.5f, child.position.x, 4);
		Host.Run(3);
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
		Host.Run(4);
		Assert.Equal("14", text.Text);
		Assert.Equal(14, DistanceCounter.distance);
	}
}
