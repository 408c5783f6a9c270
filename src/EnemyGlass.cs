/*
 * Moves the object along the parabola y = a·x² + b·x from its start point; spawning at positive x
 * flips speedX and b to mirror the path.
 */
using UnityEngine;

public class EnemyGlass : MonoBehaviour {

	public float speedX=10;

	public float a;
	public float b;

	float x,y;

	Transform tsfm;
	Vector2 originalPos;

	void Start () {
		tsfm=transform;
		originalPos=tsfm.position;
		speedX *=MainCamera.aspectScale;

		if(tsfm.position.x>0) {
			speedX=-Mathf.Abs(speedX);
			b=-b;
		}
	}
	
	void Update () {

		x+=speedX*Time.deltaTime;
		y=a*x*x+b*x;
		tsfm.position=new Vector3(originalPos.x+x,originalPos.y+y,tsfm.position.z);
	}
}
