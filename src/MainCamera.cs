/*
 * Fits the main orthographic camera to the screen's aspect at load, puts its transform and an
 * aspect factor in statics, spreads its children along one axis, then scrolls upward each frame at
 * the hero's speed unless time is stopped.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
	
	public static Transform tsfm;
	
	public float screenOriginalScale = 1.6f;

	// Use this for initialization
	void Awake () {
		// Set in Awake so that scripts reading MainCamera.tsfm in Start find it.
		tsfm = transform;
		
		if(Camera.mainCamera.orthographic){
			camera.orthographicSize = camera.orthographicSize / GetAutoScale();
		}
		
		// Example: aspect 2.0 with the default 1.6 gives 1.25; AutoPos reads this value.
		aspectScale = Camera.main.aspect / screenOriginalScale;

		AutoPosition();
	}
	
	public static float aspectScale = 1;
	
	public float GetAutoScale(){
		float autoScale = 1;
		
		if(Mathf.Approximately(screenOriginalScale,Camera.mainCamera.aspect)){
			return autoScale;
			
		}
		
		if(Camera.mainCamera.aspect > screenOriginalScale){
			return autoScale;
		}
		
		//防止横屏出错
		if(Camera.mainCamera.aspect < 1){
			return autoScale;
		}
		
		if(Camera.mainCamera.aspect > 1){
			// Only landscape aspects narrower than screenOriginalScale get here. For example,
			// 960x640 gives 960/(640*1.6) = 0.9375, so an orthographic size of 5 becomes about
			// 5.33.
			autoScale = Screen.width / (Screen.height * screenOriginalScale);
		}
		
		
		return autoScale;
	}

	// Update is called once per frame
	private void LateUpdate () {
		if(Time.timeScale == 0){
			return;
		}
		
		if(Hero.hero == null){
			return;
		}
		
			
		float moveDistance = Hero.hero.moveSpeed * Time.deltaTime;
		tsfm.Translate(Vector3.up * moveDistance);
	}
	
	void AutoPosition(){
		for(int i = 0;i < tsfm.childCount;i++){
			
			Transform t = tsfm.GetChild(i);
			
			Vector3 pos = t.position;
			
			// The choice follows screenOriginalScale, not the current aspect, so with the default
			// 1.6 every child's y is multiplied by aspectScale.
			if(screenOriginalScale < 1){
				t.position = new Vector3(pos.x * aspectScale,pos.y,pos.z);
			}
			else if(screenOriginalScale > 1){
				t.position = new Vector3(pos.x,pos.y * aspectScale,pos.z);
			}
		}
	}
}
