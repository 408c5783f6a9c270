using UnityEngine;

/// <summary>
/// Small monster
/// if <bool state >true ,move at yAxis
/// </summary>
public class SmallMonster : MonoBehaviour 
{
	private bool state=false;
	
	void Start () 
	{
		// Move stays disabled until the monster reaches the visible area, and it is enabled once
		// only.
		state=(GetComponent("Move")as Move).enabled=false;
	}

	void Update () 
	{
		//if not at view, donot move
		if(!state)
		{
			if(transform.position.y<Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height)).y)
			{
				state=(GetComponent("Move")as Move).enabled=true;
			}
		}
	}
}
