/*
 * Places the object at a random x within the main camera's width, then pushes it with a random
 * force for about 0.4 seconds of fixed steps, after which it coasts.
 */
using UnityEngine;

public class FlyDuck : MonoBehaviour 
{
	private Transform tsfm;
	private int state=0;
	private float tempTime;
	private Vector2 force;
	
	public Vector2 forceMin;
	public Vector2 forceMax;
	
	void Start () 
	{
		tsfm=transform;
		Vector2 mainCameraPos=Camera.main.transform.position;
		// The half-width is orthographicSize times aspect; with size 5 and aspect 0.6, x is picked
		// within ±3 of the camera.
		float posx=Random.Range(mainCameraPos.x-Camera.main.orthographicSize*Camera.main.aspect,mainCameraPos.x+Camera.main.orthographicSize*Camera.main.aspect);
		tsfm.position=new Vector3(posx,tsfm.position.y,tsfm.position.z);
		
		force=new Vector2(Random.Range(forceMin.x,forceMax.x),Random.Range(forceMin.y,forceMax.y));
		// Objects right of x = 0 always push left. Ones on the left keep the rolled force and
		// mirror their sprite instead.
		if(tsfm.position.x>0)
		{
			force=new Vector2(-Mathf.Abs(force.x),force.y);
		}
		else
		{
			tsfm.localScale=new Vector3(-tsfm.localScale.x,tsfm.localScale.y,tsfm.localScale.z);
		}
		
		tempTime=Time.time;
	}
	
	void FixedUpdate () 
	{
		switch(state)
		{
		case 0:
			rigidbody.AddForce(force,ForceMode.Acceleration);
			if(Time.time-tempTime>0.4f)
			{
				state=1;
				tempTime=Time.time;
			}
			break;
		case 1:
			break;
		}
	}
}
