/*
 * Runs a one-shot prize wheel while gameplay is frozen. Start saves and zeroes Time.timeScale,
 * hides the hero and pauses the background audio; OnDestroy restores all three unless a level is
 * loading. Update moves the wheel through Stay, Go, Stop and Finish. A click on BtnGo starts a
 * constant spin, and a second click starts the slowdown. 0.8 real seconds after the wheel stops,
 * DoReward shows a dialog holding the gift under the pointer. Rotation uses a fixed 0.02 step per
 * frame because scaled time is zero.
 */
using UnityEngine;

public class BigWheel : MonoBehaviour
{
	enum WheelState {
		Stay,Go,Stop,Finish
	}
	WheelState wheelstate;
	float stopCounter=0;
	public GameObject giftWheel;
	public Transform pointerTsfm;
	public GameObject DialogMenuPrefab;

	GameObject dialogMenu;
	
	public float rotateSpeed;
	float rotateMultiple=0.1f;//The multiple of the decrease speed in the last time.
	public float Drag=6;
	
	public Gift[] gifts;
	public Material btnGo;
	public Material btnStop;
	
	Gift giftPointed;
	
	float tempTimeScale;
	float tempRealTime;
	
	public AudioSource bgSoundToStop;
	// Use this for initialization
	void Start () {
		tempTimeScale=Time.timeScale;
		Time.timeScale=0.0f;
		if(Hero.hero!=null)
			Hero.hero.gameObject.SetActiveRecursively(false);
		bgSoundToStop.Pause();
	}
	
	// Update is called once per frame
	void Update () {
		switch(wheelstate){
			case WheelState.Stay:break;
			case WheelState.Go:
				if(giftWheel!=null)
					giftWheel.transform.Rotate(Vector3.back*rotateSpeed*0.02f,Space.World);
				break;
			case WheelState.Stop:
				float tempDrag=Drag;
				// Full drag applies until stopCounter passes rotateSpeed*rotateMultiple; after
				// that each frame's drag shrinks, so the wheel coasts. With rotateSpeed 100 and
				// Drag 6, the speed goes 94, 88, then 82.6 with drag 5.4, then 77.212 with drag
				// 5.388.
				if(stopCounter>=rotateSpeed*rotateMultiple){
					tempDrag*=(1.0f-rotateMultiple);
					rotateMultiple+=0.002f;
				}
				
				stopCounter+=tempDrag;
				float rotateResult= rotateSpeed-stopCounter;
				if(rotateResult<=0){
					wheelstate=WheelState.Finish;
					tempRealTime=Time.realtimeSinceStartup;
				}
				if(giftWheel!=null)
					giftWheel.transform.Rotate(Vector3.back*rotateResult*0.02f,Space.World);
				break;
			case WheelState.Finish:
				if((Time.realtimeSinceStartup-tempRealTime)>0.8f){
					wheelstate=WheelState.Stay;
					DoReward();
					transform.localScale=Vector3.zero;
				}
				
				break;
		}
		if(Input.GetMouseButtonDown(0)){
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,200)){
				if(hit.transform.name=="BtnGo"){
					// Once the slowdown has begun, stopCounter stays above zero, so later clicks
					// are ignored, even after the wheel returns to Stay.
					if(stopCounter>0)
						return;
					if(wheelstate==WheelState.Go){
						wheelstate=WheelState.Stop;
						hit.transform.renderer.enabled=false;
					}else if(wheelstate==WheelState.Stay){
						wheelstate=WheelState.Go;
						hit.transform.renderer.material=btnStop;
					}
				}
			}
		}
		
	}
	void DoReward(){
		//generate dialog menu
		Vector3 dialogMenuPos=new Vector3(MainCamera.tsfm.position.x,MainCamera.tsfm.position.y,transform.position.z-3f);
		dialogMenu=(GameObject)Instantiate(DialogMenuPrefab,dialogMenuPos,DialogMenuPrefab.transform.rotation);
		//parent
		transform.parent=dialogMenu.transform;
		//generate gift
		RaycastHit hit;
		// Casts 10 units upward from the pointer; the Gift component of whatever it hits decides
		// the reward.
		if(Physics.Linecast(pointerTsfm.position,pointerTsfm.position+new Vector3(0,10,0),out hit)){
			giftPointed=hit.transform.GetComponent("Gift") as Gift;
		}
		if(giftPointed!=null&&giftPointed.giftSort!=Gift.GiftSort.None){
			for(int i=0;i<gifts.Length;i++){
				if(gifts[i].giftSort==giftPointed.giftSort){
					Vector3 giftPos=dialogMenuPos+new Vector3(0,0,-0.1f);
					GameObject tempGift=(GameObject)Instantiate(gifts[i].gameObject,giftPos,gifts[i].transform.rotation);
					tempGift.transform.parent=dialogMenu.transform;
					return;
				}
			}
		}
		// Used when nothing was hit or the sort is None: the first gifts entry whose sort is None
		// is shown, and if no entry has that sort the dialog gets no gift.
		for(int i=0;i<gifts.Length;i++){
			if(gifts[i].giftSort==Gift.GiftSort.None){
				Vector3 giftPos=dialogMenuPos+new Vector3(0,0,-0.1f);
				GameObject tempGift=(GameObject)Instantiate(gifts[i].gameObject,giftPos,gifts[i].transform.rotation);
				tempGift.transform.parent=dialogMenu.transform;
				break;
			}
		}
		
	}
	void OnDestroy(){
		if(Application.isLoadingLevel)
			return;
		Time.timeScale=tempTimeScale;
		if(Hero.hero!=null)
			Hero.hero.gameObject.SetActiveRecursively(true);
		bgSoundToStop.Play();
	}
}
