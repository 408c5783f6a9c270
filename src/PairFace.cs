/*
 * Runs a timed memory game of matching face cards, driven by the gameState value that Update
 * switches on. Start sets Time.timeScale to 0, so every timer here reads
 * Time.realtimeSinceStartup. Clicking BtnGo shows all faces during a countdown, then turns them
 * back and starts play. DoOperation pairs cards until all of them are matched (state 3) or
 * gameTime runs out (state 4), and neither end state does anything further. A card is face up at a
 * y rotation of 180 and face down at 0.
 */
using UnityEngine;

public class PairFace : MonoBehaviour
{
public GameObject[] facePrefab;
public GameObject readyCountDownPrefab;
private int countDown=3;
/// <summary>
/// 0 waits for BtnGo, 1 counts down, 2 is play, 3 is all matched, 4 is time up.
/// </summary>
private int gameState=0;
private float tempTime=0;
private float tempTime2=0;
public float gameTime=30f;


/// <summary>
/// 0 when no card has been picked this turn, 1 while currentCard holds the first pick.
/// </summary>
private int pairState=0;
private GameObject readyCountDown;
private GameObject currentCard=null;
private int pairCounter=0;

void Start ()
{
    Time.timeScale=0;
	
	//亂數排列
    Vector3 temp;
	// Each card swaps positions with a random card, possibly itself, and is then set face down.
	for(int i=0;i<facePrefab.Length;i++){
	int j=Random.Range(0,facePrefab.Length);
	temp=facePrefab[i].transform.position;
	facePrefab[i].transform.position=facePrefab[j].transform.position;
	facePrefab[j].transform.position=temp;
	
	Vector3 v=new Vector3(facePrefab[i].transform.rotation.eulerAngles.x,0,facePrefab[i].transform.rotation.eulerAngles.z);
	facePrefab[i].transform.rotation=Quaternion.Euler(v);
	
	}
}


void Update ()
{
    switch(gameState)
    {
    case 0:
        if (Input.GetMouseButtonDown(0))
        {
           
            Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if(Physics.Raycast(ray,out hit,200))
            { 
                if(hit.transform.name=="BtnGo")
                { 
                    gameState=1;
                   hit.transform.gameObject.active=false;
                    
                   Vector3 v=new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z-0.3f);
                   readyCountDown=(GameObject)Instantiate(readyCountDownPrefab,v,readyCountDownPrefab.transform.rotation);
                
				   //全翻上去
				   for(int i=0;i<facePrefab.Length;i++){
	               Vector3 v2=new Vector3(facePrefab[i].transform.rotation.eulerAngles.x,180f,facePrefab[i].transform.rotation.eulerAngles.z);
	               facePrefab[i].transform.rotation=Quaternion.Euler(v2);
                  }
				  
				   tempTime=Time.realtimeSinceStartup;
                }
                 
            }
        }
       break;
       
     case 1:
        // One step per real second. From 3 the counter shows 2, then 1, then 0, so the faces stay
        // shown about three seconds.
        if(Time.realtimeSinceStartup-tempTime>1f)
        {
            countDown--;
            ((TextMesh)readyCountDown.GetComponent("TextMesh")).text=countDown.ToString();
            if(countDown<=0)
            {
               gameState=2;
               Destroy(readyCountDown);
		       tempTime2=Time.realtimeSinceStartup;
			   
			              //全翻回去
				   for(int i=0;i<facePrefab.Length;i++){
	               Vector3 v=new Vector3(facePrefab[i].transform.rotation.eulerAngles.x,0,facePrefab[i].transform.rotation.eulerAngles.z);
	               facePrefab[i].transform.rotation=Quaternion.Euler(v);
                  }
            
            }
            tempTime=Time.realtimeSinceStartup;
        }
        break;
        
     case 2:
        DoOperation();
		// gameTime drops by one per real second, so the default 30 lasts about 30 seconds of play.
		if(Time.realtimeSinceStartup-tempTime2>=1f)
		{
                gameTime--;
		if(gameTime<=0f){
		gameState=4;
		}
		tempTime2=Time.realtimeSinceStartup;
		}
        break;	
     case 3:

       break;
	 
	 case 4:
       break;	 	
    
    }
    
  
}

private void DoOperation()
{

		if (Input.GetMouseButtonDown(0))
        {
           
            Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if(Physics.Raycast(ray,out hit,200))
            { 
				if(hit.transform.name.Substring(0,"Face".Length)=="Face")
				{
			          switch(pairState)
			            {
				          case 0:
				           // Only a face-down card can be picked, so clicking an open card,
				           // including currentCard, is ignored.
				           if(hit.transform.rotation.eulerAngles.y==0f){
					       Vector3 v=new Vector3(hit.transform.rotation.eulerAngles.x,180f,hit.transform.rotation.eulerAngles.z);
                           hit.transform.rotation=Quaternion.Euler(v);
					
					       currentCard=hit.transform.gameObject;
					       pairState=1;
					        }
					             break;
					             
				          case 1:
				            if(hit.transform.rotation.eulerAngles.y==0f){
					          // Cards pair by equal GameObject names. A match leaves both face up
					          // and adds 2, so 12 cards reach state 3 after six matches.
					          if(hit.transform.name==currentCard.name)
					          {
						      	 Vector3 v=new Vector3(hit.transform.rotation.eulerAngles.x,180f,hit.transform.rotation.eulerAngles.z);
                                 hit.transform.rotation=Quaternion.Euler(v);
								 pairCounter+=2;
								 if(pairCounter==facePrefab.Length){
								 gameState=3;
								 }
								 Debug.Log(pairCounter);
					          
					          }else
					          {
						      // On a mismatch the second card was never turned, so only the first
						      // is turned back.
						      Vector3 v=new Vector3(currentCard.transform.rotation.eulerAngles.x,0,currentCard.transform.rotation.eulerAngles.z);
                              currentCard.transform.rotation=Quaternion.Euler(v);
					
					
					          }
					           currentCard=null;
					           pairState=0;
					            }
					             break;

					}
				}
	        }
		}
}
}
