/*
 * A timed skill object that multiplies the hero's speed and makes the hero invincible. While it
 * exists, it destroys barriers and enemies it touches. When destroyed, it restores the speed, sets
 * the hero climbing at a side limit, and clears barriers and enemies around the hero.
 */
using UnityEngine;

public class SkillCommon : MonoBehaviour {
	
	public float SpeedMultiple=2f;
	public Transform explodePrefab;
	
	void Awake () {
		// OnDestroy divides by the same SpeedMultiple, so the two must stay paired: 10 becomes 20
		// here and 10 again there.
		Hero.hero.moveSpeed=Hero.hero.moveSpeed*SpeedMultiple;
	}
	
	void Start () {
		Hero.hero.SetHeroState(Hero.MoveState.Invincible);
		// The hero is moved to z -100; the explosion below adds 100, so it is placed at the hero's
		// x and y with z 0.
		Hero.hero.tsfm.position=new Vector3(Hero.hero.tsfm.position.x,Hero.hero.tsfm.position.y,-100);
		DoExplode(Hero.hero.tsfm.position+new Vector3(0,0,100),Hero.hero.moveSpeed);
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag=="Barrier"){
			Destroy(other.gameObject);
		}
		else if(other.tag.Length>="Enemy".Length && other.tag.Substring(0,"Enemy".Length)=="Enemy"){
			Hero.hero.DestroyWithFlare(other.gameObject);
		}
	}
	
	void OnDestroy () {
		Hero hero=Hero.hero;
		if(hero==null)return;
		// Skips the restore while a scene is loading, when the hero is being torn down.
		if(Application.isLoadingLevel)return;
		Transform tsfm=hero.tsfm;
		hero.SetHeroState(Hero.MoveState.ToUp);
		hero.moveSpeed=hero.moveSpeed/SpeedMultiple;
		// The skill object's side picks the wall: left of centre puts the hero at the left limit
		// rotated -90, otherwise the right limit rotated 90. The x scale is set to match the side.
		if(transform.position.x<0){
			tsfm.localScale=new Vector3(Mathf.Abs(tsfm.localScale.x),tsfm.localScale.y,tsfm.localScale.z);
			tsfm.rotation=Quaternion.Euler(0,0,-90);
			// originalPosY is used as a screen y in pixels and turned into a world height.
			tsfm.position=new Vector3(hero.leftMinPosX,Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,hero.originalPosY)).y,hero.originalPosZ);
		}else{
			tsfm.localScale=new Vector3(-Mathf.Abs(tsfm.localScale.x),tsfm.localScale.y,tsfm.localScale.z);
			tsfm.rotation=Quaternion.Euler(0,0,90);
			tsfm.position=new Vector3(hero.rightMaxPosX,Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,hero.originalPosY)).y,hero.originalPosZ);
		}
		
		// The explosion takes the hero's speed after the division.
		DoExplode(transform.position,Hero.hero.moveSpeed);
		
		// Clears everything within one half view height of the hero's new position.
		Collider[] colliders=Physics.OverlapSphere(tsfm.position,Camera.mainCamera.orthographicSize);
		for(int i=0;i<colliders.Length;i++){
			// && binds tighter than ||, so this reads as Barrier, or a tag that starts with
			// "Enemy".
			if(colliders[i].tag=="Barrier" || colliders[i].tag.Length>="Enemy".Length && colliders[i].tag.Substring(0,"Enemy".Length)=="Enemy"){
				Destroy(colliders[i].gameObject);
			}
		}
		
		PackedSprite ps=(PackedSprite)GetComponent(typeof(PackedSprite));
		if(ps!=null){
			ps.Delete();
		}
		
	}
	
	private void DoExplode(Vector3 pos,float speed){
		if(explodePrefab!=null){
			Transform explode=Instantiate(explodePrefab,pos,transform.rotation) as Transform;
			explode.particleEmitter.worldVelocity=new Vector3(0,speed,-0.1f);
		}
	}
}
