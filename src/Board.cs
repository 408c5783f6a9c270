/*
 * Jumps the object up by two view heights once it is a full view height below the camera centre,
 * since orthographicSize is half the view height.
 */
using UnityEngine;

public class Board : MonoBehaviour {
	
	private Transform tsfm;
	private Transform cameraTsfm;
	
	void Start () {
		tsfm=transform;
		cameraTsfm=Camera.mainCamera.transform;
	}
	
	void Update () {
		if(tsfm.position.y<cameraTsfm.position.y-Camera.main.orthographicSize*2f)	//小于看到的界面高度2倍，那么传送对象往前跑2倍界面高度
			tsfm.position+=new Vector3(0,Camera.main.orthographicSize*4f,0);
	}
}
