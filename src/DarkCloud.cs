/*
 * A cloud that stays idle until it comes within 1.1 half-heights above the camera centre. It then
 * plays its animation and, after prepareTime, spawns one of each lightning prefab. After that it
 * repeats the cycle: 2 seconds of rest, the animation again, and new lightning after prepareTime.
 */
using UnityEngine;

public class DarkCloud : MonoBehaviour {
	
	public GameObject[] LigntningPrefab;
	public float prepareTime=0.2f;
	
	private float tempTime;
	/// <summary>
	/// 0 waits for the camera, 1 charges before striking, and 2 rests after a strike.
	/// </summary>
	private int state;
	private GameObject[] Lightning;
	private PackedSprite anim;
	
	void Start () {
		tempTime=Time.time;
		Lightning=new GameObject[LigntningPrefab.Length];
		anim=(PackedSprite)GetComponent(typeof(PackedSprite));
	}
	
	void Update () {
		switch(state){
		case 0:
			if(transform.position.y<Camera.mainCamera.transform.position.y+Camera.mainCamera.orthographicSize*1.1f){
				state=1;
				anim.PlayAnim(anim.defaultAnim);
				tempTime=Time.time;
			}
			break;
		case 1:	
			if(Time.time-tempTime>prepareTime){
				for(int i=0;i<LigntningPrefab.Length;i++){
					// Subtracting (0,0,-0.1) moves the lightning 0.1 further along z than the
					// cloud.
					Lightning[i]=Instantiate(LigntningPrefab[i],transform.position-new Vector3(0,0,-0.1f),LigntningPrefab[i].transform.rotation) as GameObject;
					// A strike that lands on the right half is mirrored, and its Move speed on x
					// is negated so it travels the other way.
					if(Lightning[i].transform.position.x>0){
						Vector3 scale=Lightning[i].transform.localScale;
						Lightning[i].transform.localScale=new Vector3(-scale.x,scale.y,scale.z);
						Move move=(Move)Lightning[i].GetComponent(typeof(Move));
						if(move!=null){
							move.moveSpeed.x=-move.moveSpeed.x;
						}
					}
				}
				state=2;
				tempTime=Time.time;
			}
			break;
		case 2:
			// The array is overwritten on each strike, so it only holds the latest bolts.
			if(Time.time-tempTime>2f){
				state=1;
				anim.PlayAnim(anim.defaultAnim);
				tempTime=Time.time;
			}
			break;
		}
	}
}
