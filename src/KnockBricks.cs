/*
 * Runs a timed brick-knocking race between the player and a Cp side, with gameplay frozen. Start
 * caches the two PackedSprite animators, zeroes Time.timeScale and lays out two rows of 11 bricks,
 * with the Cp row mirrored by negating y. After BtnGo and a three-second countdown, each play
 * frame handles the player's click, refills the player's row, lets DoCP knock on a random timer
 * and refills the Cp row. Each real second lowers playCountMax. Play ends in state 3 if the player
 * reaches brickMax or leads at timeout, 4 if the Cp side does, and 5 on a tie.
 */
using UnityEngine;

public class KnockBricks : MonoBehaviour {
	public GameObject[] bricksPrefab;
	public GameObject readyCountDownPrefab;
	public TextMesh playCountDown;
	public TextMesh knockCounter1;
	public TextMesh knockCounter2;
	
	int gameState=0;//0:knock the button  1:count down 2:gamming 3:game over-win  4:game over-lost 5:game over-flat
	BricksSort bricksSort;
	
	float tempTime;
	float tempTimeCp;
	int countDown=3;
	
	GameObject readyCountDown;
	GameObject[] bricks=new GameObject[11];
	GameObject[] bricksCp=new GameObject[11];
	float timeIntervalCp=0.5f;
	
	PackedSprite[] playerAnim=new PackedSprite[2];
	
	public float playCountMax=60;
	public int brickMax=60;
	//控制砖块的位置范围：
	public float minPosOffset=-1;
	public float maxPosOffset=1;
	int KnockedCounter=0;//player
	int KnockedCounterCp=0;//cp
	// Use this for initialization
	void Start () {
		playerAnim[0]=transform.FindChild("Player1").GetComponent("PackedSprite") as PackedSprite;
		playerAnim[1]=transform.FindChild("Player2").GetComponent("PackedSprite") as PackedSprite;
		Time.timeScale=0;
		InitBrick();
		InitBrickCp();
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
			if((Time.realtimeSinceStartup-tempTime)>1){
				countDown--;
				((TextMesh)readyCountDown.GetComponent("TextMesh")).text=countDown.ToString();
				if(countDown<=0){
					gameState=2;
					// Starting tempTimeCp here makes the first automatic knock wait one
					// timeIntervalCp after play begins.
					tempTimeCp=Time.realtimeSinceStartup;
					Destroy(readyCountDown);
				}
				tempTime=Time.realtimeSinceStartup;
			}
			break;
		case 2:
			DoOperation();
			DoBricks();
			DoCP();
			DoBricksCp();
			// tempTime carries on from the countdown, so the play clock drops by one each real
			// second; with playCountMax 60, play lasts about a minute.
			if((Time.realtimeSinceStartup-tempTime)>1){
				playCountMax--;
				playCountDown.text=playCountMax.ToString();
				if(playCountMax<=0){
					if(KnockedCounter>KnockedCounterCp){
						gameState=3;
					}else if(KnockedCounter<KnockedCounterCp){
						gameState=4;
					}else if(KnockedCounter==KnockedCounterCp){
						gameState=5;
					}				
				}
				tempTime=Time.realtimeSinceStartup;
			}
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		}
	}
	void InitBrick(){
		Vector3 floorPos=bricksPrefab[0].transform.position+new Vector3(0,transform.position.y,0);
		for(int i=0;i<bricks.Length;i++){
			int rand=Random.Range(0,bricksPrefab.Length);
			
			// Bricks run along x, each spaced by its prefab's y scale, with a random vertical
			// jitter between minPosOffset and maxPosOffset.
			Vector3 tempPos=floorPos+new Vector3(bricksPrefab[rand].transform.lossyScale.y*i,Random.Range(minPosOffset,maxPosOffset),0);
			bricks[i]=(GameObject)Instantiate(bricksPrefab[rand],tempPos,bricksPrefab[rand].transform.rotation);
		}
	}
	void DoBricks(){
		// bricks[0] reads as null only after Destroy takes effect at the end of a frame. Then
		// every brick shifts one slot and one width left, and a new brick fills the last slot.
		if(bricks[0]==null){
			for(int i=0;i<bricks.Length-1;i++){
				bricks[i]=bricks[i+1];
				bricks[i].transform.position=bricks[i].transform.position-new Vector3(bricks[i].transform.lossyScale.y,0,0);
			}
			int rand=Random.Range(0,bricksPrefab.Length);
			Vector3 bricksPos=bricksPrefab[0].transform.position+new Vector3(bricksPrefab[rand].transform.lossyScale.y*(bricks.Length-1)
				,transform.position.y+Random.Range(minPosOffset,maxPosOffset),0);
			bricks[bricks.Length-1]=(GameObject)Instantiate(bricksPrefab[rand],bricksPos,bricksPrefab[rand].transform.rotation);
			// New bricks are hidden once fewer bricks remain to reach brickMax than the row holds;
			// with brickMax 60, bricks added after the 50th knock are invisible.
			if(brickMax-KnockedCounter<bricks.Length)
				bricks[bricks.Length-1].renderer.enabled=false;
		}
	}
	void DoOperation(){
		if(bricks[0]==null)
			return;
		if(Input.GetMouseButtonDown(0)){
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,200)){
				if(hit.transform.name=="BtnLeft"){
					// The swing animation plays on any of these buttons, but only a front brick
					// whose name starts with the matching prefix is destroyed and counted.
					playerAnim[0].PlayAnim(playerAnim[0].defaultAnim);
					if(bricks[0].name.Substring(0,"BrickLeft".Length)=="BrickLeft"){
						Destroy(bricks[0]);
						KnockedCounter++;
						knockCounter1.text=KnockedCounter.ToString();
					}
				}else if(hit.transform.name=="BtnRight"){
					playerAnim[0].PlayAnim(playerAnim[0].defaultAnim);
					if(bricks[0].name.Substring(0,"BrickRight".Length)=="BrickRight"){
						Destroy(bricks[0]);
						KnockedCounter++;
						knockCounter1.text=KnockedCounter.ToString();
					}
				}else if(hit.transform.name=="BtnMiddle"){
					playerAnim[0].PlayAnim(playerAnim[0].defaultAnim);
					if(bricks[0].name.Substring(0,"BrickMiddle".Length)=="BrickMiddle"){
						Destroy(bricks[0]);
						KnockedCounter++;
						knockCounter1.text=KnockedCounter.ToString();
					}
				}
				if(KnockedCounter>=brickMax)
					gameState=3;
			}
		}
	}
	void InitBrickCp(){
		Vector3 floorPos=bricksPrefab[0].transform.position+new Vector3(0,transform.position.y,0);
		floorPos=new Vector3(floorPos.x,-floorPos.y,floorPos.z);
		for(int i=0;i<bricks.Length;i++){
			int rand=Random.Range(0,bricksPrefab.Length);
			Vector3 tempPos=floorPos+new Vector3(bricksPrefab[rand].transform.lossyScale.y*i,Random.Range(minPosOffset,maxPosOffset),0);
			bricksCp[i]=(GameObject)Instantiate(bricksPrefab[rand],tempPos,bricksPrefab[rand].transform.rotation);
		}
	}
	void DoBricksCp(){
		if(bricksCp[0]==null){
			for(int i=0;i<bricksCp.Length-1;i++){
				bricksCp[i]=bricksCp[i+1];
				bricksCp[i].transform.position=bricksCp[i].transform.position-new Vector3(bricksCp[i].transform.lossyScale.y,0,0);
			}
			int rand=Random.Range(0,bricksPrefab.Length);
			// The new Cp brick goes one width past the shifted second-to-last brick, at the
			// negated base height plus jitter.
			float posX=bricksCp[bricks.Length-2].transform.position.x+bricksPrefab[rand].transform.lossyScale.y;
			Vector3 tempPos=new Vector3(posX,-bricksPrefab[0].transform.position.y-transform.position.y+Random.Range(minPosOffset,maxPosOffset),bricksPrefab[0].transform.position.z);
			bricksCp[bricksCp.Length-1]=(GameObject)Instantiate(bricksPrefab[rand],tempPos,bricksPrefab[rand].transform.rotation);
			if(brickMax-KnockedCounterCp<bricksCp.Length)
				bricksCp[bricksCp.Length-1].renderer.enabled=false;
		}
	}
	void DoCP(){
		// Knocks the front Cp brick without input, then waits a fresh random 0.5 to 1.1 seconds.
		if((Time.realtimeSinceStartup-tempTimeCp)>=timeIntervalCp){
			playerAnim[1].PlayAnim(playerAnim[1].defaultAnim);
			Destroy(bricksCp[0]);
			KnockedCounterCp++;
			knockCounter2.text=KnockedCounterCp.ToString();
			if(KnockedCounterCp>=brickMax){
				gameState=4;
			}
			timeIntervalCp=Random.Range(0.5f,1.1f);
			tempTimeCp=Time.realtimeSinceStartup;
		}
	}
	
	enum BricksSort{
		Left,Middle,Right
	}
}
