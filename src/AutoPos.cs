/*
 * Pushes this object outward along the screen's long axis at start, multiplying its distance from
 * center by MainCamera.aspectScale and adding half its size times the extra scale.
 */
using UnityEngine;

public class AutoPos : MonoBehaviour {
	
	Transform tsfm;
	
	// Use this for initialization
	void Start () {
		tsfm = transform;
		
		Vector3 pos = tsfm.position;
		
		if(Camera.main.aspect < 1){
			float xx = pos.x;
			
			if(pos.x != 0){
				xx = Mathf.Abs(pos.x) * MainCamera.aspectScale + Mathf.Abs(tsfm.lossyScale.x) * .5f * (MainCamera.aspectScale - 1);
				xx = pos.x < 0 ? -xx : xx;
			}
			
			tsfm.position = new Vector3(xx, pos.y, pos.z);
		}
		else if(Camera.main.aspect > 1){
			float yy = pos.y;
			
			if(pos.y != 0){
				// Example: aspectScale 1.25, y 4 and lossyScale.y 2 give 4*1.25 + 2*0.5*0.25 =
				// 5.25. Objects at exactly 0 stay put.
				yy = Mathf.Abs(pos.y) * MainCamera.aspectScale + Mathf.Abs(tsfm.lossyScale.y) * .5f * (MainCamera.aspectScale - 1);
				yy = pos.y < 0 ? -yy : yy;
			}
			
			tsfm.position = new Vector3(pos.x, yy, pos.z);
		}
	}
}
