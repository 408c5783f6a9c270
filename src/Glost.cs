/*
 * Holds an enemy against the scroll for one second after it comes on screen, then hands motion to
 * its Move component, and later also descends at its own moveSpeed.
 */
using UnityEngine;

public class Glost : MonoBehaviour {
	private int state=0;
	private float tempTime;
	private Vector2 targetPos;
	public float moveSpeed;
	private Transform tsfm;
	private bool isLeft=true;
	
	// Use this for initialization
	void Start () {
		tsfm=transform;
		if(tsfm.position.x>0){
			isLeft=false;
		}else if(tsfm.position.x<0){
			isLeft=true;
		}
		((Move)GetComponent("Move")).enabled=false;
		tempTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		switch (state) {
		case 0:
			if(tsfm.position.y+tsfm.lossyScale.y*0.5f<Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height)).y){
				state=1;
				tempTime=Time.time;	
			}
				
			break;
		case 1:
			tsfm.Translate(Vector3.up*Hero.hero.moveSpeed*Time.deltaTime);
			if(Time.time-tempTime>1){
				state=2;
				((Move)GetComponent("Move")).enabled=true;
				if(!isLeft){
					((Move)GetComponent("Move")).moveSpeed.x=-((Move)GetComponent("Move")).moveSpeed.x;
				}
			}			

			break;
		case 2:
			// Enters the descending state once the top edge is within 0.5 above targetPos.y.
			if(tsfm.position.y+tsfm.lossyScale.y*0.5f<=targetPos.y+0.5f){
				state=3;
			}
			break;
		case 3:
			tsfm.Translate(Vector3.down*moveSpeed*Time.deltaTime);
			break;
		}
	
	}
}
