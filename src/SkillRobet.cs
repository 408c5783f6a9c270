/*
 * A skill object that starts at the hero's position and immediately snaps to one side limit. It
 * slides across at the hero's dodge speed to the other limit and then just climbs with the hero.
 * It destroys itself once duringTime has passed since Start.
 */
using UnityEngine;

public class SkillRobet : MonoBehaviour {
	
	public float duringTime;
	public float offset;
	
	private Hero.MoveState state;
	private float rightMaxPosX;
	private float leftMinPosX;
	private float tempTime;
	
	private Transform tsfm;
	
	void Start () {
		tsfm=transform;
		tsfm.position=new Vector3(Hero.hero.tsfm.position.x,Hero.hero.tsfm.position.y,tsfm.position.z);
		// Limits are pulled in by offset and then scaled by aspect. For example, hero limit 4,
		// offset 1 and aspect 1.5 give 4.5.
		rightMaxPosX=(Hero.hero.rightMaxPosX-offset)*MainCamera.aspectScale;
		leftMinPosX=(Hero.hero.leftMinPosX+offset)*MainCamera.aspectScale;
		InitState();
		// The clock starts here, so duringTime includes the slide across.
		tempTime=Time.time;
	}
	
	void Update () {
		// Climbs at the hero's speed in every state, so it stays level with the hero.
		tsfm.Translate(Vector3.up*Hero.hero.moveSpeed*Time.deltaTime,Space.World);
		switch(state){
		case Hero.MoveState.ToUp:
			if(Time.time-tempTime>=duringTime){
				Destroy(gameObject);
			}
			break;
		case Hero.MoveState.ToRight:
			tsfm.Translate(Vector3.right*Hero.hero.dodgeSpeed*Time.deltaTime,Space.World);
			if(tsfm.position.x>=rightMaxPosX){
				// Reaching either limit switches to ToUp, where only the duringTime check remains.
				SetState(Hero.MoveState.ToUp);
			}
			break;
		case Hero.MoveState.ToLeft:
			tsfm.Translate(Vector3.left*Hero.hero.dodgeSpeed*Time.deltaTime,Space.World);
			if(tsfm.position.x<=leftMinPosX){
				SetState(Hero.MoveState.ToUp);
			}
			break;
		}
	}
	
	private void SetState(Hero.MoveState nState){
		state=nState;
		switch(state){
		case Hero.MoveState.ToLeft:
			// Heading left flips the y scale to positive and moves to the right limit, so the
			// slide always covers the full width.
			tsfm.localScale=new Vector3(tsfm.localScale.x,Mathf.Abs(tsfm.localScale.y),tsfm.localScale.z);
			tsfm.position=new Vector3(rightMaxPosX,tsfm.position.y,tsfm.position.z);
			break;
		case Hero.MoveState.ToRight:
			// Heading right makes the y scale negative and starts from the left limit.
			tsfm.localScale=new Vector3(tsfm.localScale.x,-Mathf.Abs(tsfm.localScale.y),tsfm.localScale.z);
			tsfm.position=new Vector3(leftMinPosX,tsfm.position.y,tsfm.position.z);
			break;
		}
	}
	
	private void InitState(){
		// A negative hero x scale sends the robot rightward, and any other scale sends it
		// leftward.
		if(Hero.hero.tsfm.lossyScale.x<0){
			SetState(Hero.MoveState.ToRight);
		}else{
			SetState(Hero.MoveState.ToLeft);
		}
	}
}
