/*
 * Runs a staged attack in which up to three separate objects in hoursePrefab are driven by a
 * shared parent that rises at the hero's speed. Each one bobs up and down around its own rest
 * height while moving sideways, and its own HourseState tracks that motion. Once it is far enough
 * from a screen edge it switches to a Back state, reverses its sideways motion and is destroyed
 * when it crosses that edge. Update brings in the next one each time the newest one turns back, so
 * at most two move in any frame.
 */
using UnityEngine;

public class EnemyHourse : MonoBehaviour {

	enum HourseState {
		ToForwardUp,
		ToForwardDown,
		ToBackUp,
		ToBackDown,
	}

	/// <summary>
	/// Stage 0 drives only entry 0, stage 1 drives entries 0 and 1, and stage 2 drives entries 1
	/// and 2; entry 0 stops being moved once stage 2 starts.
	/// </summary>
	int state=0;
	bool isLeft=false;
	float heroSpeed=10;

	/// <summary>
	/// Needs at least three entries, because Update reaches index 2 and hState and hOriginalPosY
	/// have exactly three slots; entries destroyed later read as null and DoHourse skips them.
	/// </summary>
	public GameObject[] hoursePrefab;
	HourseState[] hState=new HourseState[3];
	/// <summary>
	/// Each entry's height above this object at Start, so its bobbing stays centred on a rest
	/// height that rises with this object.
	/// </summary>
	float[] hOriginalPosY=new float[3];

	void Start () {
		// Read once, so later changes to the hero's moveSpeed are not picked up; a scene object
		// named "Hero" with a Hero component must exist.
		heroSpeed=((Hero)GameObject.Find("Hero").GetComponent("Hero")).moveSpeed;

		for(int i=0;i<hoursePrefab.Length;i++) {
			hOriginalPosY[i]=hoursePrefab[i].transform.position.y-transform.position.y;

		}
		// A mirrored (negative x scale) parent selects the left-edge checks and the opposite
		// sideways directions in DoHourse.
		if(Mathf.Sign(transform.lossyScale.x)<0) {
			isLeft=true;
		}
	}
	

	void Update () {

		// Climbing at the hero's speed keeps the formation level with the hero while the entries
		// move relative to it.
		transform.Translate(Vector3.up*heroSpeed*Time.deltaTime);

		switch(state) {
		case 0:
			DoHourse(0,new Vector2(1.5f,1),new Vector2(2,5));
			if(hState[0]==HourseState.ToBackDown || hState[0]==HourseState.ToBackUp) {
				state++;
			}
			break;
		case 1:
			DoHourse(0,new Vector2(1.5f,1),new Vector2(2,5));
			DoHourse(1,new Vector2(2.5f,1.5f),new Vector2(2.5f,8));
			if(hState[1]==HourseState.ToBackDown || hState[1]==HourseState.ToBackUp) {
				state++;
			}
			break;
		case 2:

			DoHourse(1,new Vector2(2.5f,1.5f),new Vector2(2.5f,8));
			DoHourse(2,new Vector2(3,2),new Vector2(3,8));

			break;
		}
	}

	/// <summary>
	/// Advances one entry by a single frame: distance gives the sideways (x) and vertical (y)
	/// travel limits, moveSpeed gives the speed on each axis, and hState[hIdx] holds the phase.
	/// </summary>
	void DoHourse(int hIdx,Vector2 distance,Vector2 moveSpeed) {

		if(hoursePrefab[hIdx]==null) {
			return ;
		}

		// The rest height is worked out again every frame from this object's current y, because
		// the parent keeps rising.
		float tempY=transform.position.y+hOriginalPosY[hIdx];

		switch(hState[hIdx]) {
		case HourseState.ToForwardUp:
			hoursePrefab[hIdx].transform.Translate(Vector3.up*moveSpeed.y*Time.deltaTime);
			// With distance.y = 1 the entry climbs until it is 1 unit above tempY, then
			// ToForwardDown takes it down to 1 unit below, giving a 2-unit swing.
			if(hoursePrefab[hIdx].transform.position.y-tempY>=distance.y) {
				hState[hIdx]=HourseState.ToForwardDown;
			}

			// This check runs after the vertical one, so if both limits are reached in the same
			// frame the Back state wins and the vertical phase (Up) is kept.
			if(isLeft) {
				hoursePrefab[hIdx].transform.Translate(Vector3.left*moveSpeed.x*Time.deltaTime);
				if(hoursePrefab[hIdx].transform.position.x-Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).x>=distance.x) {
					hState[hIdx]=HourseState.ToBackUp;
				}
			} else {
				hoursePrefab[hIdx].transform.Translate(Vector3.right*moveSpeed.x*Time.deltaTime);
				if(Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,0)).x-hoursePrefab[hIdx].transform.position.x>=distance.x) {
					hState[hIdx]=HourseState.ToBackUp;
				}
			}

			break;
		case HourseState.ToForwardDown:
			hoursePrefab[hIdx].transform.Translate(Vector3.down*moveSpeed.y*Time.deltaTime);
			if(tempY-hoursePrefab[hIdx].transform.position.y>=distance.y) {
				hState[hIdx]=HourseState.ToForwardUp;
			}
			if(isLeft) {
				hoursePrefab[hIdx].transform.Translate(Vector3.left*moveSpeed.x*Time.deltaTime);
				if(hoursePrefab[hIdx].transform.position.x-Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).x>=distance.x) {
					hState[hIdx]=HourseState.ToBackDown;
				}
			} else {
				hoursePrefab[hIdx].transform.Translate(Vector3.right*moveSpeed.x*Time.deltaTime);	
				if(Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,0)).x-hoursePrefab[hIdx].transform.position.x>=distance.x) {
					hState[hIdx]=HourseState.ToBackDown;
				}		
			}
			break;
		case HourseState.ToBackUp:
			hoursePrefab[hIdx].transform.Translate(Vector3.up*moveSpeed.y*Time.deltaTime);
			if(hoursePrefab[hIdx].transform.position.y-tempY>=distance.y) {
				hState[hIdx]=HourseState.ToBackDown;
			}
			if(isLeft) {
				hoursePrefab[hIdx].transform.Translate(Vector3.right*moveSpeed.x*Time.deltaTime);
				// Half of the x scale serves as half the object's width, so the object is
				// destroyed once its trailing side reaches the left screen edge.
				if(hoursePrefab[hIdx].transform.position.x - hoursePrefab[hIdx].transform.lossyScale.x*0.5f<=Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).x) {
					Destroy(hoursePrefab[hIdx]);
				}
			} else {
				hoursePrefab[hIdx].transform.Translate(Vector3.left*moveSpeed.x*Time.deltaTime);
				if(hoursePrefab[hIdx].transform.position.x-hoursePrefab[hIdx].transform.lossyScale.x*0.5f>=Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,0)).x) {
					Destroy(hoursePrefab[hIdx]);
				}
			}
			break;
		case HourseState.ToBackDown:
			hoursePrefab[hIdx].transform.Translate(Vector3.down*moveSpeed.y*Time.deltaTime);
			if(tempY-hoursePrefab[hIdx].transform.position.y>=distance.y) {
				hState[hIdx]=HourseState.ToBackUp;
			}
			if(isLeft) {
				hoursePrefab[hIdx].transform.Translate(Vector3.right*moveSpeed.x*Time.deltaTime);
				if(hoursePrefab[hIdx].transform.position.x -hoursePrefab[hIdx].transform.lossyScale.x*0.5f<=Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).x) {
					Destroy(hoursePrefab[hIdx]);
				}
			} else {
				hoursePrefab[hIdx].transform.Translate(Vector3.left*moveSpeed.x*Time.deltaTime);
					if(hoursePrefab[hIdx].transform.position.x-hoursePrefab[hIdx].transform.lossyScale.x*0.5f>=Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,0)).x) {

					Destroy(hoursePrefab[hIdx]);
				}
			}
			break;
		}


	}


	/// <summary>
	/// Same bobbing and forward motion as DoHourse, but its Back states only keep bobbing in place,
	/// with no sideways motion and no Destroy.
	/// </summary>
	void DoHourse2(int hIdx,Vector2 distance,Vector2 moveSpeed) {
		
		if(hoursePrefab[hIdx]==null) {
			return ;
		}

		float tempY=transform.position.y+hOriginalPosY[hIdx];
		
		switch(hState[hIdx]) {
		case HourseState.ToForwardUp:
			hoursePrefab[hIdx].transform.Translate(Vector3.up*moveSpeed.y*Time.deltaTime);
			if(hoursePrefab[hIdx].transform.position.y-tempY>=distance.y) {
				hState[hIdx]=HourseState.ToForwardDown;
			}
			
			if(isLeft) {
				hoursePrefab[hIdx].transform.Translate(Vector3.left*moveSpeed.x*Time.deltaTime);
				if(hoursePrefab[hIdx].transform.position.x-Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).x>=distance.x) {
					hState[hIdx]=HourseState.ToBackUp;
				}
			} else {
				hoursePrefab[hIdx].transform.Translate(Vector3.right*moveSpeed.x*Time.deltaTime);
				if(Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,0)).x-hoursePrefab[hIdx].transform.position.x>=distance.x) {
					hState[hIdx]=HourseState.ToBackUp;
				}
			}
			
			break;
		case HourseState.ToForwardDown:
			hoursePrefab[hIdx].transform.Translate(Vector3.down*moveSpeed.y*Time.deltaTime);
			if(tempY-hoursePrefab[hIdx].transform.position.y>=distance.y) {
				hState[hIdx]=HourseState.ToForwardUp;
			}
			if(isLeft) {
				hoursePrefab[hIdx].transform.Translate(Vector3.left*moveSpeed.x*Time.deltaTime);
				if(hoursePrefab[hIdx].transform.position.x-Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).x>=distance.x) {
					hState[hIdx]=HourseState.ToBackDown;
				}
			} else {
				hoursePrefab[hIdx].transform.Translate(Vector3.right*moveSpeed.x*Time.deltaTime);	
				if(Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,0)).x-hoursePrefab[hIdx].transform.position.x>=distance.x) {
					hState[hIdx]=HourseState.ToBackDown;
				}		
			}
			break;
		case HourseState.ToBackUp:
			hoursePrefab[hIdx].transform.Translate(Vector3.up*moveSpeed.y*Time.deltaTime);
			if(hoursePrefab[hIdx].transform.position.y-tempY>=distance.y) {
				hState[hIdx]=HourseState.ToBackDown;
			}
		
			break;
		case HourseState.ToBackDown:
			hoursePrefab[hIdx].transform.Translate(Vector3.down*moveSpeed.y*Time.deltaTime);
			if(tempY-hoursePrefab[hIdx].transform.position.y>=distance.y) {
				hState[hIdx]=HourseState.ToBackUp;
			}
		break;
		}
		
		
	}


	
}
