using UnityEngine;

/// <summary>
/// control the transform move along with the moveSpeed
/// the sth you can define with the unity3d editor is whether just move at heroSpeed with specified moveSpeed
/// </summary>
public class Move : MonoBehaviour 
{
	public bool isAtHeroSpeed=false;
	public Vector2 moveSpeed;
	
	private Transform tsfm;
	
	void Start()
	{
		tsfm=transform;
		// The horizontal speed is scaled by the screen aspect once, in Start. Changing moveSpeed
		// later skips that scaling.
		moveSpeed=new Vector2(moveSpeed.x*MainCamera.aspectScale,moveSpeed.y);
	}
	
	void Update()
	{
		tsfm.Translate(moveSpeed*Time.deltaTime,Space.World);

		if(isAtHeroSpeed)
		{
			// This is added on top of moveSpeed, in local space.
			tsfm.Translate(Vector3.up*Hero.hero.moveSpeed*Time.deltaTime);
		}
	}
}
