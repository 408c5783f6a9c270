/*
 * Drives an enemy through three states once it scrolls onto screen. It keeps pace with the hero's
 * upward speed and fires one arrow after 0.8 s. After another 0.3 s it drifts sideways toward its
 * own side and destroys itself once no longer visible.
 */
using UnityEngine;

public class EnemyCupid : MonoBehaviour {
	private int state=0;
	private float tempTime;
	private Vector2 targetPos;
	public Vector2 moveSpeed;
	private Transform tsfm;
	public GameObject ArrowPrefab;
	private GameObject Arrow;
	
	private bool isLeft=true;
	
	// Use this for initialization
	void Start () {
		tsfm=transform;
		// Side comes from spawn x; at exactly x = 0 neither branch runs and isLeft keeps its
		// default true.
		if(tsfm.position.x>0){
			isLeft=false;
		}else if(tsfm.position.x<0){
			isLeft=true;
		}
		tempTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		switch (state) {
		case 0:
			// The top edge is y plus half the world scale; state 1 starts once that edge drops
			// below the screen top in world space.
			if(tsfm.position.y+tsfm.lossyScale.y*0.5f<Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height)).y){
				state=1;
				tempTime=Time.time;	
			}
				
			break;
		case 1:
			tsfm.Translate(Vector3.up*Hero.hero.moveSpeed*Time.deltaTime);
			if(Time.time-tempTime>0.8f){
				state=2;
				tempTime=Time.time;
				Arrow=(GameObject)Instantiate(ArrowPrefab,tsfm.position-new Vector3(0,0,-0.1f),ArrowPrefab.transform.rotation);
				
				Transform aTsfm=Arrow.transform;
				// An arrow spawned right of x = 0 is turned 135 degrees and its Move x speed is
				// negated.
				if(aTsfm.position.x>0){
					aTsfm.rotation=Quaternion.Euler(new Vector3(aTsfm.eulerAngles.x,aTsfm.eulerAngles.y,aTsfm.eulerAngles.z+135));
					((Move)Arrow.GetComponent("Move")).moveSpeed.x=-((Move)Arrow.GetComponent("Move")).moveSpeed.x;
				}
			}			
			break;
		case 2:
			tsfm.Translate(Vector3.up*Hero.hero.moveSpeed*Time.deltaTime);
			if(Time.time-tempTime>=0.3f)
			{
				if(isLeft){
					moveSpeed=new Vector2(-Mathf.Abs(moveSpeed.x),moveSpeed.y);	
				}else{
					moveSpeed=new Vector2(Mathf.Abs(moveSpeed.x),moveSpeed.y);
				}
				tsfm.Translate(moveSpeed*Time.deltaTime);
				if(!renderer.isVisible)
				{
					Destroy(gameObject);
				}
			}
			break;
		}
	
	}
}
