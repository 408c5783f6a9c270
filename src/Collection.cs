/*
 * A collectible whose total for each kind is kept in PlayerPrefs under the enum name plus "Count".
 * In the MainMenu scene it shows that total on its UIButton and dims the button at zero. During
 * play, touching the player adds one to the total and removes the object.
 */
using UnityEngine;

public class Collection : MonoBehaviour {
	
	public enum CollectionSort{
		Chicken1=0,Chicken2,Chicken3,
		Cow1,Cow2,Cow3,
		Dragon1,Dragon2,Dragon3,
		Rabit1,Rabit2,Rabit3,
		Sheep1,Sheep2,Sheep3,
		Snake1,Snake2,Snake3,
		Horse1,Horse2,Horse3,
		/// <summary>
		/// Max follows the last kind, so its value is the number of kinds.
		/// </summary>
		Max
	}
	public CollectionSort collectionSort;
	
	[HideInInspector]
	public int count;
	
	void Awake(){
		if(Application.loadedLevelName=="MainMenu"){
  			// PlayerPrefs.GetInt gives 0 for a key never saved, so an uncollected kind shows 0 and
  			// is dimmed.
  			count=PlayerPrefs.GetInt(collectionSort.ToString()+"Count");
			UIButton ub=GetComponent(typeof(UIButton)) as UIButton;
			if(ub==null)return;
			ub.Text=count.ToString();
			// Awake only dims; resetting to white is done in OnEnable.
			if(count<=0){
				ub.SetColor(new Color(0f,0f,0f,0.2352941f));				
			}
		}
	}
	
	void OnEnable(){
		if(Application.loadedLevelName=="MainMenu"){
  			count=PlayerPrefs.GetInt(collectionSort.ToString()+"Count");
			UIButton ub=GetComponent(typeof(UIButton)) as UIButton;
			if(ub==null)return;
			ub.Text=count.ToString();
			if(count<=0){
				ub.SetColor(new Color(0f,0f,0f,0.2352941f));
			}else{
				ub.SetColor(new Color(1f,1f,1f,1f));	
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag=="Player"){
			// Adds one to the saved count, read back first as the instance's own starts at 0 in play.
			count=PlayerPrefs.GetInt(collectionSort.ToString()+"Count")+1;
			PlayerPrefs.SetInt(collectionSort.ToString()+"Count",count);
			Destroy(gameObject);
		}
	}
}
