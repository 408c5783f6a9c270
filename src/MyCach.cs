/*
 * On Android, spawns each startObj 100 units behind the camera and removes it right away, using a
 * flare when it has a particle emitter. Then this object destroys itself after 5 seconds.
 */
using UnityEngine;

public class MyCach : MonoBehaviour 
{
	public Transform[] startObj;
	
	void Start() 
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			for(int i=0;i<startObj.Length;i++)
			{
				Transform tempObj=Instantiate(startObj[i],Camera.main.transform.position+new Vector3(0,0,-100),startObj[i].rotation)as Transform;
				if(tempObj.particleEmitter!=null)
				{
					Hero.hero.DestroyWithFlare(tempObj.gameObject);
				}
				else
				{
					Destroy(tempObj.gameObject);
				}
			}
		}
		Destroy(gameObject,5f);
	}
}
