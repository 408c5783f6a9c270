/*
 * Spawns a random number of barriers at once, from barrierMin to barrierMax, starting at this
 * object's height. Each barrier is offsetY above the one before it. The x offsets are widened by
 * aspect and each barrier may be mirrored. This spawner then destroys itself after duringTime.
 */
using UnityEngine;
using System.Collections;

public class BarrierRandom : MonoBehaviour {
	
	public int barrierMin=1;
	public int barrierMax=1;
	public GameObject[] barrierPrefab;
	public float duringTime=3f;
	public float offsetY=0f;
	
	private GameObject gameObj;//临时存储物体

	IEnumerator Start () {
		// The +1 makes barrierMax inclusive: 1 and 3 give 1, 2 or 3 barriers.
		int barrierCount=Random.Range(barrierMin,barrierMax+1);
		for(int i=0;i<barrierCount;i++){														//生成障碍物数量随机数
			int bIdx=Random.Range(0,barrierPrefab.Length);										//	随机的障碍物种类
			Vector3 pos=barrierPrefab[bIdx].transform.position;
			
			float posX=pos.x;
			if(pos.x!=0){
				// Same widening as the timed generator: the outer edge keeps its distance from the
				// screen side after the aspect scale.
				posX=Mathf.Abs(pos.x)*MainCamera.aspectScale+Mathf.Abs(barrierPrefab[bIdx].transform.lossyScale.x)*0.5f*(MainCamera.aspectScale-1);//	实际X值
				posX=pos.x<0?-posX:posX;
			}
			pos=new Vector3(posX,transform.position.y+offsetY*i,pos.z) ;         //  生成位置,增加公式，让所生成物体的Y坐标有规律（后一个在前一个基础上增加值）
			gameObj=Instantiate(barrierPrefab[bIdx],pos,barrierPrefab[bIdx].transform.rotation) as GameObject;//	按需创建
			int sideIdx=Random.Range(0,2);														//	随机一侧
			// Mirroring flips both the x scale and the x position, so the barrier faces the other
			// way on the other side.
			if(sideIdx==1){																		//	设置偏移量
				gameObj.transform.localScale=new Vector3(-gameObj.transform.localScale.x,gameObj.transform.localScale.y,gameObj.transform.localScale.z);
				gameObj.transform.position=new Vector3(-gameObj.transform.position.x,gameObj.transform.position.y,gameObj.transform.position.z);
			}
		}
		yield return new WaitForSeconds(duringTime);
		// The barriers were instantiated without a parent, so they remain after this spawner is
		// destroyed.
		Destroy(gameObject);
	}
}
