/*
 * Moves an object sideways from the hero's position in horizontal passes that end beyond the
 * screen edges, spawning a laserPrefab instance at laserTsfm each time a pass begins. At the end
 * of each pass it steps up by its own world height and reverses direction. Once it is above 80% of
 * the screen height, it drops to the hero's original height and makes one last pass, destroying
 * itself at the hero's limit. SetState flips the object's x scale to face the new direction; for
 * leftward passes it also reverses the spawned laser's Move speed and scale.
 */
using UnityEngine;

/// <summary>
/// ュ笺拿る伐.
/// </summary>
public class SkillLaser : MonoBehaviour {
	/// <summary>
	///  蚰场鳆取
	/// </summary>
	private SkillDurk.BeDurkState state;
	/// <summary>
	///  洒ら姜超拿ノ基
	/// </summary>
	private float rightMaxPosX;
	/// <summary>
	/// 洒ら姜超拿ノ基
	/// </summary>
	private float leftMinPosX;
	/// <summary>
	/// 蚰矗　
	/// </summary>
	private Transform tsfm;
	
	private Transform laser;

	public Transform laserPrefab;
	public Transform laserTsfm;
	
	public float moveSpeed = 15f;
	
	void Start () {
		tsfm = transform;
		tsfm.position = new Vector3(Hero.hero.tsfm.position.x ,Hero.hero.tsfm.position.y ,tsfm.position.z);
		// These limits lie outside the hero's limits by twice the world width, so turns happen
		// off-screen. Only the speed is aspect-scaled, not the limits.
		rightMaxPosX = Hero.hero.rightMaxPosX + tsfm.lossyScale.x*2;
		leftMinPosX  = Hero.hero.leftMinPosX - tsfm.lossyScale.x*2;
		// The speed is scaled once here, e.g. 15 with aspectScale 1.2 becomes 18.
		moveSpeed    = moveSpeed * MainCamera.aspectScale ;
		if (Hero.hero.tsfm.lossyScale.x < 0)
		{	
			SetState(SkillDurk.BeDurkState.ToRight);
		}
		else 
		{
			SetState(SkillDurk.BeDurkState.ToLeft);
		}
	}
	
	void Update () 
	{
		tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
		switch (state)
		{
			case SkillDurk.BeDurkState.ToUp:
				// ToUp lasts a single frame: it either drops the object to the hero's original
				// height for a final pass, or steps it up one height for another pass.
				if(tsfm.position.y > Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height*0.8f,0)).y)
				{
					float desy = Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY)).y;
					tsfm.position = new Vector3(tsfm.position.x,desy,tsfm.position.z);
					// The pass direction depends on which side the object is on; at x exactly 0
					// neither branch runs, so the object stays in ToUp and repeats this check next
					// frame.
					if(tsfm.position.x < 0)
					{
						SetState(SkillDurk.BeDurkState.ToBackRight);
					}
		
					if(tsfm.position.x > 0)
					{
						SetState(SkillDurk.BeDurkState.ToBackLeft);
					}
				}
				else
				{
					tsfm.position = tsfm.position + new Vector3(0,tsfm.lossyScale.y,0);
						if(tsfm.position.x < 0)
						{
							SetState(SkillDurk.BeDurkState.ToRight);
						}
						
						if(tsfm.position.x > 0)
						{
							SetState(SkillDurk.BeDurkState.ToLeft);
						}
				}
				break;
			case SkillDurk.BeDurkState.ToRight:				
				tsfm.Translate(Vector3.right * moveSpeed * Time.deltaTime,Space.World);
				if (tsfm.position.x >= rightMaxPosX)
				{
					SetState (SkillDurk.BeDurkState.ToUp);
				}
				break;
			case SkillDurk.BeDurkState.ToLeft:				
				tsfm.Translate(Vector3.left * moveSpeed * Time.deltaTime,Space.World);
				if (tsfm.position.x <= leftMinPosX)
				{
					SetState (SkillDurk.BeDurkState.ToUp);
				}
				break;
				
			case SkillDurk.BeDurkState.ToBackRight:
				tsfm.Translate(Vector3.right * moveSpeed * Time.deltaTime,Space.World);
				// The final passes end at the hero's own limits, which lie inside the wider
				// turning limits set in Start.
				if (tsfm.position.x >= Hero.hero.rightMaxPosX)
				{
					Destroy(gameObject);
				}
				break;
			case SkillDurk.BeDurkState.ToBackLeft:
				tsfm.Translate(Vector3.left * moveSpeed * Time.deltaTime,Space.World);
				if (tsfm.position.x <= Hero.hero.leftMinPosX)
				{
					Destroy(gameObject);
				}
				break;
		}
	}
	
	/// <summary>
	/// ゅΘ芳SkillDurk.BeDurkState荞莅━
	/// </summary>
	/// <param name='nState'>
	/// State.
	/// </param>
	void SetState(SkillDurk.BeDurkState nState)
	{
		state = nState;
		switch (state)
		{
			case SkillDurk.BeDurkState.ToUp:
				break;
			case SkillDurk.BeDurkState.ToLeft:
			case SkillDurk.BeDurkState.ToBackLeft:
				// A leftward pass uses a positive x scale and a rightward pass a negative one, so
				// the object faces the way it moves.
				tsfm.localScale = new Vector3(Mathf.Abs(tsfm.localScale.x),tsfm.localScale.y,tsfm.localScale.z);
				laser = Instantiate(laserPrefab,laserTsfm.position,tsfm.rotation) as Transform;
				(laser.GetComponent("Move") as Move).moveSpeed.x = -(laser.GetComponent("Move")as Move).moveSpeed.x;
				laser.localScale = new Vector3(-laser.lossyScale.x,laser.lossyScale.y,laser.lossyScale.z);
				break;
			case SkillDurk.BeDurkState.ToRight:
				tsfm.localScale = new Vector3(-Mathf.Abs(tsfm.localScale.x),tsfm.localScale.y,tsfm.localScale.z);
				Instantiate(laserPrefab,laserTsfm.position,tsfm.rotation);
				break;
			case SkillDurk.BeDurkState.ToBackRight:
				tsfm.localScale = new Vector3(-Mathf.Abs(tsfm.localScale.x),tsfm.localScale.y,tsfm.localScale.z);
				Instantiate(laserPrefab,laserTsfm.position,tsfm.rotation);
				break;
		}
	}
}
