/*
 * Every timeInterval seconds, spawns one randomly chosen barrier prefab at the prefab's own
 * layout, placed relative to the camera. The x offset is widened by the camera aspect scale, and
 * half the time the barrier is mirrored to the other side.
 */
using UnityEngine;

public class BarrierGenerater : MonoBehaviour {
	
	public GameObject[] barrierPrefab;
	public float timeInterval=3f;															//	间隔时间
	public float duringTime=25f;															//	持续时间
	
	private float tempTime;																	//	存储时间点
	
	void Start () {
		tempTime=Time.time;
	}
	
	void Update () {
		// The timer restarts only after a spawn, so each interval is counted from the previous
		// spawn.
		if(Time.time-tempTime>timeInterval){												//超出间隔时间
			DoGenerater();
			tempTime=Time.time;																//	重新计时
		}
	}
	
	private void DoGenerater(){
		int bIdx=Random.Range(0,barrierPrefab.Length);										//	随机的障碍物种类
		// Integer Random.Range excludes its upper bound, so this gives 0 or 1.
		int sideIdx=Random.Range(0,2);														//	随机一侧

		// An empty prefab slot skips this spawn, but Update still restarts the timer.
		if(barrierPrefab[bIdx]==null)return;
		
		Vector3 pos=barrierPrefab[bIdx].transform.position;

		float posX=pos.x;
		if(pos.x!=0){																
			float aspectScale=MainCamera.aspectScale;
			// Keeps the prefab's outer edge the same distance from the screen side. Example: x -2,
			// width 1, aspectScale 1.5 gives 2*1.5+1*0.5*0.5=3.25, and the sign restored below
			// makes it -3.25. A prefab at x 0 stays centred.
			posX=Mathf.Abs(pos.x)*aspectScale+Mathf.Abs(barrierPrefab[bIdx].transform.lossyScale.x)*0.5f*(aspectScale-1);//	实际X值
			posX=pos.x<0?-posX:posX;
		}
		// The prefab's y is treated as an offset above the camera.
		pos=new Vector3(posX,pos.y+Camera.mainCamera.transform.position.y,pos.z) ;         //  实际三维值
		GameObject obj=Instantiate(barrierPrefab[bIdx],pos,barrierPrefab[bIdx].transform.rotation) as GameObject;//	按需创建
		Transform obj_tsfm=obj.transform;
		if(sideIdx==1){	
			obj_tsfm.localScale=new Vector3(-obj_tsfm.localScale.x,obj_tsfm.localScale.y,obj_tsfm.localScale.z);
			obj_tsfm.position=new Vector3(-obj_tsfm.position.x,obj_tsfm.position.y,obj_tsfm.position.z);
		}
	}

}
