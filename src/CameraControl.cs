/*
 * Pinch-zooms and drags an orthographic camera by touch while its children stay at the screen
 * spots and sizes they had at start. Start records each child's screen position and world scale
 * and the starting orthographic size. Each LateUpdate compares the first and last touch with their
 * previous values, resizes the camera, moves the children back into place, pans, and clamps the
 * view to areaTsfm's rectangle.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	private Camera cmr;
	private Transform tsfm;
	
	private Transform[] childTsfm;
	/// <summary>
	/// These arrays are parallel to childTsfm by index and filled once in Start, so children added
	/// later are not tracked.
	/// </summary>
	private Vector2[] childOriginalScreenPos;
	private Vector3[] childOriginalScale;
	
	/// <summary>
	/// Orthographic size at start; zoom steps and child scaling are measured against it rather than
	/// the current size.
	/// </summary>
	private float orthographicSize;
	
	private float distanceLast;
	
	private Vector2 moveCenterLast;
	
	public Transform areaTsfm;
	
	public float minSize = 1;
	public float maxSize = 20;
	
	// 至少多少个手指才计算位置的偏移
	public int minTouchToMove = 1;
	
	
	// Use this for initialization
	void Start () {
		cmr = camera;
		tsfm = transform;
		
		
		
		childTsfm = new Transform[tsfm.childCount];
		childOriginalScreenPos = new Vector2[tsfm.childCount];
		childOriginalScale = new Vector3[tsfm.childCount];
		
		for(int i = 0;i < childTsfm.Length;i++){
			childTsfm[i] = tsfm.GetChild(i);
			
			childOriginalScreenPos[i] = cmr.WorldToScreenPoint(childTsfm[i].position);
			childOriginalScale[i] = childTsfm[i].lossyScale;
		}
		
		orthographicSize = cmr.orthographicSize;
	}
	
	void LateUpdate(){
		DoCameraControl();
	}
	
	void DoCameraControl(){
		if(Input.touchCount == 0) return;
		
		// With one finger both entries are the same touch, so the distance is 0, zooming is
		// skipped, and the pan follows that one finger.
		Touch[] touches = { Input.touches[0],Input.touches[Input.touchCount - 1]};
		
		// A new finger resets the reference distance and midpoint, so the next move does not jump.
		if(touches[0].phase == TouchPhase.Began || touches[1].phase == TouchPhase.Began){
			distanceLast = Vector2.Distance(touches[0].position,touches[1].position);
			
			moveCenterLast = (touches[0].position + touches[1].position) * .5f;
		}
		else if(touches[0].phase == TouchPhase.Moved || touches[1].phase == TouchPhase.Moved){
			float distance = Vector2.Distance(touches[0].position,touches[1].position);
			float distanceScale;
			
			if(distance > 0){
				distanceScale = distance / distanceLast;
				
				// Example: base size 5 and fingers going from 100 to 110 pixels apart give a scale
				// of 1.1 and a delta of -0.5, so the view zooms in. Because the base size is used,
				// a given pinch changes the size by the same amount at any zoom.
				float currentDelta = orthographicSize * (1 - distanceScale);
				
				if(cmr.orthographic){
					cmr.orthographicSize = cmr.orthographicSize + currentDelta;
					
					if(cmr.orthographicSize < minSize){
						cmr.orthographicSize = minSize;
					}
					else if(cmr.orthographicSize > maxSize){
						cmr.orthographicSize = maxSize;
					}
				}
				
				// Ratio of current size to starting size. Children get their original world scale
				// times this ratio and go back to their original screen points, so they appear
				// fixed on screen.
				float screenScale = cmr.orthographicSize / orthographicSize;
				
				for(int i = 0;i < childTsfm.Length;i++){
					Vector2 newWorldPos = cmr.ScreenToWorldPoint(childOriginalScreenPos[i]);
					childTsfm[i].position = new Vector3(newWorldPos.x,newWorldPos.y,childTsfm[i].position.z);
					
					childTsfm[i].localScale = childOriginalScale[i] * screenScale;
				}
			}
			
			distanceLast = distance;
			
			if(Input.touchCount >= minTouchToMove){
				Vector2 moveCenter = (touches[0].position + touches[1].position) * .5f;
				Vector2 moveDelta = moveCenter - moveCenterLast;
				
				// The camera moves opposite to the screen motion of the finger midpoint, so
				// content follows the fingers.
				Vector2 screenpos = cmr.WorldToScreenPoint(tsfm.position);
				screenpos -= moveDelta;
				tsfm.position = cmr.ScreenToWorldPoint(screenpos);
				
				moveCenterLast = moveCenter;
			}
			
			if(areaTsfm != null){
				// 顶部
				float yMaxInScreen = areaTsfm.position.y + areaTsfm.lossyScale.y * .5f;
				
				if(yMaxInScreen < tsfm.position.y + cmr.orthographicSize){
					tsfm.position = new Vector3(tsfm.position.x,yMaxInScreen - cmr.orthographicSize,tsfm.position.z);
				}
				
				// 底部
				float yMinInScreen = areaTsfm.position.y - areaTsfm.lossyScale.y * .5f;
				if(yMinInScreen > tsfm.position.y - cmr.orthographicSize){
					tsfm.position = new Vector3(tsfm.position.x,yMinInScreen + cmr.orthographicSize,tsfm.position.z);
				}
				
				// 左边
				float xMinInScreen = areaTsfm.position.x - areaTsfm.lossyScale.x * .5f;
				if(xMinInScreen > tsfm.position.x - cmr.orthographicSize * cmr.aspect){
					tsfm.position = new Vector3(xMinInScreen + cmr.orthographicSize * cmr.aspect,tsfm.position.y,tsfm.position.z);
				}
				
				// 右边
				float xMaxInScreen = areaTsfm.position.x + areaTsfm.lossyScale.x * .5f;
				if(xMaxInScreen < tsfm.position.x + cmr.orthographicSize * cmr.aspect){
					tsfm.position = new Vector3(xMaxInScreen - cmr.orthographicSize * cmr.aspect,tsfm.position.y,tsfm.position.z);
				}
			}
		}
		
		// When one finger lifts, the midpoint restarts at the remaining finger so the pan
		// continues without a jump.
		if(touches[0].phase == TouchPhase.Ended){
			moveCenterLast = touches[1].position;
		}
		
		if(touches[1].phase == TouchPhase.Ended){
			moveCenterLast = touches[0].position;
		}
	}
	
	/// <summary>
	/// Mouse version of the pan: drag with the left button, clamp to areaTsfm, which must be
	/// assigned, and move the children back into place on every call.
	/// </summary>
	void test(){
		if(Input.GetMouseButtonDown(0)){
			moveCenterLast = Input.mousePosition;
		}
		else if(Input.GetMouseButton(0)){
			Vector2 moveCenter = Input.mousePosition;
			Vector2 moveDelta = moveCenter - moveCenterLast;

			Vector2 screenpos = cmr.WorldToScreenPoint(tsfm.position);
			screenpos -= moveDelta;
			tsfm.position = cmr.ScreenToWorldPoint(screenpos);
			
			// 顶部
			float yMaxInScreen = areaTsfm.position.y + areaTsfm.lossyScale.y * .5f;
			if(yMaxInScreen < tsfm.position.y + cmr.orthographicSize){
				tsfm.position = new Vector3(tsfm.position.x,yMaxInScreen - cmr.orthographicSize,tsfm.position.z);
			}
			
			// 底部
			float yMinInScreen = areaTsfm.position.y - areaTsfm.lossyScale.y * .5f;
			if(yMinInScreen > tsfm.position.y - cmr.orthographicSize){
				tsfm.position = new Vector3(tsfm.position.x,yMinInScreen + cmr.orthographicSize,tsfm.position.z);
			}
			
			// 左边
			float xMinInScreen = areaTsfm.position.x - areaTsfm.lossyScale.x * .5f;
			if(xMinInScreen > tsfm.position.x - cmr.orthographicSize * cmr.aspect){
				tsfm.position = new Vector3(xMinInScreen + cmr.orthographicSize * cmr.aspect,tsfm.position.y,tsfm.position.z);
			}
			
			// 右边
			float xMaxInScreen = areaTsfm.position.x + areaTsfm.lossyScale.x * .5f;
			if(xMaxInScreen < tsfm.position.x + cmr.orthographicSize * cmr.aspect){
				tsfm.position = new Vector3(xMaxInScreen - cmr.orthographicSize * cmr.aspect,tsfm.position.y,tsfm.position.z);
			}

			moveCenterLast = moveCenter;
		}
		
		float screenScale = cmr.orthographicSize / orthographicSize;
		for(int i = 0;i < childTsfm.Length;i++){
			Vector2 newWorldPos = cmr.ScreenToWorldPoint(childOriginalScreenPos[i]);
			childTsfm[i].position = new Vector3(newWorldPos.x,newWorldPos.y,childTsfm[i].position.z);
			
			childTsfm[i].localScale = childOriginalScale[i] * screenScale;
		}
	}
}
