using UnityEngine;

/// <summary>
/// Title部份的最重要的程式
/// </summary>
public class Title : MonoBehaviour 
{
	
	public Material[] role; // 樣式
	public Transform meteorPrefab; // 隕石
	private float TimeInterval = 4; // 每隔幾秒執行判斷時間
	private float tempTime; // 比較用時間單位
	public UIButton touchToStart;
	
	public Color textColor;
	
	public Transform dlgQuitGamePrefab;
	
	private Transform dlgQuitGame; // 退出提示對話框
	
	// Use this for initialization
	void Start () 
	{
		tempTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
	    
		
		touchToStart.SetColor(textColor);
		
		// 如果目前的時間超過規定的時間則執行條件
		if(Time.time - tempTime > TimeInterval)
		{
			// 亂數決定(3~5)
			TimeInterval = Random.Range(3f,5f);
			// 執行功能
			DoMetero();

			tempTime = Time.time; // 更新比較時間
		}
		
		
		// 表退出提示畫面
		if(Input.GetKey(KeyCode.Escape))
		{
		// Held Escape would spawn a dialog every frame; only one exists at a time.
		if(dlgQuitGame==null){
		   dlgQuitGame = (Instantiate(dlgQuitGamePrefab,Camera.main.transform.position+new Vector3(0,0, 1) , 
			dlgQuitGamePrefab.rotation) as Transform);
		}
		}
	}
	
	/// <summary>
	/// Dos the metero.
	/// 隕石用
	/// </summary>
	void DoMetero()
	{
			// cameraPos是目前攝影機的位置
		Vector2 cameraPos = Camera.main.transform.position;
		// 0至橫寬是X座標
		float x=Random.Range(cameraPos.x,cameraPos.x+  Camera.main.orthographicSize*Camera.main.aspect);
		// y座標是目前的高度
		float h = Camera.main.orthographicSize;
		// 亂數產生隕石
		float y = Random.Range(cameraPos.y,cameraPos.y + h);
		
		Instantiate(meteorPrefab,new Vector3(x,y,meteorPrefab.position.z),meteorPrefab.rotation);
	}
	void BtnQuestionMark()
	{
		// Empty role array would throw on indexing.
		int x = Random.Range(0,role.Length);
		//試的?按鈕
		renderer.material = role[x];
	}
	
	void BtnLoadMainMenu()
	{
		touchToStart.renderer.enabled=false;
	}
}
