/*
 * Walks the object sideways between the hero's left and right limits. It reverses at each limit by
 * flipping its x scale, so a non-negative world x scale means it is heading left.
 */
using UnityEngine;

public class Durk : MonoBehaviour {

	public float moveSpeed=0f;
	
	private float leftMinPosX;
	private float rightMaxPosX;
	private Transform tsfm;
	
	void Start () {
		tsfm=transform;
		leftMinPosX=Hero.hero.leftMinPosX;
		rightMaxPosX=Hero.hero.rightMaxPosX;
		// A coin flip picks the starting direction by flipping the scale.
		if(Random.Range(0,2)==0){															//	随机调换方向
			tsfm.localScale=new Vector3(-tsfm.localScale.x,tsfm.localScale.y,tsfm.localScale.z);
		}
		// Speed is multiplied by the aspect scale because the walking width scales with it.
		moveSpeed=moveSpeed*MainCamera.aspectScale;
		
		// Detaching keeps the children where they are in the world, and they stop following this
		// object.
		tsfm.DetachChildren();
	}
	
	void Update () {
		float speed=moveSpeed*Time.deltaTime;
		if(tsfm.lossyScale.x>=0){
			tsfm.Translate(Vector3.left*speed,Space.World);
			if(tsfm.position.x<=leftMinPosX){
				tsfm.position=new Vector3(leftMinPosX,tsfm.position.y,tsfm.position.z);
				tsfm.localScale=new Vector3(-tsfm.localScale.x,tsfm.localScale.y,tsfm.localScale.z);
			}
		}
		// This is a separate if, so a flip at the left limit makes the object step right in the
		// same frame.
		if(tsfm.lossyScale.x<0){
			tsfm.Translate(Vector3.right*speed,Space.World);
			if(tsfm.position.x>=rightMaxPosX){
				tsfm.position=new Vector3(rightMaxPosX,tsfm.position.y,tsfm.position.z);
				tsfm.localScale=new Vector3(-tsfm.localScale.x,tsfm.localScale.y,tsfm.localScale.z);
			}
		}
	}
	
}
