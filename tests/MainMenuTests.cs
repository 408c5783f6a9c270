/*
 * Exercises the main menu, its dialog buttons and the level cool-down flow in the MainMenu level.
 * The Menu helper wires every btnGroup field by reflection, each group with an Animation whose
 * played value is compared with clip names. It then runs one frame so start-up has happened before
 * messages are sent. The cool-down tests share LevelCountDown's static progressValue and isTimeOK
 * arrays, indexed by level, with TimeProgress and the level buttons.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	static MainMenu Menu(Action<MainMenu> set = null)
	{
		MainMenu menu = null;
		Scene.Level("MainMenu", () =>
		{
			// Time is stopped before the menu starts, so the test can see the menu set it back to
			// 1.
			Time.timeScale = 0;
			Scene.Camera();
			GameObject go = Scene.Obj("MainMenu");
			menu = go.Add<MainMenu>(m =>
			{
				foreach (string g in new[] { "Main", "Game", "Colletion", "Shop", "Credits", "Help", "Options" })
					typeof(MainMenu).GetField("btnGroup" + g).SetValue(m, Scene.Obj("Group" + g).Add<Animation>().transform);
				m.flyDuck = new[] { Scene.Prefab("Duck").transform };
				m.LoadingPrefab = Scene.Prefab("Loading").transform;
				m.dlgQuitGamePrefab = Scene.Prefab("Quit").transform;
				// This button is expected to be removed when the menu starts.
				m.onlyIOS = new[] { Scene.Obj("BtnGameCenter").transform };
				if (set != null) set(m);
			});
		});
		Host.Frame();
		return menu;
	}

	[Fact]
	public void MenuStartsTimeDropsTheIosButtonsSendsDucksAndOpensOneQuitDialog()
	{
		Menu();
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("BtnGameCenter"));
		// Fifteen seconds must send between three and seven ducks.
		Host.Run(15);
		Assert.InRange(Scene.Count("Duck(Clone)"), 3, 7);
		// Holding Escape for 0.1 s spans several frames, yet only one quit dialog may open.
		Host.keys.Add(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal(1, Scene.Count("Quit(Clone)"));
	}

	[Fact]
	public void MenuButtonsShowTheRightGroupWithItsClips()
	{
		MainMenu menu = Menu();
		// Each row holds the message, the group hidden, its clip, the group shown and its clip.
		string[,] steps =
		{
			{ "DoBtnGame", "Main", "BtnGroupMainHide", "Game", "BtnGroupGameShow" },
			{ "DoBtnCollection", "Game", "BtnGroupGameHide", "Colletion", "BtnGrounCollectionShow" },
			{ "DoBtnColletionBack", "Colletion", "BtnGroupCollectionHide", "Game", "BtnGroupGameShow" },
			{ "DoBtnShop", "Game", "BtnGroupGameHide", "Shop", "BtnGrounCollectionShow" },
			{ "DoBtnShopBack", "Shop", "BtnGroupCollectionHide", "Game", "BtnGroupGameShow" },
			{ "DoBtnGameBack", "Game", "BtnGroupGameHide", "Main", "BtnGroupMainShow" },
			{ "DoBtnOptions", "Main", "BtnGroupMainHide2", "Options", "BtnGrounCollectionShow" },
			{ "DoBtnOptionsBack", "Options", "BtnGroupCollectionHide", "Main", "BtnGroupMainShow2" },
			{ "DoBtnCredits", "Main", "BtnGroupMainHide2", "Credits", "BtnGrounCollectionShow" },
			{ "DoBtnCreditsBack", "Credits", "BtnGroupCollectionHide", "Main", "BtnGroupMainShow2" },
			{ "DoBtnHelp", "Main", "BtnGroupMainHide2", "Help", "BtnGrounCollectionShow" },
			{ "DoBtnHelpBack", "Help", "BtnGroupCollectionHide", "Main", "BtnGroupMainShow2" },
		};
		for (int i = 0; i < steps.GetLength(0); i++)
		{
			// The group to be shown is switched off first, so each step starts with it hidden.
			GameObject.Find("Group" + steps[i, 3]).active = false;
			menu.SendMessage(steps[i, 0]);
			Assert.Equal(steps[i, 2], GameObject.Find("Group" + steps[i, 1]).animation.played);
			GameObject shown = GameObject.Find("Group" + steps[i, 3]);
			Assert.Equal(steps[i, 4], shown.animation.played);
		}
	}

	[Fact]
	public void DialogButtonsRemoveTheirDialogsHideOrQuit()
	{
		MainMenu menu = Menu();
		BtnEvent ok = null, self = null, hide = null;
		Host.Build(() =>
		{
			Scene.Obj("Diamond_is_not_enough(Clone)");
			Scene.Obj("Level_is_not_open(Clone)");
			GameObject target = Scene.Obj("Target");
			ok = Scene.Obj("Ok").Add<BtnEvent>(b => b.target = target.transform);
			self = Scene.Obj("Self").Add<BtnEvent>();
			hide = Scene.Obj("Hide").Add<BtnEvent>();
			hide.gameObject.Child("Label");
		});
		// The menu's OK and NO remove the two named dialogs. The BtnEvent messages remove the
		// target or the sender itself, or deactivate the sender along with its label.
		menu.SendMessage("BtnOK");
		menu.SendMessage("BtnNO");
		ok.SendMessage("BtnOK");
		self.SendMessage("DestroyMySelf");
		hide.SendMessage("SetUnActivity");
		Host.Frame();
		Assert.All(new[] { "Diamond_is_not_enough(Clone)", "Level_is_not_open(Clone)", "Target", "Self", "Hide", "Label" }, n => Assert.Null(GameObject.Find(n)));
		// Hide is only deactivated, not destroyed.
		Assert.True(hide.gameObject != null && !hide.gameObject.active);
		Assert.False(Application.quitting);
		// Only QuitApplication sets the quitting flag.
		hide.SendMessage("QuitApplication");
		Assert.True(Application.quitting);
	}
}

public class CoolDownTests
{
	/// <summary>
	/// Builds a level button at x equal to its index, with a child progress bar whose TimeProgress
	/// reads the same index.
	/// </summary>
	static GameObject LevelButton(string name, int index)
	{
		GameObject button = Scene.Obj(name, index, 0).Box();
		button.Add<UIBtnLoadScene>();
		button.Child("TimeProgress").Add<UIProgressBar>().gameObject.Add<TimeProgress>(t => t.index = index);
		return button;
	}

	[Fact]
	public void LevelCountDownResumesTheSavedProgressAndMarksItDone()
	{
		Scene.Level("MainMenu", () =>
		{
			// Level 0 has 0.5 saved and a 10 s duration, so 1 s later it reaches 0.5 + 1/10 = 0.6,
			// which is saved back. Level 1 has nothing saved and counts as done.
			PlayerPrefs.SetFloat("progressValue0", 0.5f);
			Scene.Obj("Progress").Add<LevelCountDown>(l => l.duringTime = new float[] { 10, 20 });
		});
		Host.Run(1);
		Assert.Equal(0.6f, LevelCountDown.progressValue[0], 2);
		Assert.Equal(LevelCountDown.progressValue[0], PlayerPrefs.GetFloat("progressValue0"));
		Assert.False(LevelCountDown.isTimeOK[0]);
		Assert.True(LevelCountDown.isTimeOK[1]);
		// After 5.1 s in total the value passes 1, so level 0 is done.
		Host.Run(4.1f);
		Assert.True(LevelCountDown.isTimeOK[0]);
	}

	[Fact]
	public void TimeProgressShowsTheTimeLeftAndDisablesItsButtonUntilDone()
	{
		UIBtnLoadScene button = null;
		Scene.Level("MainMenu", () =>
		{
			PlayerPrefs.SetFloat("progressValue0", 0.5f);
			Scene.Obj("Progress").Add<LevelCountDown>(l => l.duringTime = new float[] { 2, 2 });
			button = LevelButton("BtnLevelMachine", 0).GetComponent<UIBtnLoadScene>();
		});
		// With 0.5 saved and a 2 s duration, 0.5 s gives 0.75 progress and the bar shows the
		// remaining 0.25. At 1.1 s progress reaches 1.05 and the button is enabled.
		Host.Run(0.5f);
		Assert.Equal(0.25f, button.transform.GetChild(0).GetComponent<UIProgressBar>().Value, 0.02);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, button.controlState);
		Host.Run(0.6f);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, button.controlState);
	}

	[Fact]
	public void LevelButtonsStartALevelOnlyWhenReadyAndRestartItsCoolDown()
	{
		MainMenu menu = null;
		Scene.Level("MainMenu", () =>
		{
			Scene.Camera();
			Scene.Obj("Progress").Add<LevelCountDown>(l => l.duringTime = new float[] { 10, 10 });
			GameObject game = Scene.Obj("GroupGame");
			LevelButton("BtnLevelMachine", 0).transform.parent = game.transform;
			LevelButton("BtnLevelPink", 1).transform.parent = game.transform;
			menu = Scene.Obj("MainMenu").Add<MainMenu>(m => { m.btnGroupGame = game.transform; m.LoadingPrefab = Scene.Prefab("Loading").transform; m.flyDuck = new Transform[1]; });
		});
		Host.Frame();
		// Both levels load, which restarts level 0's cool-down at 0 and marks it not ready, while
		// level 1 is untouched.
		menu.SendMessage("DoBtnLevelDream");
		menu.SendMessage("DoBtnLevelMachine");
		Assert.False(LevelCountDown.isTimeOK[0]);
		Assert.True(LevelCountDown.isTimeOK[1]);
		// A second press while cooling down loads nothing, leaving two loading screens.
		menu.SendMessage("DoBtnLevelMachine");
		Host.Frame();
		Assert.Equal(2, Scene.Count("Loading(Clone)"));
		Assert.Equal(0, LevelCountDown.progressValue[0], 2);
	}

	[Fact]
	public void AReleaseOverADisabledLevelButtonRecordsItAndOpensItsPopUp()
	{
		MainMenu menu = null;
		GameObject button = null;
		Scene.Level("MainMenu", () =>
		{
			Scene.Camera();
			menu = Scene.Obj("MainMenu").Add<MainMenu>(m => m.flyDuck = new Transform[1]);
			button = Scene.Obj("BtnLevelPink", 1, 1).Box();
			button.Add<UIBtnLoadScene>();
			button.Add<MyButton>(b => { b.btnType = MyButton.BtnSort.LevelPink; b.subMenuPrefabs = Scene.Prefab("Level_is_not_open"); });
		});
		// A tap on the enabled button opens no pop-up. Once disabled, a tap records LevelPink as
		// the selected level and opens its pop-up.
		Scene.Tap(button.transform.position);
		Assert.Equal(0, Scene.Count("Level_is_not_open(Clone)"));
		button.GetComponent<UIBtnLoadScene>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Scene.Tap(button.transform.position);
		Assert.Equal(1, Scene.Count("Level_is_not_open(Clone)"));
		Assert.Equal("LevelPink", menu.levelSelected);
	}
}
