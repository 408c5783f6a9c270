/*
 * Shows how far the hero has climbed since the scene started, as whole units above the hero's
 * starting y. It marks the stored best for this scene with a banner. When the hero first reaches
 * that best, it plays a one-off slow-motion record effect.
 */
using UnityEngine;
using System.Collections;

public class DistanceCounter : MonoBehaviour {
	
	private SpriteText text;
	
	/// <summary>
	/// Static so other scripts can read the current run's distance; it is reset to 0 in Start.
	/// </summary>
	public static int distance;					//单次飞行距离
	
	private float outset;						//飞行当前起点Y坐标数值
	private int hiDistance;						//保存最大飞行距离
	private bool isBreakRecord=false;			//以防止重复判断超出纪录
	
	public Transform recordBanner;				//横幅生成对象
	public AudioSource recordSound;				//突破记录音效
	public Transform fireWorkPrefab;			//烟花生成对象
	
	void Start () {
		distance=0;
		text=GetComponent(typeof(SpriteText)) as SpriteText;
		outset=Hero.hero.tsfm.position.y;
		// The key includes the level name, so each scene has its own best. An unset key gives 0,
		// which skips both the banner and the record check.
		hiDistance=PlayerPrefs.GetInt("distanceCount"+Application.loadedLevelName);
		if(hiDistance!=0){	//在正常游戏场景下
			// The banner is placed at the world height the hero must reach to match the best.
			Vector3 temp=new Vector3(0,hiDistance+outset,recordBanner.position.z);
			Instantiate(recordBanner,temp,recordBanner.rotation);//刚开始时，产生最高距离标志
		}
	}
	
	void Update () {
		// The cast truncates, so 12.9 units climbed shows as 12.
		distance=(int)(Hero.hero.tsfm.position.y-outset);//计算飞行总距离
		text.Text=distance.ToString();
		if(!isBreakRecord&&hiDistance!=0){					//还未突破且大于0
			if(Hero.hero.tsfm.position.y>=hiDistance+outset){//超过最大纪录
				StartCoroutine(DoHiScoreEffect(0.6f));			 //突破纪录立刻停顿0.6秒
				isBreakRecord=true;								//确保仅发生在那一瞬间
			}
		}
	}
	
	IEnumerator DoHiScoreEffect(float time){
		// Halving and later doubling, rather than setting 1, leaves any other time scale change in
		// place. WaitForSeconds runs on scaled time, so 0.6 here lasts 1.2 real seconds.
		Time.timeScale*=0.5f;
		recordSound.Play();
		Instantiate(fireWorkPrefab,new Vector3(fireWorkPrefab.position.x,transform.position.y,transform.position.z),transform.rotation);
		yield return new WaitForSeconds(time);
		Time.timeScale*=2f;
	}
}
