/*
 * Sends a ship from the hero's position sideways past the hero's side limits. It makes three
 * crossings: after the first two it steps up half its height, shrinks, and turns back. After the
 * third it drops to the screen bottom enlarged and runs to the far side limit, then destroys
 * itself. It climbs with the hero throughout.
 */
using UnityEngine;

public class SkillShip : MonoBehaviour {
	
	private SkillDurk.BeDurkState state;
	private float rightMaxPosX;
	private float leftMinPosX;
	public float moveSpeed=15f;
	private Transform tsfm;
	/// <summary>
	/// Counts arrivals in ToUp; the third arrival starts the final run.
	/// </summary>
	private int count=0;
	
	void Start () {
		tsfm=transform;
		tsfm.position=new Vector3(Hero.hero.tsfm.position.x,Hero.hero.tsfm.position.y,tsfm.position.z);
		// Limits sit 1.5 ship widths beyond the hero's. For example, hero limit 5 and width 2 give
		// 8, so the ship leaves the screen before turning.
		rightMaxPosX=Hero.hero.rightMaxPosX+tsfm.lossyScale.x*1.5f;
		leftMinPosX=Hero.hero.leftMinPosX-tsfm.lossyScale.x*1.5f;
		if(Hero.hero.tsfm.lossyScale.x<0){
			SetState(SkillDurk.BeDurkState.ToRight);
		}else{
			SetState(SkillDurk.BeDurkState.ToLeft);
		}
	}
	
	void Update () {
		tsfm.Translate(Vector3.up*Hero.hero.moveSpeed*Time.deltaTime,Space.World);
		switch(state){
		// ToUp does nothing per frame, because SetState immediately replaces it.
		case SkillDurk.BeDurkState.ToUp:
			break;
		case SkillDurk.BeDurkState.ToRight:
			tsfm.Translate(Vector3.right*moveSpeed*Time.deltaTime,Space.World);
			if(tsfm.position.x>=rightMaxPosX){
				SetState(SkillDurk.BeDurkState.ToUp);
			}
			break;
		case SkillDurk.BeDurkState.ToLeft:
			tsfm.Translate(Vector3.left*moveSpeed*Time.deltaTime,Space.World);
			if(tsfm.position.x<=leftMinPosX){
				SetState(SkillDurk.BeDurkState.ToUp);
			}
			break;
		case SkillDurk.BeDurkState.ToBackRight:
			tsfm.Translate(Vector3.right*moveSpeed*Time.deltaTime,Space.World);
			// The final run ends at the hero's own limit, not the widened one.
			if(tsfm.position.x>=Hero.hero.rightMaxPosX){
				Destroy(gameObject);
			}
			break;
		case SkillDurk.BeDurkState.ToBackLeft:
			tsfm.Translate(Vector3.left*moveSpeed*Time.deltaTime,Space.World);
			if(tsfm.position.x<=Hero.hero.leftMinPosX){
				Destroy(gameObject);
			}
			break;
		}
	}
	
	private void SetState(SkillDurk.BeDurkState nState){
		// Nested SetState calls below overwrite this, so after ToUp the state ends as the new
		// direction.
		state=nState;
		switch(state){
		case SkillDurk.BeDurkState.ToUp:
			count+=1;
			// On the third arrival, the ship drops to the world height of screen y originalPosY at
			// z 8.4, grows by 1.3, and heads to the opposite side.
			if(count==3){
				float downLine=Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY)).y;
				tsfm.position=new Vector3(tsfm.position.x,downLine,8.4f);
				tsfm.localScale*=1.3f;
				// An x of exactly 0 picks no direction, so the state stays ToUp and the ship only
				// climbs.
				if(tsfm.position.x<0){
					SetState(SkillDurk.BeDurkState.ToBackRight);
				}else if(tsfm.position.x>0){
					SetState(SkillDurk.BeDurkState.ToBackLeft);
				}
			}else{
				// Steps up half its height before turning back across.
				tsfm.position+=new Vector3(0,tsfm.lossyScale.y*0.5f,0);
				if(tsfm.position.x<0)
					SetState(SkillDurk.BeDurkState.ToRight);
				else if(tsfm.position.x>0)
					SetState(SkillDurk.BeDurkState.ToLeft);
				// The first turn shrinks it to 0.9. The second shrinks it by a further 0.7 and
				// moves it to z 9.1.
				if(count==1)
					tsfm.localScale*=0.9f;
				else if(count==2){
					tsfm.localScale*=0.7f;
					tsfm.position=new Vector3(tsfm.position.x,tsfm.position.y,9.1f);
				}
			}
			break;
		case SkillDurk.BeDurkState.ToLeft:
		case SkillDurk.BeDurkState.ToBackLeft:
			// Leftward travel uses a positive x scale and rightward travel a negative one,
			// matching how the hero's scale is read in Start.
			tsfm.localScale=new Vector3(Mathf.Abs(tsfm.localScale.x),tsfm.localScale.y,tsfm.localScale.z);
			break;
		case SkillDurk.BeDurkState.ToRight:
		case SkillDurk.BeDurkState.ToBackRight:
			tsfm.localScale=new Vector3(-Mathf.Abs(tsfm.localScale.x),tsfm.localScale.y,tsfm.localScale.z);
			break;
		}
	}
}
