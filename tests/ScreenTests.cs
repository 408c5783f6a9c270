/*
 * Checks the menu and screen scripts by building a level in code with Scene.Level, then stepping
 * the simulated engine with Host.Frame and Host.Run and feeding it touches, keys and typed text.
 * Results are read back from engine state such as AudioListener.volume, PlayerPrefs,
 * Application.openedURL and GUI.textFieldRect. Button handlers are reached with SendMessage by
 * method name, as the UI would call them. Native plugin calls are seen through two stub entry
 * points: one sets the device region, the other returns the text of the last native call.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	[Fact]
	public void SoundToggleMutesAndSavesShareGivesHeartsOnceAndLinksOpen()
	{
		// Set inside the build callback, which runs when the level loads, so it has a value only
		// after Scene.Level returns.
		Options options = null;
		Scene.Level("MainMenu", () =>
		{
			// Starting muted makes the first press the unmute path: the button shows state 1 while
			// muted and 0 while sound is on, and the saved volume follows.
			AudioListener.volume = 0;
			options = Scene.Obj("Options").Add<Options>(o => o.btnSound = Scene.Obj("BtnSound").Add<UIStateToggleBtn>());
		});
		Host.Frame();
		Assert.Equal(1, options.btnSound.StateNum);
		options.SendMessage("DoBtnSounds");
		Assert.Equal(new[] { 1f, 0, 1 }, new[] { AudioListener.volume, options.btnSound.StateNum, PlayerPrefs.GetFloat("SoundVolume") });
		options.SendMessage("DoBtnSounds");
		Assert.Equal(new[] { 0f, 1, 0 }, new[] { AudioListener.volume, options.btnSound.StateNum, PlayerPrefs.GetFloat("SoundVolume") });
		// Two share results in a row leave 20 hearts, so the second "true" must add nothing.
		options.SendMessage("RecieveShareResult", "true");
		options.SendMessage("RecieveShareResult", "true");
		Assert.Equal(20, PlayerPrefs.GetInt("heartCount"));
		// Each link must open an http URL that differs from the one before it, so no two
		// neighbouring buttons share a link.
		foreach (string link in new[] { "DoBtnMoregame", "DoBtnFaceBook", "DoBtnSinaWeiBo", "DoTwiter" })
		{
			string last = Application.openedURL;
			options.SendMessage(link);
			Assert.StartsWith("http://", Application.openedURL);
			Assert.NotEqual(last, Application.openedURL);
		}
		options.SendMessage("SetUnActivity");
		Assert.False(options.gameObject.active);
		// Destruction takes effect at the end of a frame, hence the Host.Frame before the engine's
		// null comparison.
		options.SendMessage("DestroyMySelf");
		Host.Frame();
		Assert.True(options == null);
	}
}

public class TitleTests
{
	[Fact]
	public void TitleSendsMeteorsIntoTheUpperRightQuarterAndAnswersItsButtons()
	{
		Title title = null;
		Material[] roles = { new Material("Role1"), new Material("Role2") };
		Scene.Level("Title", () =>
		{
			// With the camera at y 3 and a view 7.5 wide and 10 high, the upper right quarter is x
			// 0 to 3.75 and y 3 to 8, the ranges checked below.
			Scene.Camera(3);
			title = Scene.Obj("Title").Add<Renderer>().gameObject.Add<Title>(t =>
			{
				t.role = roles;
				t.meteorPrefab = Scene.Prefab("Meteor", 0, 0, 2).transform;
				t.dlgQuitGamePrefab = Scene.Prefab("Quit").transform;
				t.touchToStart = Scene.Obj("TouchToStart").Add<UIButton>();
				t.touchToStart.gameObject.Add<Renderer>();
				t.textColor = new Color(1, 0, 0);
			});
		});
		// Twelve seconds are expected to yield two or three meteors.
		Host.Run(12);
		GameObject[] meteors = Scene.All("Meteor(Clone)");
		Assert.InRange(meteors.Length, 2, 3);
		Assert.All(meteors, m => Assert.True(m.transform.position.x >= 0 && m.transform.position.x <= 3.75f && m.transform.position.y >= 3 && m.transform.position.y <= 8));
		Assert.Equal(new Color(1, 0, 0), title.touchToStart.color);
		title.SendMessage("BtnQuestionMark");
		// The question-mark button swaps the title's material for one of the two role materials.
		Assert.Contains(title.renderer.material, roles);
		title.SendMessage("BtnLoadMainMenu");
		Assert.False(title.touchToStart.renderer.enabled);
		// Escape held for 0.1 s must open exactly one quit dialog, not one per frame.
		Host.keys.Add(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal(1, Scene.Count("Quit(Clone)"));
	}
}

public class NoticeTests
{
	[DllImport("__Internal")]
	static extern void Stub_SetChineseRegion(int chinese);

	static SpriteText Notice(string s)
	{
		SpriteText text = Scene.Obj("Notice").Add<SpriteText>(t => t.Text = s);
		text.gameObject.Add<NoticeMenu>();
		return text;
	}

	[Fact]
	public void NoticeShowsThePartForTheSystemLanguage()
	{
		SpriteText text = null, plain = null;
		foreach (SystemLanguage language in new[] { SystemLanguage.English, SystemLanguage.Chinese })
		{
			Scene.Level("LevelPink", () =>
			{
				Application.systemLanguage = language;
				// The part before <CN> is the default text and the tagged part the Chinese text; a
				// string without the tag passes through unchanged.
				text = Notice("Not open<CN>未开放</CN>");
				plain = Notice("Come back later");
			});
			Host.Frame();
			Assert.Equal(language == SystemLanguage.English ? "Not open" : "未开放", text.Text);
			Assert.Equal("Come back later", plain.Text);
		}
	}

	[Fact]
	public void OnIPhoneTheDevicesRegionChoosesThePart()
	{
		SpriteText text = null;
		foreach (int chinese in new[] { 1, 0 })
		{
			// The system language is set opposite to the stubbed region, so the result shows which
			// one the iPhone path follows: region 1 gives the Chinese part even under English.
			Stub_SetChineseRegion(chinese);
			Scene.Level("LevelPink", () =>
			{
				Application.platform = RuntimePlatform.IPhonePlayer;
				Application.systemLanguage = chinese == 1 ? SystemLanguage.English : SystemLanguage.Chinese;
				text = Notice("Not open<CN>未开放</CN>");
			});
			Host.Frame();
			Assert.Equal(chinese == 1 ? "未开放" : "Not open", text.Text);
		}
	}
}

public class GameCenterTests
{
	[DllImport("__Internal")]
	static extern IntPtr Stub_LastCall();

	static string Last() { return Marshal.PtrToStringAnsi(Stub_LastCall()); }

	[Fact]
	public void SignInThenScoresAndAchievementsReachTheServiceAndAreShown()
	{
		GameObject host = null;
		BtnEvent button = null;
		Scene.Level("MainMenu", () => { host = Scene.Obj("GameCenter"); button = Scene.Obj("BtnAchivement").Add<BtnEvent>(); });
		// Before InitGamecenter an achievement only sets its PlayerPrefs flag to 1; the unchanged
		// last call shows nothing reached the native side.
		string before = Last();
		GameCenter.SubmitAchievement("HorseCupHD");
		Assert.Equal(1, PlayerPrefs.GetInt("HorseCupHD"));
		Assert.Equal(before, Last());
		// Signing in adds a GameCenter component to the host, which removes itself once
		// authentication finishes, here within 0.1 s.
		GameCenter.InitGamecenter(host);
		Assert.NotNull(host.GetComponent<GameCenter>());
		Host.Run(0.1f);
		Assert.Null(host.GetComponent<GameCenter>());
		Assert.Equal(GameCenter.AUTHENTICATION_STATE_SUCCESS, GameCenter.Authentication_Result);
		// Index 2 of LEADER_BOARD_NAME is the board the stub reports as Dream_HD.
		GameCenter.SubmitScore(host, 120, GameCenter.LEADER_BOARD_NAME[2]);
		Assert.Equal("native: score 120 sent to Dream_HD", Last());
		Host.Run(0.1f);
		Assert.Null(host.GetComponent<GameCenter>());
		Assert.Equal(GameCenter.SUBMIT_SCORE_STATE_SUCCESS, GameCenter.Submit_Score_Result);
		GameCenter.SubmitAchievement("SheepCupHD");
		Assert.Equal("native: achievement SheepCupHD sent", Last());
		GameCenter.ShowLeaderBoard("Dream_HD");
		Assert.Equal("native: leaderboard Dream_HD shown", Last());
		button.SendMessage("DoBtnAchivement");
		Assert.Equal("native: achievements shown", Last());
	}
}

public class NameEntryTests
{
	[Fact]
	public void TextFieldLiesOverTheObjectAndKeepsAtMostThirtyCharacters()
	{
		Scene.Level("MainMenu", () =>
		{
			// A view 10 units high over 1024 px gives 102.4 px per unit on the 768x1024 screen.
			Scene.Camera();
			GameObject go = Scene.Obj("UserName", 0, 0);
			// A 2x1 object at the origin maps to a 204.8 by 102.4 px field centred at (384, 512),
			// so its corner is at 384 - 102.4 = 281.6 and 512 - 51.2 = 460.8.
			go.transform.localScale = new Vector3(2, 1, 1);
			go.Add<EditUserName>();
		});
		Host.typed = "Alice";
		Host.Frame();
		Host.Frame();
		Assert.Equal("Alice", GUI.textFieldText);
		Assert.Equal(new[] { 281.6f, 460.8f, 204.8f, 102.4f }, new[] { GUI.textFieldRect.x, GUI.textFieldRect.y, GUI.textFieldRect.width, GUI.textFieldRect.height }.Select(v => (float)Math.Round(v, 1)));
		// Forty more characters are cut so that the field holds 5 + 25 = 30.
		Host.typed = new string('x', 40);
		Host.Frame();
		Assert.Equal("Alice" + new string('x', 25), GUI.textFieldText);
	}
}

public class MapCameraTests
{
	[Fact]
	public void DragPansTheOtherWayPinchZoomsWithinLimitsKeepingChildrenAndTheView()
	{
		Camera cam = null;
		Transform pin = null;
		Scene.Level("Map", () =>
		{
			GameObject go = Scene.Obj("Main Camera", 0, 0, -10, "MainCamera");
			cam = go.Add<Camera>();
			pin = go.Child("Pin", 1, 1, 0).transform;
			// The area is 12 wide, so with a 7.5-wide view the camera's x is clamped to 6 - 3.75 =
			// 2.25.
			go.Add<CameraControl>(c => { c.minSize = 2; c.maxSize = 8; c.areaTsfm = Scene.Obj("Area").transform; c.areaTsfm.localScale = new Vector3(12, 30, 1); });
		});
		Host.Frame();
		Vector3 pinOnScreen = Scene.Screen(pin.position);
		Host.touches = new[] { new Touch(new Vector2(400, 500), TouchPhase.Began) };
		Host.Frame();
		// Dragging 100 px down moves the camera up by 100 / 1024 * 10, about 0.977 units, against
		// the finger.
		Host.touches = new[] { new Touch(new Vector2(400, 400), TouchPhase.Moved) };
		Host.Frame();
		Assert.Equal(100 / 1024f * 10, cam.transform.position.y, 3);
		// A 300 px drag left would move the camera about 2.93 units right, past the 2.25 limit, so
		// the clamp sets x.
		Host.touches = new[] { new Touch(new Vector2(100, 500), TouchPhase.Moved) };
		Host.Frame();
		Assert.Equal(6 - 3.75f, cam.transform.position.x, 3);
		Host.touches = new[] { new Touch(new Vector2(300, 500), TouchPhase.Began), new Touch(new Vector2(400, 500), TouchPhase.Began) };
		Host.Frame();
		// The gap between the fingers grows from 100 to 200 px, zooming in; the size stops at
		// minSize 2.
		Host.touches = new[] { new Touch(new Vector2(250, 500), TouchPhase.Moved), new Touch(new Vector2(450, 500), TouchPhase.Moved) };
		Host.Frame();
		Assert.Equal(2, cam.orthographicSize);
		// The pin must stay on the same screen point, and its scale must follow the size: 2 / 5 =
		// 0.4 from the 10-high view.
		Assert.InRange((pinOnScreen - Scene.Screen(pin.position)).magnitude, 0, 0.01f);
		Assert.Equal(0.4f, pin.localScale.x, 3);
	}
}

public class MusicAndWarmUpTests
{
	[Fact]
	public void MusicPlaysFromAwakeAndIsSilencedWhileTheHeroIsInvincible()
	{
		AudioSource music = null;
		Scene.Level("LevelDream", () =>
		{
			GameObject cam = Scene.Camera();
			Scene.Hero();
			music = cam.Add<AudioSource>();
			cam.Add<AplicationListener>(l => l.bgSound = music);
		});
		// Checked before any frame runs, so playback starts while the level loads.
		Assert.True(music.isPlaying);
		Host.Frame();
		// Volume follows moveState frame by frame: 0 while Invincible, back to 1 once the hero
		// climbs again.
		Hero.hero.moveState = Hero.MoveState.Invincible;
		Host.Frame();
		Assert.Equal(0, music.volume);
		Hero.hero.moveState = Hero.MoveState.ToUp;
		Host.Frame();
		Assert.Equal(1, music.volume);
	}

	[Fact]
	public void WarmUpPlacesAndRemovesEachPrefabOnAndroidOnlyThenGoes()
	{
		foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer })
		{
			GameObject cach = null;
			Scene.Level("LevelDream", () =>
			{
				Application.platform = platform;
				Scene.Camera();
				Scene.Hero();
				// Rock is a plain prefab and Spark a flaring one, to see which kind warm-up leaves
				// showing.
				cach = Scene.Obj("Cach").Add<MyCach>(c => c.startObj = new[] { Scene.Prefab("Rock").transform, Scene.Prefab("Spark").Flare().transform }).gameObject;
			});
			Host.Frame();
			GameObject spark = GameObject.Find("Spark(Clone)");
			Assert.Equal(0, Scene.Count("Rock(Clone)"));
			// On Android no Rock clone remains, while the Spark clone stays emitting far behind
			// the camera at z -110; on iPhone that Spark state is not found.
			Assert.Equal(platform == RuntimePlatform.Android, spark != null && spark.particleEmitter.emit && spark.transform.position.z == -110);
			// The cache object goes between 4.9 and 5.1 s after the load.
			Host.Run(4.9f);
			Assert.True(cach != null);
			Host.Run(0.2f);
			Assert.True(cach == null);
		}
	}
}

public class CommonTests
{
	[Fact]
	public void HelpersGiveAnglesPointsStepsAndTheViewSize()
	{
		// From (1, 1) to (3, 3) the angle is 45 degrees; equal points give 0.
		Assert.Equal(45, Common.GetAngleInXY(new Vector3(1, 1, 0), new Vector3(3, 3, 0)), 3);
		Assert.Equal(0, Common.GetAngleInXY(Vector3.one, Vector3.one));
		// Angle 90 with radius 2 gives the point straight up, (0, 2).
		Assert.Equal(new Vector2(0, 2), Common.GetPosToCenter(90, 2));
		Vector2 at = Vector2.zero, target = new Vector2(4, 2);
		// Three steps toward (4, 2) reach (3, 1.5), keeping the direction; the fourth stops on the
		// target instead of passing it.
		for (int i = 0; i < 3; i++) at = Common.MoveTo(at, target, 1);
		Assert.Equal(new Vector2(3, 1.5f), at);
		at = Common.MoveTo(at, target, 1);
		Assert.Equal(target, at);
		Scene.Level("LevelDream", () => Scene.Camera());
		// The size in world units comes from the camera that Scene.Camera builds.
		Assert.Equal(new Vector2(7.5f, 10), Common.GetwScreenSize());
	}
}
