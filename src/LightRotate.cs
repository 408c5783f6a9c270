using UnityEngine;

public class LightRotate : MonoBehaviour {
	
	Transform tsfm;
	public float rotateSpeed;
	
	// Use this for initialization
	void Start () {
		tsfm = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns rotateSpeed*0.02 degrees about -Z every frame, without deltaTime.
		tsfm.Rotate(Vector3.back * rotateSpeed * 0.02f);
	}
}
