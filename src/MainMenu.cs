/*
 * MainMenu runs the title screen. On a random timer it spawns one of the flyDuck prefabs, and
 * Escape opens a single quit dialog. The Do* button callbacks move between button groups by
 * playing a hide animation on the current group, reactivating the next group and playing its show
 * animation. Two level buttons first check the level's cooldown slot in LevelCountDown and load
 * only when it is ready, restarting that cooldown as they do.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	float tempTime;
	float timeInterval;
	
	Transform dlgQuitgame;
	
	[HideInInspector]
	public string levelSelected;
	public Transform btnGroupMain;
	public Transform btnGroupGame;
	public Transform btnGroupColletion;
	public Transform btnGroupShop;
	public Transform btnGroupCredits;
	public Transform btnGroupHelp;
	public Transform btnGroupOptions;
	public Transform[] flyDuck;
	public Transform LoadingPrefab;
	public Transform dlgQuitGamePrefab;
	
	public Transform[] onlyIOS;
	
	void Start () 
	{
		tempTime 		= Time.time;
		// The integer overload excludes its upper bound, so the first wait is 2 or 3 seconds;
		// later waits use the float range 2.5 to 5.
		timeInterval 	= Random.Range(2, 4);
		
		Time.timeScale 	= 1;
		
		// These objects are destroyed at startup on every run.
		for (int i = 0; i < onlyIOS.Length; ++i)
		{
			Destroy(onlyIOS[i].gameObject);
		}
	}
	
	void Update()
	{
		if ((Time.time - tempTime) > timeInterval)
		{
			// A null slot skips the spawn but still resets the timer.
			int DuckIndex = Random.Range(0, flyDuck.Length);
				
			if (flyDuck[DuckIndex] != null)
				Instantiate(flyDuck[DuckIndex]);
			
			timeInterval 	= Random.Range(2.5f, 5);
			tempTime 		= Time.time;
		}
		
		if (Input.GetKey(KeyCode.Escape))
		{
			// GetKey fires on every frame the key is held; the null check keeps it to a single
			// dialog until that one is destroyed.
			if (dlgQuitgame == null)
			{
				// Placed one unit beyond the camera on z, keeping the prefab's own rotation.
				dlgQuitgame = Instantiate(dlgQuitGamePrefab, Camera.main.transform.position + new Vector3(0,0,1), dlgQuitGamePrefab.rotation) as Transform;
			}
		}
	}
	
	void DoBtnGame ()
	{
		btnGroupMain.animation.Play("BtnGroupMainHide");
		btnGroupGame.gameObject.SetActiveRecursively(true);
		btnGroupGame.animation.Play("BtnGroupGameShow");
	}
	
	void DoBtnOptions()
	{
		btnGroupMain.animation.Play("BtnGroupMainHide2");
		btnGroupOptions.gameObject.SetActiveRecursively(true);
		btnGroupOptions.animation.Play("BtnGrounCollectionShow");
	}
	
	void DoBtnOptionsBack() 
	{
		btnGroupOptions.animation.Play("BtnGroupCollectionHide");
		btnGroupMain.gameObject.SetActiveRecursively(true);
		btnGroupMain.animation.Play("BtnGroupMainShow2");
	}
	
	void DoBtnCredits() 
	{
		btnGroupMain.animation.Play("BtnGroupMainHide2");
		btnGroupCredits.gameObject.SetActiveRecursively(true);
		btnGroupCredits.animation.Play("BtnGrounCollectionShow");
	}
	
	void DoBtnCreditsBack() 
	{
		btnGroupCredits.animation.Play("BtnGroupCollectionHide");
		btnGroupMain.gameObject.SetActiveRecursively(true);
		btnGroupMain.animation.Play("BtnGroupMainShow2");
	}
	
	void DoBtnLevelDream()
	{
		Instantiate(LoadingPrefab);
	}
	
	void DoBtnLevelMachine()
	{
		// The TimeProgress under the level button supplies the slot index into LevelCountDown. If
		// the slot is not ready, the tap does nothing. Otherwise the slot's start time is set to
		// the current real time and it is marked busy before loading.
		TimeProgress timeProgress 	= (TimeProgress)btnGroupGame.transform.FindChild("BtnLevelMachine").
																FindChild("TimeProgress").GetComponent("TimeProgress");
		if (LevelCountDown.isTimeOK[timeProgress.index])
		{
			LevelCountDown.realTimeOffset[timeProgress.index] 	 = Time.realtimeSinceStartup;
			LevelCountDown.isTimeOK[timeProgress.index]			 = false;
			
			Instantiate(LoadingPrefab);
		}
	}
	
	void DoBtnLevelPink()
	{
		TimeProgress timeProgress 	= (TimeProgress)btnGroupGame.transform.FindChild("BtnLevelPink").
																FindChild("TimeProgress").GetComponent("TimeProgress");
		if (LevelCountDown.isTimeOK[timeProgress.index])
		{
			LevelCountDown.realTimeOffset[timeProgress.index] 	 = Time.realtimeSinceStartup;
			LevelCountDown.isTimeOK[timeProgress.index]			 = false;
			
			Instantiate(LoadingPrefab);
		}
	}
	
	void DoBtnGameBack()
	{
		btnGroupGame.animation.Play("BtnGroupGameHide");
		btnGroupMain.gameObject.SetActiveRecursively(true);
		btnGroupMain.animation.Play("BtnGroupMainShow");
	}
	
	void DoBtnCollection()
	{
		btnGroupGame.animation.Play("BtnGroupGameHide");
		btnGroupColletion.gameObject.SetActiveRecursively(true);
		btnGroupColletion.animation.Play("BtnGrounCollectionShow");
	}
	
	void DoBtnColletionBack()
	{
		btnGroupColletion.animation.Play("BtnGroupCollectionHide");
		btnGroupGame.gameObject.SetActiveRecursively(true);
		btnGroupGame.animation.Play("BtnGroupGameShow");
	}
	
	void DoBtnAchivement()
	{
		
	}
	
	void DoBtnShop()
	{
		btnGroupGame.animation.Play("BtnGroupGameHide");
		btnGroupShop.gameObject.SetActiveRecursively(true);
		btnGroupShop.animation.Play("BtnGrounCollectionShow");
	}
	
	void DoBtnShopBack()
	{
		btnGroupShop.animation.Play("BtnGroupCollectionHide");
		btnGroupGame.gameObject.SetActiveRecursively(true);
		btnGroupGame.animation.Play("BtnGroupGameShow");
	}
	
	void DoBtnHelp()
	{
		btnGroupMain.animation.Play("BtnGroupMainHide2");
		btnGroupHelp.gameObject.SetActiveRecursively(true);
		btnGroupHelp.animation.Play("BtnGrounCollectionShow");
	}
	
	void DoBtnHelpBack()
	{
		btnGroupHelp.animation.Play("BtnGroupCollectionHide");
		btnGroupMain.gameObject.SetActiveRecursively(true);
		btnGroupMain.animation.Play("BtnGroupMainShow2");
	}
	
	void BtnGameCenter()
	{
	}
	
	/// <summary>
	/// Closes the dialog by finding its spawned clone by name.
	/// </summary>
	void BtnOK()
	{
		Destroy(GameObject.Find("Diamond_is_not_enough(Clone)"));
	}
	
	void BtnNO()
	{
		Destroy(GameObject.Find("Level_is_not_open(Clone)"));
	}
}
