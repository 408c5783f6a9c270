/*
 * Plays the bonus screens and minigames through taps and messages and checks their outcomes. It
 * covers the prize wheel, the egg smashing screen, gifts applied on start, and three countdown
 * games whose private gameState is read back after a tap on BtnGo. The helpers chain:
 * CountDownGame sets up and starts any of the games, Prefabs and TapFor pair spawned pieces with
 * their Left, Right or Middle buttons, and Knock plays the brick game to its end. Hearts,
 * PlayerPrefs and time scale are asserted right after the step that should change them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusGameTests
{
	/// <summary>
	/// apply false turns isDoGift off, which the gift test shows keeps a gift from changing any
	/// count.
	/// </summary>
	static GameObject Gift(GameObject go, Gift.GiftSort sort, bool apply = true)
	{
		go.Add<Gift>(g => { g.giftSort = sort; g.isDoGift = apply; });
		return go;
	}

	[Fact]
	public void BigWheelSpinsBrakesAndShowsTheGiftUnderThePointerUntilClosed()
	{
		BigWheel wheel = null;
		AudioSource music = null;
		Gift[] onWheel = null;
		Scene.Level("LevelDream", () =>
		{
			GameObject cam = Scene.Camera();
			music = cam.Add<AudioSource>();
			music.Play();
			Scene.Hero();
			Scene.Buttons("BtnGo");
			GameObject go = Scene.Obj("BigWheel");
			GameObject disc = go.Child("Wheel");
			Gift.GiftSort[] sorts = { global::Gift.GiftSort.Diamond_20, global::Gift.GiftSort.Horse3, global::Gift.GiftSort.Dragon2, global::Gift.GiftSort.None };
			// Slot i sits at (2 sin 90i°, 2 cos 90i°): Diamond_20 at (0, 2), Horse3 at (2, 0),
			// Dragon2 at (0, −2) and None at (−2, 0), each with a 1.2 by 1.2 box.
			onWheel = sorts.Select((s, i) => Gift(disc.Child("Slot", 2 * Mathf.Sin(i * Mathf.PI / 2), 2 * Mathf.Cos(i * Mathf.PI / 2)).Box(1.2f, 1.2f), s, false).GetComponent<Gift>()).ToArray();
			wheel = go.Add<BigWheel>(w =>
			{
				w.giftWheel = disc;
				w.pointerTsfm = go.Child("Pointer", 0, 1).transform;
				w.DialogMenuPrefab = Scene.Prefab("WheelDialog").Add<BtnDlgEvent>().gameObject;
				w.gifts = sorts.Select(s => Gift(Scene.Prefab("Prize"), s).GetComponent<Gift>()).ToArray();
				w.rotateSpeed = 500;
				w.btnStop = new Material("Stop");
				w.bgSoundToStop = music;
			});
		});
		Host.Frame();
		// Opening the wheel pauses time, hides the hero and stops the music.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Hero.hero.gameObject.active || music.isPlaying);
		GameObject go = GameObject.Find("BtnGo");
		Scene.Tap(go.transform.position);
		// The first tap starts the spin and swaps the button to the Stop material. The second,
		// 0.82 s later, brakes and hides the button.
		Assert.Equal("Stop", go.renderer.material.name);
		Host.Run(0.82f);
		Scene.Tap(go.transform.position);
		Assert.False(go.renderer.enabled);
		Gift pointed = null;
		Assert.True(Host.RunUntil(() =>
		{
			if (GameObject.Find("WheelDialog(Clone)") != null) return true;
			// Until the dialog opens, records the slot under the pointer, the one near x = 0 above
			// y = 1. With these numbers it must be Dragon2.
			pointed = onWheel.FirstOrDefault(g => Mathf.Abs(g.transform.position.x) < 0.6f && g.transform.position.y > 1);
			return false;
		}, 10));
		Gift shown = GameObject.Find("Prize(Clone)").GetComponent<Gift>();
		Assert.Equal(global::Gift.GiftSort.Dragon2, pointed.giftSort);
		Assert.Equal(pointed.giftSort, shown.giftSort);
		Host.Frame();
		// One frame after the dialog, the prize has added one to Dragon2Count and sits under the
		// dialog.
		Assert.Equal(1, PlayerPrefs.GetInt("Dragon2Count"));
		Assert.Equal(GameObject.Find("WheelDialog(Clone)").transform, shown.transform.parent);
		// OK on the dialog removes the wheel and restores time scale, hero and music.
		GameObject.Find("WheelDialog(Clone)").SendMessage("BtnBigWheelOK");
		Host.Frame();
		Assert.True(wheel == null);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Hero.hero.gameObject.active && music.isPlaying);
	}

	[Fact]
	public void GoldenEggsSmashOnceFreeOnceForHeartsAndRestoreOnExit()
	{
		GoldenEggs eggs = null;
		AudioSource music = null;
		Scene.Level("LevelDream", () =>
		{
			GameObject cam = Scene.Camera();
			music = cam.Add<AudioSource>();
			GameObject go = Scene.Obj("GoldenEggs");
			GameObject boom = Scene.Prefab("EggBoom");
			boom.Child("Shell").Child("Glow").Add<Renderer>(r => r.enabled = false);
			eggs = go.Add<GoldenEggs>(g =>
			{
				g.Eggs = Enumerable.Range(0, 5).Select(i => Scene.Obj("Egg" + i, i - 2, 0).Add<UIRadioBtn>()).ToArray();
				g.giftCountMin = 5;
				g.giftCountMax = 6;
				g.eggExplosionPrefab = boom;
				g.giftPrefab = new[] { Gift(Scene.Prefab("Prize"), global::Gift.GiftSort.Diamond_5, false) };
				g.BtnSmash = Scene.Obj("BtnSmash");
				g.BtnDiamond = Scene.Obj("BtnDiamond");
				g.BtnDiamond.Add<UIButton>(b => b.text = "10");
				g.dlgNoDiamond = Scene.Prefab("NoDiamond");
				g.dlgNoSelected = Scene.Prefab("NoSelected");
				g.bgSoundToStop = music;
			});
		});
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		// Smashing with hearts before any egg is chosen, then knocking twice on egg 1, must give
		// one NoSelected dialog and a single EggBoom.
		eggs.SendMessage("BtnKnockWithDiamond");
		eggs.Eggs[1].Value = true;
		eggs.SendMessage("SelectEgg");
		eggs.SendMessage("BtnKnock");
		eggs.SendMessage("BtnKnock");
		Host.Frame();
		Assert.Equal(1, Scene.Count("NoSelected(Clone)"));
		Assert.Equal(1, Scene.Count("EggBoom(Clone)"));
		// The smashed egg and the free knock button are hidden, and the shell's Glow is on exactly
		// when a prize was dropped.
		Assert.False(eggs.Eggs[1].gameObject.active || eggs.BtnSmash.active);
		GameObject glow = GameObject.Find("Glow");
		Assert.Equal(glow.renderer.enabled, GameObject.Find("Prize(Clone)") != null);
		eggs.Eggs[1].Value = false;
		eggs.Eggs[3].Value = true;
		eggs.SendMessage("SelectEgg");
		// The diamond button reads 10: 9 hearts gives the NoDiamond dialog, while 10 spends them
		// all and sets the saved heartCount to 0.
		Hero.heartCounter = 9;
		eggs.SendMessage("BtnKnockWithDiamond");
		Host.Frame();
		Assert.Equal(1, Scene.Count("NoDiamond(Clone)"));
		Hero.heartCounter = 10;
		PlayerPrefs.SetInt("heartCount", 10);
		eggs.SendMessage("BtnKnockWithDiamond");
		Host.Frame();
		Assert.Equal(0, Hero.heartCounter);
		Assert.Equal(0, PlayerPrefs.GetInt("heartCount"));
		Assert.Equal(2, Scene.Count("EggBoom(Clone)"));
		Assert.False(eggs.BtnDiamond.active);
		// Exit restores time and music and removes every egg explosion and prize.
		eggs.SendMessage("BtnExit");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);
		Assert.Equal(0, Scene.Count("EggBoom(Clone)") + Scene.Count("Prize(Clone)"));
	}

	[Fact]
	public void GiftsChangeHeartsOrAnimalCountsOnStartUnlessCleared()
	{
		Scene.Level("LevelDream", () =>
		{
			Hero.heartCounter = 30;
			PlayerPrefs.SetInt("Dragon2Count", 2);
			foreach (Gift.GiftSort sort in new[] { global::Gift.GiftSort.Diamond_n10, global::Gift.GiftSort.Dragon2, global::Gift.GiftSort.Horse3, global::Gift.GiftSort.None })
				Gift(Scene.Obj("Gift"), sort);
			Gift(Scene.Obj("Gift"), global::Gift.GiftSort.Diamond_100, false);
		});
		Host.Frame();
		// 30 − 10 from Diamond_n10 = 20, Dragon2Count goes 2 → 3 and Horse3Count reaches 1. None
		// changes nothing, and the Diamond_100 gift with isDoGift off is not applied.
		Assert.Equal(20, Hero.heartCounter);
		Assert.Equal(20, PlayerPrefs.GetInt("heartCount"));
		Assert.Equal(3, PlayerPrefs.GetInt("Dragon2Count"));
		Assert.Equal(1, PlayerPrefs.GetInt("Horse3Count"));
	}

	/// <summary>
	/// Builds a level with camera, buttons and a game object, then taps BtnGo, which must then be
	/// gone. Returns a reader for the game's private gameState: 2 while playing, 3 won, 4 lost, 5
	/// drawn.
	/// </summary>
	static Func<int> CountDownGame<T>(Action<T, GameObject> set, params string[] buttons) where T : Component
	{
		T game = null;
		Scene.Level("LevelDream", () =>
		{
			Scene.Camera();
			Scene.Buttons(buttons);
			GameObject go = Scene.Obj("Game");
			game = go.Add<T>(g => set(g, go));
		});
		Host.Frame();
		Scene.Tap(GameObject.Find("BtnGo").transform.position);
		Assert.False(GameObject.Find("BtnGo") != null);
		return () => (int)Scene.Field(game, "gameState");
	}

	/// <summary>
	/// Three piece prefabs named kind + Left, Right and Middle, each with a Renderer, at (−3, 3).
	/// </summary>
	static GameObject[] Prefabs(string kind)
	{
		return new[] { "Left", "Right", "Middle" }.Select(n => { GameObject p = Scene.Prefab(kind + n, -3, 3); p.Add<Renderer>(); return p; }).ToArray();
	}

	/// <summary>
	/// Maps a spawned piece to its button by name: BoneLeft(Clone) with kind Bone taps BtnLeft.
	/// </summary>
	static void TapFor(GameObject piece, string kind)
	{
		Scene.Tap(GameObject.Find("Btn" + piece.name.Substring(kind.Length).Replace("(Clone)", "")).transform.position);
	}

	static Func<int> GoDog()
	{
		return CountDownGame<GoDog>((g, go) =>
		{
			go.Child("Bone", 2, 1);
			g.bonePrefab = Prefabs("Bone");
			g.dogPrefab = Scene.Obj("Dog");
			g.readyCountDownPrefab = Scene.Prefab("Ready").Add<TextMesh>().gameObject;
		}, "BtnGo", "BtnLeft", "BtnRight", "BtnMiddle");
	}

	[Fact]
	public void GoDogIsWonByClearingTheBonesAndLostWithout()
	{
		Func<int> state = GoDog();
		// 3.1 s covers the ready countdown, after which the game is playing.
		Host.Run(3.1f);
		Assert.Equal(2, state());
		for (int i = 0; i < 400 && state() == 2; i++)
		{
			// Each step taps the button for the highest bone still above y = 0, or else lets a
			// frame pass, for at most 400 steps.
			GameObject top = Host.SceneObjects.Where(g => g.name.StartsWith("Bone") && g.name.EndsWith("(Clone)")).OrderBy(g => -g.transform.position.y).FirstOrDefault();
			if (top != null && top.transform.position.y > 0) TapFor(top, "Bone");
			else Host.Frame();
		}
		Assert.Equal(3, state());
		state = GoDog();
		// Left untouched, the game is lost within 8 s with the dog near y = 4.
		Assert.True(Host.RunUntil(() => state() == 4, 8));
		Assert.Equal(4, GameObject.Find("Dog").transform.position.y, 0.2);
	}

	static Func<int> KnockBricks(int seconds, int brickMax)
	{
		return CountDownGame<KnockBricks>((k, go) =>
		{
			go.transform.position = new Vector3(0, 1, 0);
			go.Child("Player1").Add<PackedSprite>();
			go.Child("Player2").Add<PackedSprite>();
			k.bricksPrefab = Prefabs("Brick");
			k.minPosOffset = k.maxPosOffset = 0;
			k.readyCountDownPrefab = Scene.Prefab("Ready").Add<TextMesh>().gameObject;
			k.playCountDown = Scene.Obj("Clock").Add<TextMesh>();
			k.knockCounter1 = Scene.Obj("Knocks1").Add<TextMesh>();
			k.knockCounter2 = Scene.Obj("Knocks2").Add<TextMesh>();
			k.playCountMax = seconds;
			k.brickMax = brickMax;
		}, "BtnGo", "BtnLeft", "BtnRight", "BtnMiddle");
	}

	/// <summary>Plays until the end, knocking the front brick whenever asked to: wins (3), loses (4) or draws (5).</summary>
	static int Knock(Func<int> state, Func<int, int, bool> knockNow)
	{
		Host.Run(3.1f);
		while (state() == 2)
		{
			// The leading 0 lets an empty counter text parse: "" becomes "0" = 0, and "7" becomes
			// "07" = 7.
			int mine = int.Parse("0" + GameObject.Find("Knocks1").GetComponent<TextMesh>().text), theirs = int.Parse("0" + GameObject.Find("Knocks2").GetComponent<TextMesh>().text);
			// The front brick is the leftmost one above y = 0.
			GameObject front = Host.SceneObjects.Where(g => g.name.StartsWith("Brick") && g.transform.position.y > 0).OrderBy(g => g.transform.position.x).First();
			if (knockNow(mine, theirs)) TapFor(front, "Brick");
			else Host.Frame();
		}
		return state();
	}

	[Fact]
	public void KnockBricksIsWonLostOrDrawnByTheKnocksAndWonAtOnceByBrickMax()
	{
		// Always knocking reaches brickMax 8 and wins long before the 60 s clock, within 3 to 4 s
		// of real time.
		Assert.Equal(3, Knock(KnockBricks(60, 8), (mine, theirs) => true));
		Assert.InRange(Time.realtimeSinceStartup, 3, 4);
		// Never knocking loses when the 4 s clock runs out at 0. Knocking only while behind keeps
		// the counts level for a draw.
		Assert.Equal(4, Knock(KnockBricks(4, 60), (mine, theirs) => false));
		Assert.Equal("0", GameObject.Find("Clock").GetComponent<TextMesh>().text);
		Assert.Equal(5, Knock(KnockBricks(4, 60), (mine, theirs) => mine < theirs));
		// However each game ended, every brick left is at y = 4 or −4.
		Assert.All(Host.SceneObjects.Where(g => g.name.StartsWith("Brick")), g => Assert.Equal(4, System.Math.Abs(g.transform.position.y)));
	}

	static Func<int> PairFace(out GameObject[] cards)
	{
		GameObject[] faces = null;
		Func<int> state = CountDownGame<PairFace>((p, go) =>
		{
			// Cards A, A, B and B at x −1.5, −0.5, 0.5 and 1.5 with y 2, each with a box to tap.
			faces = "AABB".Select((c, i) => Scene.Obj("Face" + c, -1.5f + i, 2).Box()).ToArray();
			p.facePrefab = faces;
			p.readyCountDownPrefab = Scene.Prefab("Ready").Add<TextMesh>().gameObject;
			p.gameTime = 5;
		}, "BtnGo");
		cards = faces;
		return state;
	}

	[Fact]
	public void PairFaceShowsTheCardsThenKeepsPairsUpUntilAllArePairedOrTimeIsOut()
	{
		GameObject[] cards;
		Func<int> state = PairFace(out cards);
		// Faces show (y = 180) during the countdown and turn away (0) once it ends.
		Assert.All(cards, c => Assert.Equal(180, c.transform.eulerAngles.y));
		Host.Run(3.1f);
		Assert.All(cards, c => Assert.Equal(0, c.transform.eulerAngles.y));
		// Cards 0 and 2 are no pair and turn back; 0 and 1 are a pair and stay up, giving 180,
		// 180, 0, 0.
		foreach (int i in new[] { 0, 2, 0, 1 }) Scene.Tap(cards[i].transform.position);
		Assert.Equal(new float[] { 180, 180, 0, 0 }, cards.Select(c => c.transform.eulerAngles.y));
		Scene.Tap(cards[2].transform.position);
		Scene.Tap(cards[3].transform.position);
		// Pairing cards 2 and 3 completes every pair and wins.
		Assert.Equal(3, state());
		state = PairFace(out cards);
		// Left untouched, the 5 s game is lost within 9 s.
		Assert.True(Host.RunUntil(() => state() == 4, 9));
	}
}
