/*
 * Covers collections, cups, the pause flow, the shop and heart purchases across LevelDream,
 * LevelPink and MainMenu. Each test builds its scene through a helper that adds components with
 * configured fields. It then drives them with SendMessage, taps and host frames. Counts are
 * checked in PlayerPrefs under keys formed from a kind name plus Count, and heart totals are read
 * from the static Hero.heartCounter and the saved heartCount key.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

public class CollectionTests
{
	/// <summary>
	/// Makes a collection of the given kind together with the UIButton that shows its count.
	/// </summary>
	static Collection Kind(GameObject go, Collection.CollectionSort sort)
	{
		go.Add<UIButton>();
		return go.Add<Collection>(c => c.collectionSort = sort);
	}

	[Fact]
	public void PickingUpAddsOneToTheSavedCountWhichTheMenuShows()
	{
		GameObject chicken = null;
		Scene.Level("LevelDream", () =>
		{
			PlayerPrefs.SetInt("Chicken1Count", 3);
			Scene.Camera();
			Scene.Hero();
			// The chicken at (-2, -1) lies on the hero's path.
			chicken = Scene.Obj("Chicken", -2, -1).Box().Add<Collection>().gameObject;
		});
		// Picking it up destroys it and raises the saved count from 3 to 4.
		Assert.True(Host.RunUntil(() => chicken == null, 3));
		Assert.Equal(4, PlayerPrefs.GetInt("Chicken1Count"));
		UIButton owned = null, missing = null;
		Scene.Level("MainMenu", () =>
		{
			PlayerPrefs.SetInt("Cow2Count", 2);
			owned = Kind(Scene.Obj("Cow2"), Collection.CollectionSort.Cow2).GetComponent<UIButton>();
			missing = Kind(Scene.Obj("Cow3"), Collection.CollectionSort.Cow3).GetComponent<UIButton>();
		});
		Assert.Equal("2", owned.Text);
		Assert.Equal(Color.white, owned.color);
		Assert.Equal("0", missing.Text);
		// An owned kind is white and shows its count, while a missing one shows 0 at alpha 60/255,
		// about 0.2353.
		Assert.Equal(0.2352941f, missing.color.a, 5);
	}

	/// <summary>
	/// Saves one count per sheep kind, builds a sheep cup over the three collections, and runs half
	/// a second before returning the cup's button.
	/// </summary>
	static UIButton Cup(params int[] counts)
	{
		UIButton cup = null;
		Scene.Level("MainMenu", () =>
		{
			Collection.CollectionSort[] sorts = { Collection.CollectionSort.Sheep1, Collection.CollectionSort.Sheep2, Collection.CollectionSort.Sheep3 };
			for (int i = 0; i < 3; i++) PlayerPrefs.SetInt(sorts[i] + "Count", counts[i]);
			cup = Scene.Obj("SheepCup").Add<UIButton>();
			cup.gameObject.Add<CollectionCup>(c => { c.cupSort = CollectionCup.CupSort.SheepCup; c.collections = sorts.Select(s => Kind(Scene.Obj(s.ToString()), s)).ToArray(); });
		});
		Host.Run(0.5f);
		return cup;
	}

	[Fact]
	public void CupIsDimmedWhileACollectionIsMissingAndLitWithItsAchievementWhenAllAre()
	{
		// With one kind at zero, the cup is dimmed to 60/255 and no achievement key is set. With
		// every count above zero, including a 2, it is white and SheepCupHD is saved as 1.
		Assert.Equal(60f / 255, Cup(1, 1, 0).color.a, 5);
		Assert.False(PlayerPrefs.HasKey("SheepCupHD"));
		Assert.Equal(Color.white, Cup(1, 2, 1).color);
		Assert.Equal(1, PlayerPrefs.GetInt("SheepCupHD"));
	}
}

public class PauseTests
{
	/// <summary>
	/// Builds LevelDream with a camera, a hero and a Pause prefab, lets the test add its objects,
	/// then runs one frame.
	/// </summary>
	static GameObject Level(Action<GameObject, GameObject> build)
	{
		GameObject pause = null;
		Scene.Level("LevelDream", () => { GameObject cam = Scene.Camera(); Scene.Hero(); pause = Scene.Prefab("Pause"); build(cam, pause); });
		Host.Frame();
		return pause;
	}

	[Fact]
	public void BtnPauseOpensThePauseMenuInFrontOfTheCamera()
	{
		BtnEvent button = null;
		Level((cam, pause) => button = Scene.Obj("BtnPause").Add<BtnEvent>(b => b.subMenuPrefab = pause.transform));
		button.SendMessage("BtnPause");
		// BtnEvent places the pause menu 5 units in front of the camera.
		Assert.Equal(Camera.main.transform.position + new Vector3(0, 0, 5), GameObject.Find("Pause(Clone)").transform.position);
	}

	[Fact]
	public void MyButtonOpensThePauseMenuOnAPressAndReleaseButNotWhenDraggedOff()
	{
		GameObject button = null;
		Level((cam, pause) =>
		{
			button = Scene.Obj("BtnPause", 3, 4).Box();
			button.Add<MyButton>(m => { m.btnType = MyButton.BtnSort.BtnPause; m.subMenuPrefabs = pause; });
		});
		// Pressing on the button, dragging off and releasing over it again must not open the menu.
		// A plain tap then opens it 2 units in front of the camera.
		Host.mousePosition = Scene.Screen(button.transform.position);
		Host.mouseHeld = true;
		Host.Frame();
		Host.mousePosition = new Vector3(10, 10, 0);
		Host.Frame();
		Host.mousePosition = Scene.Screen(button.transform.position);
		Host.mouseHeld = false;
		Host.Frame();
		Assert.Equal(0, Scene.Count("Pause(Clone)"));
		Scene.Tap(button.transform.position);
		Assert.Equal(Camera.main.transform.position + new Vector3(0, 0, 2), GameObject.Find("Pause(Clone)").transform.position);
	}

	[Fact]
	public void PausingTheApplicationWhileRunningOpensThePauseMenu()
	{
		Level((cam, pause) => cam.Add<AplicationListener>(l => { l.bgSound = cam.Add<AudioSource>(); l.pauseMenuPrefab = pause.transform; }));
		Host.Broadcast("OnApplicationPause", true);
		Assert.Equal(1, Scene.Count("Pause(Clone)"));
		Time.timeScale = 0;
		// With time already stopped, a second pause event opens no further menu.
		Host.Broadcast("OnApplicationPause", true);
		Assert.Equal(1, Scene.Count("Pause(Clone)"));
	}

	[Fact]
	public void PauseMenuStopsTimeAndAudioSavesTheBestAndResumesOrGoesToTheMenu()
	{
		PauseMenu menu = null;
		Level((cam, pause) =>
		{
			PlayerPrefs.SetInt("distanceCountLevelDream", 4);
			DistanceCounter.distance = 9;
			Hero.heartCounter = 3;
			GameObject go = Scene.Obj("Pause", 5, 5, -3);
			menu = go.Add<PauseMenu>(p => { p.bestText = go.Text("Best"); p.diamondText = go.Text("Hearts"); p.ShopMenuPrefab = Scene.Prefab("Shop").transform; });
		});
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);
		// The menu moves from (5, 5) to the camera's x and y and keeps its z of -3. It also stops
		// time, pauses audio and sets the volume to 0.
		Assert.Equal(new Vector3(0, 0, -3), menu.transform.position);
		// The saved best of 4 is raised to the run's 9.
		Assert.Equal(9, PlayerPrefs.GetInt("distanceCountLevelDream"));
		Assert.Equal("9 3", menu.bestText.Text + " " + menu.diamondText.Text);
		// Two shop presses open only one shop, and resume restores time, audio and volume.
		menu.SendMessage("BtnShop");
		menu.SendMessage("BtnShop");
		menu.SendMessage("BtnResume");
		Host.Frame();
		Assert.Equal(1, Scene.Count("Shop(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, AudioListener.volume);
		Level((cam, pause) => menu = Scene.Obj("Pause").Add<PauseMenu>(p => { p.bestText = p.gameObject.Text("Best"); p.diamondText = p.gameObject.Text("Hearts"); }));
		menu.SendMessage("BtnMenu");
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ShopMenuSlidesUpToTheCameraAndDownAwayWhenClosed()
	{
		GameObject shop = null;
		Level((cam, pause) => shop = Scene.Obj("Shop", 0, -10, -2).Add<ShopMenu>().gameObject);
		Time.timeScale = 0;
		// Even with time scale zero, the shop slides from y -10 to 0 within 2 s, and after closing
		// it is destroyed within 2 s.
		Host.Run(2);
		Assert.Equal(0, shop.transform.position.y, 0.01);
		shop.SendMessage("BtnClose");
		Assert.True(Host.RunUntil(() => shop == null, 2));
	}
}

public class HeartShopTests
{
	[DllImport("__Internal")]
	static extern IntPtr Stub_LastCall();

	/// <summary>
	/// Builds a dialog whose target is a text holding the price, with a shortage prefab and a
	/// purchase prefab.
	/// </summary>
	static BtnEvent Dialog(string price)
	{
		GameObject go = Scene.Obj("Dialog", 0, 0, -1);
		return go.Add<BtnEvent>(b =>
		{
			b.target = go.Text("Price").transform;
			b.target.GetComponent<SpriteText>().Text = price;
			b.subMenuPrefab = Scene.Prefab("TooFew").transform;
			b.subMenuPrefab2 = Scene.Prefab("Bought").transform;
		});
	}

	[Fact]
	public void PlayWithHeartsTakesThePriceAndReloadsOrShowsTheShortage()
	{
		BtnEvent dialog = null;
		Scene.Level("LevelPink", () => { Scene.Camera(); Hero.heartCounter = 10; dialog = Dialog("10"); });
		BtnEvent first = dialog;
		// Paying 10 of 10 hearts saves 0 and reloads LevelPink, where the builder makes a new
		// dialog.
		dialog.SendMessage("BtnPlayWithDiamond");
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("heartCount"));
		Assert.True(first == null && dialog != null);
		Assert.Equal("LevelPink", Application.loadedLevelName);
		Scene.Level("MainMenu", () => { Scene.Camera(); Hero.heartCounter = 12; dialog = Dialog("10"); Scene.Obj("MainMenu").Add<MainMenu>(m => m.levelSelected = "LevelMachine"); });
		// From the main menu, the level named in levelSelected is loaded, and 12 - 10 leaves 2
		// hearts.
		dialog.SendMessage("BtnPlayWithDiamond");
		Host.Frame();
		Assert.Equal("LevelMachine", Application.loadedLevelName);
		Assert.Equal(2, Hero.heartCounter);
		dialog = Dialog("10");
		// With 2 hearts against a price of 10, the dialog is removed, the shortage dialog opens
		// and the hearts are kept.
		dialog.SendMessage("BtnPlayWithDiamond");
		Host.Frame();
		Assert.True(dialog == null);
		Assert.Equal(1, Scene.Count("TooFew(Clone)"));
		Assert.Equal(2, Hero.heartCounter);
	}

	[Fact]
	public void ShopShowsTheHeartsAndEachButtonRecordsItsItemAndOpensItsDialog()
	{
		Shop shop = null;
		Scene.Level("MainMenu", () =>
		{
			Scene.Camera();
			Hero.heartCounter = 5;
			GameObject go = Scene.Obj("Shop");
			shop = go.Add<Shop>(s => { s.diamondCount = go.Text("Diamonds"); s.dlgPrefab = Scene.Prefab("Cup"); s.dlg2Prefab = Scene.Prefab("Ad"); s.dlg3Prefab = Scene.Prefab("Pack"); });
		});
		Host.Frame();
		Assert.Equal("5", shop.diamondCount.Text);
		Hero.heartCounter = 8;
		Host.Frame();
		Assert.Equal("8", shop.diamondCount.Text);
		string[] buttons = { "SmallBunchOfDiamond", "ChestOfDiamond", "CupHorse", "RemoveAd" };
		string[] dialogs = { "Pack", "Pack", "Cup", "Ad" };
		for (int i = 0; i < buttons.Length; i++)
		{
			shop.SendMessage("Btn" + buttons[i]);
			// Each button records its item id, and after a frame its dialog stands 2 units before
			// the camera. Last picks the newest clone because earlier Pack dialogs remain.
			Assert.Equal(buttons[i], Shop.itemId.ToString());
			Host.Frame();
			Assert.Equal(Camera.main.transform.position + new Vector3(0, 0, 2), Scene.All(dialogs[i] + "(Clone)").Last().transform.position);
		}
	}

	[Fact]
	public void BuyingACupOrTheAdRemovalTakesMoreHeartsThanThePrice()
	{
		BtnEvent dialog = null;
		Scene.Level("MainMenu", () => { Hero.heartCounter = 450; PlayerPrefs.SetInt("Rabit2Count", 2); dialog = Dialog("0"); });
		Shop.itemId = Shop.ItemId.CupRabbit;
		// Although the price text says 0, 450 hearts are not enough for the rabbit cup. 451 buys
		// it, adds one to each rabbit count and leaves 1 heart, so the cup cost 450.
		dialog.SendMessage("BtnShop");
		Host.Frame();
		Assert.Equal(1, Scene.Count("TooFew(Clone)"));
		Hero.heartCounter = 451;
		dialog.SendMessage("BtnShop");
		Host.Frame();
		Assert.Equal(new[] { 1, 3, 1 }, new[] { "Rabit1", "Rabit2", "Rabit3" }.Select(k => PlayerPrefs.GetInt(k + "Count")));
		Assert.Equal(1, PlayerPrefs.GetInt("heartCount"));
		Assert.True(dialog == null);
		Assert.Equal(1, Scene.Count("Bought(Clone)"));
		dialog = Dialog("0");
		// Removing ads with 2201 hearts leaves 1, so it costs 2200. It also saves isRemoveAd as
		// True and makes the native call.
		Hero.heartCounter = 2201;
		Shop.itemId = Shop.ItemId.RemoveAd;
		dialog.SendMessage("BtnShop");
		Assert.Equal("True", PlayerPrefs.GetString("isRemoveAd"));
		Assert.Equal("native: ads removed", Marshal.PtrToStringAnsi(Stub_LastCall()));
		Assert.Equal(1, Hero.heartCounter);
	}
}
