using UnityEngine;

/// <summary>
/// Shop menu.
/// 哀音樂商人升起的功能，在沙漏型中，Pause畫面中按下Shop按鈕後會啟動
/// </summary>
public class ShopMenu : MonoBehaviour 
{
	private Transform tsfm;
	/// <summary>
	/// 0 rises toward the camera, 1 sinks and then destroys itself.
	/// </summary>
	private int state; // 狀態(進入, 退出)
	
	// Use this for initialization
	void Start () 
	{
		tsfm = transform; // 紀錄這個物件的Transform
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(state)
		{
			case 0: // 升起中
			// 靠近攝影機
			tsfm.position = Vector3.Lerp(tsfm.position,new Vector3(MainCamera.tsfm.position.x,
			                                                       MainCamera.tsfm.position.y,tsfm.position.z) , 0.099999994f);
			break;
			
			case 1: // 降下中
			// Hidden spot is two ortho sizes, one full screen height, below the camera centre.
			Vector3 hidingPos = new Vector3(MainCamera.tsfm.position.x,MainCamera.tsfm.position.y, tsfm.position.z) - new Vector3(0,Camera.main.orthographicSize*2,0);
			// 降下
			tsfm.position = Vector3.Lerp(tsfm.position,hidingPos,0.099999994f);
			// Lerp never fully arrives, so a 0.1 margin ends the slide.
			if(tsfm.position.y <= hidingPos.y + 0.1f)
			{
				// 刪除
				Destroy(this.gameObject);
			}
			break;
		}
	}
	
	void BtnClose()
	{
		state = 1;
	}
}
