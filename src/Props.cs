using UnityEngine;

/// <summary>
/// Small item in game
/// </summary>
public class Props : MonoBehaviour 
{
	/// <summary>
	/// Enum the PropSort of all.
	/// </summary>
	public enum PropsSort
	{
		BigWheel=0,
		GoldenEgg=1,
		Shield=2,
	}
	public PropsSort propsSort;
	
	public GameObject PropsPrefab;

	void OnTriggerEnter(Collider other) 
	{
		if(other.name=="Hero")
		{
			switch (propsSort) 
			{
			case PropsSort.BigWheel:					//when eat "bigwheel" then generate "bigwheelwords" at camera position
				Vector2 trfPos=Camera.main.transform.position;
				// The words prefab is placed at the camera's x and y but keeps its own prefab z,
				// so it draws in front of the scene.
				Instantiate(PropsPrefab,new Vector3(trfPos.x,trfPos.y,PropsPrefab.transform.position.z),PropsPrefab.transform.rotation);	//generate the bigwheelword prefab
				Destroy(gameObject);
				break;
			case PropsSort.GoldenEgg:					//when eat "GoldenEgg" then generate "GoldenEggWords" at camera position
				Vector2 trfPosE=Camera.main.transform.position;
				Instantiate(PropsPrefab,new Vector3(trfPosE.x,trfPosE.y,PropsPrefab.transform.position.z),PropsPrefab.transform.rotation);	//generate the goldeneggpword prefab
				Destroy(gameObject);
				break;
			case PropsSort.Shield:
				if(audio!=null)
				{
					audio.Play();
				}
				// The shield pickup is destroyed through the hero's flare effect, not directly.
				Hero.hero.DestroyWithFlare(gameObject);
			
				// Avoids stacking a second shield while one is already attached to the hero.
				if(Hero.hero.transform.FindChild("Shield(Clone)")==null)
				{
					Instantiate(PropsPrefab);
				}
				break;
			}
		}
	}
}
