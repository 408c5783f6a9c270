/*
 * Spawns an explosion where the object was when it is destroyed. It skips this if no prefab is
 * set, a level is loading, or the object sits below the main orthographic camera's bottom edge.
 */
using UnityEngine;

/// <summary>
/// Show the explosion effect when destroy
/// </summary>
public class Explode : MonoBehaviour 
{
	public GameObject explosionPrefab;
	
	private Transform tsfm;

	void Start()
	{
		tsfm=transform;
	}

	void OnDestroy()
	{
		if(explosionPrefab==null)
		{
			return;
		}
		if(Application.isLoadingLevel)
		{
			return;
		}
		if(tsfm==null||Camera.main==null)
		{
			return;
		}
		if(tsfm.position.y>Camera.main.transform.position.y-Camera.main.orthographicSize)
		{
			GameObject tempExplosion=Instantiate(explosionPrefab,transform.position,transform.rotation)as GameObject;
			if(tempExplosion.particleEmitter==null)
			{
				return;
			}
			tempExplosion.particleEmitter.emit=true;
			// The hero's move speed is added to the emitter's upward velocity, so the particles
			// keep pace with the scrolling view.
			tempExplosion.particleEmitter.worldVelocity=tempExplosion.particleEmitter.worldVelocity+new Vector3(0,Hero.hero.moveSpeed,0.1f);
		}
	}
}
