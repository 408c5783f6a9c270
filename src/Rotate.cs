/*
 * Spins the object in world space at RotateSpeed degrees per second, reversing the z spin for
 * objects right of x = 0.
 */
using UnityEngine;

/// <summary>
/// Rotate which have rotate speed
/// </summary>
public class Rotate : MonoBehaviour 
{
	public Vector3 RotateSpeed;
	
	private Transform tsfm;
	
	void Start()
	{
		tsfm=transform;
		if(tsfm.position.x>0)
		{
			RotateSpeed=new Vector3(RotateSpeed.x,RotateSpeed.y,-RotateSpeed.z);
		}
	}
	
	void Update () 
	{
		tsfm.Rotate(RotateSpeed*Time.deltaTime,Space.World);
	}
}
