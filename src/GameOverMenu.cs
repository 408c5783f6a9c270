/*
 * Pauses the game while the game-over menu is shown, stores a new per-level best distance in
 * PlayerPrefs and shows best, current distance and heart count. Awake saves Time.timeScale and
 * sets it to 0, and OnDestroy restores it; audio is paused and later unpaused only when the stored
 * SoundVolume is nonzero, so these two methods must stay paired. The buttons reload or leave the
 * level, open a notice dialog, or spawn a single shop menu. OnApplicationFocus pauses audio again
 * each time the app regains focus.
 */
using UnityEngine;

/// <summary>
/// 遊戲結束時出現的選單
/// </summary>
public class GameOverMenu : MonoBehaviour 
{
	public SpriteText bestText;
	public SpriteText heightText;
	public SpriteText diamondText;
	public Transform DlgNotice; 
	public Transform ShopMenuPrefab; // 遊戲商店
	
	public Transform[] onlyIOS;
	
	private int tempDiamondCount; // 紀錄目前有的鑽石量
	private float tempTimeScale = 1; // 紀錄目前的遊戲時間軸
	private float tempVolume; // 暫存目前設備的音量
	private Transform shopMenuTsfm;
	
	/// <summary>
	/// 起始
	/// </summary>
	void Awake () 
	{
		// 儲存目前的遊戲時間軸
		tempTimeScale = Time.timeScale;
		// 將遊戲時間軸先暫停
		Time.timeScale = 0;
		// 如果這個關卡最佳紀錄，不存在
		if(!PlayerPrefs.HasKey("distanceCount" + Application.loadedLevelName))
		{
			// 視為第一關，紀錄自動設置成這次分數
			PlayerPrefs.SetInt("distanceCount" + Application.loadedLevelName,DistanceCounter.distance);
		}
		else // 這個關卡以前就有玩過分數紀錄，了解以前與此次記錄的高低
		{
			// The key is "distanceCount" plus the scene name, so each level keeps its own best.
			// For example, a stored 120 and a run of 150 rewrite it to 150, while a run of 90
			// leaves 120.
			int distance = PlayerPrefs.GetInt("distanceCount" + Application.loadedLevelName);
			// 如果這次創新高
			if(DistanceCounter.distance >  distance)
			{
				// 將目前的分數設置成新高分數
				PlayerPrefs.SetInt("distanceCount" + Application.loadedLevelName,DistanceCounter.distance);
			}
		}
		// 取這個關卡的分數紀錄達成高分顯示數位在畫面上
		int best = PlayerPrefs.GetInt("distanceCount" + Application.loadedLevelName);
		
		bestText.Text = best.ToString();
		heightText.Text = DistanceCounter.distance.ToString();
		diamondText.Text = Hero.heartCounter.ToString();
		tempDiamondCount = Hero.heartCounter; // 紀錄目前有的鑽石量
		
		tempVolume = PlayerPrefs.GetFloat("SoundVolume"); 
		if(tempVolume != 0) // 如果現在的音量是開啟
		{
			// 關閉音效(因為flurry認為如果關閉音效的話，程式會停被使用人使用不到的時間)
			AudioListener.pause  = true;
		}
		
		// Every object listed in onlyIOS is destroyed as soon as the menu wakes.
		for(int s=0;s<onlyIOS.Length;s++)
		{
			Destroy(onlyIOS[s].gameObject);
		}
	}
	
	void Update()
	{
		// 如果目前有的鑽石量與原先所紀錄的鑽石數值不同的話
		if(tempDiamondCount != Hero.heartCounter)
		{
			// 以及時的狀態在玩家未結束點點消除遊戲時鑽石量更新
			diamondText.Text = Hero.heartCounter.ToString();
		}
	}

	void BtnMenu()
	{
		// 跳到遊戲Menu畫面
		Application.LoadLevel("MainMenu"); 
	}
	
	void BtnRetry()
	{	
		// LevelDream restarts at once by reloading the scene. Other levels show the notice dialog
		// at the camera's x and y, at the prefab's own depth.
		if(Application.loadedLevelName == "LevelDream")
		{
			Application.LoadLevel(Application.loadedLevel); 
		}
		else
		{
			
			Vector3 pos = new Vector3(MainCamera.tsfm.position.x,MainCamera.tsfm.position.y,DlgNotice.position.z);
			// 產生對話框預置
			Instantiate(DlgNotice,pos,DlgNotice.rotation);
		}
	}
	void BtnShop()
	{
		// Keeps one shop open at a time. A shop that has destroyed itself compares equal to null,
		// so another can then be made.
		if(shopMenuTsfm == null)
		{
			// 生成遊戲Menu預置來當子物件(記錄分數，游戲邏輯在裏面)
			Vector3 shopMenuPos = new Vector3(0 , Camera.main.ScreenToWorldPoint(new Vector3(0,0)).y  - Camera.main.orthographicSize , transform.position.z - 1);
			shopMenuTsfm = (Instantiate(ShopMenuPrefab,shopMenuPos, ShopMenuPrefab.rotation)) as Transform;
		}		
	}
	
	void BtnGameCenter()
	{
		
	}
	void OnApplicationFocus(bool focus)
	{
		// 如果軟體重新被激活才得到focus這個狀態變化
		if(focus == true)
		{
			// 由於遊戲重啟後會自行啟動音效，所以過一禎將音效暫停關閉
			AudioListener.pause = true;
		}
	}
	

	/// <summary>
	/// Raises the destroy event.
	/// Destory的話，party模式的MenuGame會重新啟動
	/// </summary>
	void OnDestroy()
	{
		// 將遊戲時間軸重新啟動
		Time.timeScale = tempTimeScale;
		
		if(tempVolume != 0) // 如果現在的音量是開啟
		{
			// 恢復音效
			AudioListener.pause  = false;
		}
	}
}
