/*
 * Button handlers that spend the heart currency saved in PlayerPrefs under "heartCount", close or
 * hide menus, and open Game Center. Play costs a price read from a sprite text, and shop items are
 * chosen by Shop.itemId. Each purchase lowers Hero.heartCounter and writes it back at once.
 * Without enough hearts, subMenuPrefab is spawned as a popup, while shop successes spawn
 * subMenuPrefab2.
 */
using UnityEngine;

public class BtnEvent : MonoBehaviour {
	
	public Transform target;

	public Transform subMenuPrefab;
	public Transform subMenuPrefab2;
	
	/// <summary>
	/// Closes the object referenced by target, not this button's own object.
	/// </summary>
	void BtnOK(){
		Destroy(target.gameObject);
	}
	
	//Play
	void BtnPlayWithDiamond(){
		// The price is the text on target's SpriteText, so that label must hold a plain integer or
		// int.Parse throws.
		SpriteText sc = target.GetComponent("SpriteText") as SpriteText;
		int heartPrice = int.Parse(sc.Text);
		
		// Equal hearts are enough here: 30 hearts pay a price of 30 and leave 0.
		if(Hero.heartCounter >= heartPrice){
			Hero.heartCounter -= heartPrice;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			
			// From the main menu the level chosen there is loaded; anywhere else the current level
			// restarts.
			if(Application.loadedLevelName == "MainMenu"){
				MainMenu mm = GameObject.Find("MainMenu").GetComponent("MainMenu") as MainMenu;
				Application.LoadLevel(mm.levelSelected);
			}
			else{
				Application.LoadLevel(Application.loadedLevel);
			}
			
		}
		else{
			DestroyMySelf();
			// When short of hearts, the popup appears 1.5 units along z from the camera.
			Instantiate(subMenuPrefab,MainCamera.tsfm.position + new Vector3(0,0,1.5f),subMenuPrefab.rotation);
		}
	}
	
	void BtnPause(){
		// Uses the same 5-unit z offset from the camera as AplicationListener's pause menu.
		Instantiate(subMenuPrefab,MainCamera.tsfm.position + new Vector3(0,0,5),subMenuPrefab.rotation);
	}
	
	void BtnShop(){
		switch(Shop.itemId){
			case Shop.ItemId.CupChicken:
				// Shop purchases need strictly more hearts than the cost, unlike
				// BtnPlayWithDiamond, so exactly 840 is refused. Each cup adds one to three
				// collection counters keyed by the enum name plus "Count", and a missing key
				// counts from 0.
				if(Hero.heartCounter > 840){
					Hero.heartCounter -= 840;
					PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
					
					int count = 0;
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Chicken1.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Chicken1.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Chicken2.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Chicken2.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Chicken3.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Chicken3.ToString() + "Count",count);
					
					// Destroy takes effect at the end of the frame, so transform.position can
					// still be read on the next line to place the success popup one unit toward
					// -z.
					Destroy(gameObject);
					Instantiate(subMenuPrefab2,transform.position + new Vector3(0,0,-1),subMenuPrefab2.rotation);
				}
				else{
					Instantiate(subMenuPrefab,transform.position + new Vector3(0,0,-1),subMenuPrefab.rotation);
				}
			break;
			
			case Shop.ItemId.CupHorse:
				if(Hero.heartCounter > 1180){
					Hero.heartCounter -= 1180;
					PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
					
					int count = 0;
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Horse1.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Horse1.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Horse2.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Horse2.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Horse3.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Horse3.ToString() + "Count",count);
					
					Destroy(gameObject);
					Instantiate(subMenuPrefab2,transform.position + new Vector3(0,0,-1),subMenuPrefab2.rotation);
				}
				else{
					Instantiate(subMenuPrefab,transform.position + new Vector3(0,0,-1),subMenuPrefab.rotation);
				}
			break;
			
			case Shop.ItemId.CupRabbit:
				if(Hero.heartCounter > 450){
					Hero.heartCounter -= 450;
					PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
					
					int count = 0;
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Rabit1.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Rabit1.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Rabit2.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Rabit2.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Rabit3.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Rabit3.ToString() + "Count",count);
					
					Destroy(gameObject);
					Instantiate(subMenuPrefab2,transform.position + new Vector3(0,0,-1),subMenuPrefab2.rotation);
				}
				else{
					Instantiate(subMenuPrefab,transform.position + new Vector3(0,0,-1),subMenuPrefab.rotation);
				}
			break;
			
			case Shop.ItemId.CupSheep:
				if(Hero.heartCounter > 720){
					Hero.heartCounter -= 720;
					PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
					
					int count = 0;
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Sheep1.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Sheep1.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Sheep2.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Sheep2.ToString() + "Count",count);
					
					count = PlayerPrefs.GetInt(Collection.CollectionSort.Sheep3.ToString() + "Count") + 1;
					PlayerPrefs.SetInt(Collection.CollectionSort.Sheep3.ToString() + "Count",count);
					
					Destroy(gameObject);
					Instantiate(subMenuPrefab2,transform.position + new Vector3(0,0,-1),subMenuPrefab2.rotation);
				}
				else{
					Instantiate(subMenuPrefab,transform.position + new Vector3(0,0,-1),subMenuPrefab.rotation);
				}
			break;
			
			case Shop.ItemId.RemoveAd:
				if(Hero.heartCounter > 2200){
					Hero.heartCounter -= 2200;
					PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
					// The flag is stored as the string "True" from bool.ToString, so readers must
					// compare against that text.
					PlayerPrefs.SetString("isRemoveAd",(true).ToString());
					FennoDor.U3D_RemoveADMob();
					Destroy(gameObject);
					Instantiate(subMenuPrefab2,transform.position + new Vector3(0,0,-1),subMenuPrefab2.rotation);
				}
				else{
					Instantiate(subMenuPrefab,transform.position + new Vector3(0,0,-1),subMenuPrefab.rotation);
				}
				
			break;
		}
	}
	
	void DestroyMySelf(){
		Destroy(gameObject);
	}
	
	void SetUnActivity(){
		// Deactivates this object and all its children without destroying them.
		gameObject.SetActiveRecursively(false);
	}
	
	//GameCenter
	void DoBtnAchivement(){
		GameCenter.ShowAchievement();
	}
	
	void QuitApplication(){
		Application.Quit();
	}
	
}
