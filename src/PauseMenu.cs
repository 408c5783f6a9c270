/*
 * Pauses play while the pause menu is open, centers the menu on the camera and shows the level's
 * best distance and the heart count. Awake saves Time.timeScale and sets it to 0. When the stored
 * SoundVolume is nonzero, Awake also pauses audio and mutes the volume. OnDestroy, reached through
 * BtnResume, restores the saved scale and, under the same volume test, unpauses audio and sets the
 * volume to 1. Awake also stores a new best distance when this run beats the saved one.
 */
using UnityEngine;

/// <summary>
/// 按下pause按鈕出現
/// </summary>
public class PauseMenu : MonoBehaviour 
{
	public SpriteText bestText;
	public SpriteText diamondText;
	public Transform ShopMenuPrefab;
	
	private Transform tsfm;
	private int tempDiamondCount; // 紀錄目前有的鑽石量
	private float tempTimeScale = 1; // 紀錄目前的遊戲時間軸
	private float tempVolume; // 暫存目前設備的音量
	private Transform shopMenuTsfm;
	
	// Use this for initialization
	void Awake () 
	{
		tsfm = transform;
		// 儲存目前的遊戲時間軸
		tempTimeScale = Time.timeScale;
		// 將遊戲時間軸先暫停
		Time.timeScale = 0;
		// 並將位置設於目前的攝影機位置
		tsfm.position = new Vector3(MainCamera.tsfm.position.x,MainCamera.tsfm.position.y,tsfm.position.z);
		
		// 取出音量設定值
		tempVolume= PlayerPrefs.GetFloat("SoundVolume",AudioListener.volume);
		// If SoundVolume was never saved, the listener's current volume is the fallback, so an
		// already muted listener leaves audio untouched.
		if(tempVolume != 0) // 如果現在的音量是開啟
		{
			// 關閉音效(因為flurry認為如果關閉音效的話，程式會停被使用人使用不到的時間)
			AudioListener.pause  = true;
			AudioListener.volume = 0;
		}
		
		
		// 如果這個關卡最佳紀錄，不存在
		if(!PlayerPrefs.HasKey("distanceCount" + Application.loadedLevelName))
		{
			// 視為第一關，紀錄自動設置成這次分數
			PlayerPrefs.SetInt("distanceCount" + Application.loadedLevelName,DistanceCounter.distance);
		}
		else // 這個關卡以前就有玩過分數紀錄，了解以前與此次記錄的高低
		{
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
		
		diamondText.Text = Hero.heartCounter.ToString();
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
	void BtnResume()
	{
		Destroy(this.gameObject);
	}
	
	void BtnShop()
	{
		// One shop at a time, spawned half a screen height below the bottom edge and one z unit
		// lower than this menu.
		if(shopMenuTsfm == null)
		{
			// 生成遊戲Menu預置來當子物件(記錄分數，游戲邏輯在裏面)
			Vector3 shopMenuPos = new Vector3(0 , Camera.main.ScreenToWorldPoint(new Vector3(0,0)).y  - Camera.main.orthographicSize , tsfm.position.z - 1);
			shopMenuTsfm = (Instantiate(ShopMenuPrefab,shopMenuPos, ShopMenuPrefab.rotation)) as Transform;
		}
	}
	void BtnMenu()
	{
		Application.LoadLevel("MainMenu");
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
			// The volume comes back as 1, not as the value read in Awake.
			AudioListener.volume = 1;
		}
	}
	
}
