/*
 * Runs a bone-clearing minigame with gameplay frozen. Update moves gameState from waiting for
 * BtnGo, through a three-second real-time countdown, into play, where DoDog moves the dog
 * vertically. While the dog moves up (dogState 1), the player clears a stack of bones with
 * matching buttons in DoOperation, and clearing it switches the dog to down. While down, DoCP
 * removes bones on a random timer and then switches back up with a fresh stack. Passing the upper
 * limit sets state 4 and the lower limit state 3; boneLevel, the stack height, grows every 7
 * seconds up to 5.
 */
using UnityEngine;

public class GoDog : MonoBehaviour {
	public GameObject[] bonePrefab;
	public GameObject dogPrefab;
	public GameObject readyCountDownPrefab;
	
	int gameState=0;//0:knock the button  1:count down 2:gamming 3:game over-win  4:game over-lost
	int countDown=3;
	
	float tempTime;
	float tempTimeCp;
	
	GameObject readyCountDown;
	
	GameObject[] bone;
	int boneLevel=1;
	int dogState;//0:no dogprefab 1:up 2:down
	int boneIndex;
	
	Vector3 bonePos=Vector3.zero;
	
	float timeIntervalCp=0.5f;
	//Test para
	public float dogSpeedY=5;
	
	// Use this for initialization
	void Start () {
		// The game is paused, so the countdown and timers use realtimeSinceStartup, and DoDog moves
		// the dog by a fixed 0.02 step per frame.
		Time.timeScale=0;
		bonePos=transform.FindChild("Bone").position+new Vector3(0,transform.position.y,0);
	}
	
	// Update is called once per frame
	void Update () {
		switch(gameState){
		case 0:
			if(Input.GetMouseButtonDown(0)){
				Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit,200)){
					if(hit.transform.name=="BtnGo"){
						gameState=1;
						hit.transform.gameObject.active=false;
						Vector3 tempPos=new Vector3(transform.position.x,transform.position.y,transform.position.z-0.3f);
						readyCountDown=(GameObject)Instantiate(readyCountDownPrefab,tempPos,readyCountDownPrefab.transform.rotation);
						tempTime=Time.realtimeSinceStartup;
					}
				}
			}
			break;
		case 1:
			// Each full real second lowers the count and shows it, so the text reads 2, 1, 0 and
			// play starts three seconds after the click.
			if((Time.realtimeSinceStartup-tempTime)>1){
				countDown--;
				((TextMesh)readyCountDown.GetComponent("TextMesh")).text=countDown.ToString();
				if(countDown<=0){
					gameState=2;
					Destroy(readyCountDown);
				}
				tempTime=Time.realtimeSinceStartup;
			}
			break;
		case 2:
			DoDog();
			break;
		case 3:
			break;
		case 4:
			break;
		}
	}
	
	void DoDog(){
		if(dogPrefab==null)
			return;
		switch(dogState){
		case 0:
			// The int overload of Random.Range excludes its upper bound, so the first direction is
			// up or down with even odds.
			int rand=Random.Range(0,2);
			if(rand==1)
				SetDogState(2);
			else
				SetDogState(1);
			tempTime=Time.realtimeSinceStartup;
			break;
		case 1:
			dogPrefab.transform.Translate(Vector3.up*dogSpeedY*0.02f,Space.World);
			DoOperation();
			if(dogPrefab.transform.position.y>=(Camera.mainCamera.orthographicSize-dogPrefab.transform.lossyScale.x)){
				gameState=4;
			}
			break;
		case 2:
			dogPrefab.transform.Translate(Vector3.down*dogSpeedY*0.02f,Space.World);
			DoCP();
			if(dogPrefab.transform.position.y<=(-Camera.mainCamera.orthographicSize+dogPrefab.transform.lossyScale.x)){
				gameState=3;
			}	
			break;
		}
		// tempTime is shared with the countdown and is reset when the first direction is picked,
		// so the level rises 7, 14, 21 and 28 seconds later.
		if(boneLevel<5){
			if((Time.realtimeSinceStartup-tempTime)>7){
				boneLevel++;
				tempTime=Time.realtimeSinceStartup;
			}
		}
	}
	
	void DoBone(Vector3 bonePos){
		bone=new GameObject[boneLevel];
		for(int i=0;i<bone.Length;i++){
			int rand=Random.Range(0,bonePrefab.Length);
			// Bones stack downward from bonePos with index 0 on top; three bones of height 0.5 sit
			// at offsets 0, -0.5 and -1.
			Vector3 temp=bonePos-new Vector3(0,bonePrefab[rand].transform.lossyScale.y*i,0);
			bone[i]=(GameObject)Instantiate(bonePrefab[rand],temp,bonePrefab[rand].transform.rotation);
		}
	}
	
	void SetDogState(int ndogState){
		dogState=ndogState;
		switch(dogState){
		case 1:
			DoBone(bonePos);
			boneIndex=0;
			break;
		case 2:
			// The downward stack starts at the screen's bottom edge in world space, raised by
			// bonePos.y, and tempTimeCp starts the wait before the first automatic removal.
			Vector3 tempPos=new Vector3(bonePos.x,Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).y+bonePos.y,bonePos.z);
			DoBone(tempPos);
			tempTimeCp=Time.realtimeSinceStartup;
			boneIndex=0;
			break;
		}
		
	}
	
	void DoOperation(){
		if(Input.GetMouseButtonDown(0)){
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,200)){
				if(hit.transform.name=="BtnLeft"){
					if(bone[boneIndex].name.Substring(0,"BoneLeft".Length)=="BoneLeft"){
						Destroy(bone[boneIndex]);
						boneIndex++;
					}
						
				}else if(hit.transform.name=="BtnRight"){
					if(bone[boneIndex].name.Substring(0,"BoneRight".Length)=="BoneRight"){
						Destroy(bone[boneIndex]);
						boneIndex++;
					}
				}else if(hit.transform.name=="BtnMiddle"){
					if(bone[boneIndex].name.Substring(0,"BoneMiddle".Length)=="BoneMiddle"){
						Destroy(bone[boneIndex]);
						boneIndex++;
					}
				}
				// A wrong button does nothing; the direction changes only once every bone in the
				// stack is gone.
				if(boneIndex==bone.Length){
					SetDogState(2);
				}
					
			}
		}
	}
	void DoCP(){
		if(Time.realtimeSinceStartup-tempTimeCp>timeIntervalCp){
			Destroy(bone[boneIndex]);
			boneIndex++;
			if(boneIndex ==bone.Length){
				SetDogState(1);
			}
			timeIntervalCp=Random.Range(0.3f,1);
			tempTimeCp=Time.realtimeSinceStartup;
		}
	}
}
