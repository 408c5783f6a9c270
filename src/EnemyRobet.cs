/*
 * Rises with the hero plus upSpeed until it passes the camera's centre height, waits half a
 * second, then flies along attackSpeed, mirrored in x when it spawns at positive x.
 */
using UnityEngine;

public class EnemyRobet : MonoBehaviour {

	public float upSpeed=10;
	public Vector2 attackSpeed;

	Transform tsfm;
	int state=0;
	float tempTime;

	void Start () {

		tsfm=transform;

		if(tsfm.position.x>0) {
			attackSpeed=new Vector2(-Mathf.Abs(attackSpeed.x),attackSpeed.y);
		}

		float screenDownY=Camera.main.ScreenToWorldPoint(new Vector2(0,0)).y;
		// A spawn above the bottom screen edge is reflected below it by the same distance, so the
		// enemy always enters from below.
		if(tsfm.position.y>screenDownY) {
			float deltaY=tsfm.position.y-screenDownY;
			tsfm.position=new Vector3(tsfm.position.x,screenDownY-deltaY,tsfm.position.z);
		}

	}
	

	void Update () {

		tsfm.Translate(Vector2.up*Hero.hero.moveSpeed*Time.deltaTime);

		switch(state) {
		case 0:
			tsfm.Translate(Vector2.up*upSpeed*Time.deltaTime);
			if(tsfm.position.y>Camera.main.transform.position.y) {
				state=1;
				tempTime=Time.time;
			}
			break;
		case 1:
			if(Time.time-tempTime>0.5f) {
				state=2;
			}
			break;
		case 2:
			tsfm.Translate(attackSpeed*Time.deltaTime);
			break;
		}
	}
}
