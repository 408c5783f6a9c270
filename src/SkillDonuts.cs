/*
 * Moves a spawned object in a looping path that starts at the hero's position. It first slides
 * sideways to an edge limit pulled in from the hero's limits, going right when the hero's x scale
 * is negative and left otherwise. It then rises while spinning until it is above the screen, jumps
 * to the mirrored x and falls, still spinning, until it is below the hero's original height, where
 * it destroys itself. SetState stores each new state and applies that state's entry effects.
 */
using UnityEngine;

/// <summary>
/// ュ笺拿场鳆取
/// </summary>
public class SkillDonuts : MonoBehaviour {
	/// <summary>
	/// 场鳆取嗳
	/// </summary>
	private SkillDurk.BeDurkState state;
	/// <summary>
	/// ら姜超拿ノ基
	/// </summary>
	private float rightMaxPosX;
	/// <summary>
	///  ら姜超拿ノ基
	/// </summary>
	private float leftMinPosX;
	/// <summary>
	///  程
	/// </summary>
	private Transform tsfm;
	
	public float moveSpeed = 15f;
	public float rotateSpeed = 100f;
	
	void Start () {
		tsfm = transform;
		tsfm.position = new Vector3(Hero.hero.tsfm.position.x,Hero.hero.tsfm.position.y,tsfm.position.z);
		// Each limit is pulled inward by 35% of the object's world width, then scaled by
		// MainCamera.aspectScale; e.g. hero limit 10, width 2, aspectScale 1 gives 10 - 0.7 = 9.3.
		rightMaxPosX = (Hero.hero.rightMaxPosX - tsfm.lossyScale.x * 0.35f) * MainCamera.aspectScale ;
		leftMinPosX = (Hero.hero.leftMinPosX  + tsfm.lossyScale.x * 0.35f) * MainCamera.aspectScale;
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
		// This drift runs in every state before the state's own motion, so the object keeps pace
		// with the hero's vertical movement throughout.
		tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
		switch (state)
		{
			case SkillDurk.BeDurkState.ToUp:		
				tsfm.Translate(Vector3.up * moveSpeed * Time.deltaTime,Space.World);
				tsfm.Rotate(new Vector3(0,0,rotateSpeed*Time.deltaTime),Space.World);
				// Screen height times 1.1 lies above the top edge, so the object turns only after
				// it has left the view.
				if (tsfm.position.y>Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height*1.1f,0)).y)
				{
					SetState(SkillDurk.BeDurkState.ToDown);
				}
				break;
			case SkillDurk.BeDurkState.ToDown:				
				tsfm.Translate(Vector3.down * moveSpeed * Time.deltaTime,Space.World);
				tsfm.Rotate(new Vector3(0,0,rotateSpeed*Time.deltaTime),Space.World);
				if (tsfm.position.y<Camera.main.ScreenToWorldPoint(new Vector3(0,Hero.hero.originalPosY,0)).y)
				{
					Destroy(gameObject);
				}
				break;
			case SkillDurk.BeDurkState.ToRight:			
				// The sideways phase runs 2.2 times faster than the vertical phases, e.g. 15 × 2.2
				// = 33 units per second.
				tsfm.Translate(Vector3.right * moveSpeed * 2.2f * Time.deltaTime,Space.World);
				if (tsfm.position.x >= rightMaxPosX)
				{
					// Snapping to the limit means the climb always starts exactly at the edge,
					// even if the last frame overshot it.
					tsfm.position =  new Vector3(rightMaxPosX,tsfm.position.y,tsfm.position.z);
					SetState (SkillDurk.BeDurkState.ToUp);
				}
				break;
			case SkillDurk.BeDurkState.ToLeft:				
				tsfm.Translate(Vector3.left * moveSpeed * 2.2f * Time.deltaTime,Space.World);
				if (tsfm.position.x <= leftMinPosX)
				{
					tsfm.position = new Vector3(leftMinPosX,tsfm.position.y,tsfm.position.z);
					SetState (SkillDurk.BeDurkState.ToUp);
				}
				break;
		}
	}
	/// <summary>
	/// 荐GSkillDurk.BeDurkState荞莅━
	/// </summary>
	/// <param name='nState'>
	/// State.
	/// </param>
	private void SetState(SkillDurk.BeDurkState nState)
	{
		state = nState;
		switch (state)
		{
			case SkillDurk.BeDurkState.ToUp:
				break;
			case SkillDurk.BeDurkState.ToDown:
				// Mirroring x makes the object come down on the opposite side, e.g. x 9.3 becomes
				// -9.3.
				tsfm.position = new Vector3(-tsfm.position.x,tsfm.position.y,tsfm.position.z);
				break;
			case SkillDurk.BeDurkState.ToRight:
				// The spin sign is set only here and at ToLeft, so the direction chosen for the
				// sideways pass also holds for the later climb and fall.
				rotateSpeed = -Mathf.Abs(rotateSpeed);
				break;
			case SkillDurk.BeDurkState.ToLeft:		
				rotateSpeed = Mathf.Abs(rotateSpeed);
				break;
		}
	}
}
