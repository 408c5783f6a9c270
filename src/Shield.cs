/*
 * Attaches a spawned shield to the hero's ShieldPos child and sets Hero.isShield. It absorbs one
 * barrier, or one Enemy-tagged object while the hero climbs, and destroys itself. OnDestroy clears
 * the flag again.
 */
using UnityEngine;

public class Shield : MonoBehaviour 
{
	Transform tsfm;
	
	void Awake()
	{
		tsfm 				= transform;
		tsfm.position 		= Hero.hero.transform.FindChild("ShieldPos").position;
		
		// A negative world x scale means a slide has mirrored the hero, so the shield is mirrored
		// to match.
		if (Hero.hero.transform.lossyScale.x < 0)
		{
			tsfm.localScale = new Vector3(-tsfm.localScale.x, tsfm.localScale.y,tsfm.localScale.z);
		}
		
		tsfm.parent 		= Hero.hero.transform;
		
		Hero.hero.isShield 	= true;
	}
	
	#region Duck Trigger
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Barrier")
		{
			Destroy(other.gameObject);
			Destroy(gameObject);
		}
		
		if (other.tag.Length >= "Enemy".Length && other.tag.Substring(0, "Enemy".Length) == "Enemy" && Hero.hero.moveState == Hero.MoveState.ToUp)
		{
			Hero.hero.DestroyWithFlare(other.gameObject);
			
			Destroy(gameObject);
		}		
	}
	
	#endregion	
	
	void OnDestroy()
	{
		// The hero may already be gone when the scene unloads.
		if (Hero.hero != null)
		{
			Hero.hero.isShield = false;
		}
	}
	
	
}
