/*
 * Runs an egg-smashing reward panel with gameplay frozen. Start saves and zeroes Time.timeScale,
 * pauses the background audio and picks which eggs hold gifts. SelectEgg records the checked egg
 * in index. Each knock button smashes that egg once, shows an explosion and any gift, then hides
 * itself. OnDestroy restores time and audio and removes what the knocks created, unless a level is
 * loading.
 */
using UnityEngine;

public class GoldenEggs : MonoBehaviour {
	int index=-1;
	
	int[] giftIndex;
	public int giftCountMin;
	public int giftCountMax;
	int giftCount;
	
	float tempTimeScale;
	public UIRadioBtn[] Eggs=new UIRadioBtn[5];
	public GameObject eggExplosionPrefab;
	GameObject[] eggExplosion=new GameObject[2];
	int knockCounter;
	
	public GameObject[] giftPrefab;
	GameObject[] giftGetted=new GameObject[2];
	
	public GameObject BtnSmash;
	public GameObject BtnDiamond;
	public GameObject dlgNoDiamond;
	public GameObject dlgNoSelected;
	
	public AudioSource bgSoundToStop;
	// Use this for initialization
	void Start () {
		tempTimeScale=Time.timeScale;
		Time.timeScale=0.0f;
		giftIndex=new int[giftCountMax];
		InitEggs();
		bgSoundToStop.Pause();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void SelectEgg(){
		for(int i=0;i<Eggs.Length;i++){
			if(Eggs[i].Value){
				index=i;
				break;
			}
		}
	}
	void BtnKnock(){
		if(index>=0){
			DoKnock();
			BtnSmash.SetActiveRecursively(false);
		}
	}
	void BtnKnockWithDiamond(){
		if(index>=0){
			UIButton tempBtn=BtnDiamond.GetComponent("UIButton") as UIButton;
			// The cost is parsed from the button's own text; it is deducted from Hero.heartCounter
			// and saved under heartCount.
			if(Hero.heartCounter>=int.Parse(tempBtn.text)){
				DoKnock();			
				BtnDiamond.SetActiveRecursively(false);
				Hero.heartCounter-=int.Parse(tempBtn.text);
				PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			}else{
				Instantiate(dlgNoDiamond,transform.position+new Vector3(0,0,-0.5f),dlgNoDiamond.transform.rotation);
			}
		}else
			Instantiate(dlgNoSelected,transform.position+new Vector3(0,0,-0.5f),dlgNoDiamond.transform.rotation);
	}
	void BtnExit(){
		Destroy(gameObject);
	}
	void InitEggs(){
		//init gift
		giftCount=Random.Range(giftCountMin,giftCountMax);
		for(int i=0;i<giftCount;i++)
			giftIndex[i]=Random.Range(0,Eggs.Length);
	}
	void DoKnock(){
		//instance eggexplosion prefab
		GameObject tempEgg=Eggs[index].gameObject;
		eggExplosion[knockCounter]=(GameObject)Instantiate(eggExplosionPrefab,tempEgg.transform.position,eggExplosionPrefab.transform.rotation);
		// Stops at the first gift entry for this egg, so an egg yields at most one gift. A null
		// prefab spawns nothing but still enables the explosion's nested renderer.
		for(int i=0;i<giftCount;i++){
			if(giftIndex[i]==index){
				int rand=Random.Range(0,giftPrefab.Length);
				if(giftPrefab[rand]!=null){
					Vector3 giftPos=eggExplosion[knockCounter].transform.position+new Vector3(0,1.5f,-0.1f);
					giftGetted[knockCounter]=(GameObject)Instantiate(giftPrefab[rand],giftPos,giftPrefab[rand].transform.rotation);
				}
				eggExplosion[knockCounter].transform.GetChild(0).GetChild(0).renderer.enabled=true;
				break;
			}
		}
		knockCounter++;
		//destroy egg
		tempEgg.active=false;
		// Resetting index forces a new selection before the next knock.
		index=-1;
	}
	void OnDestroy(){
		if(Application.isLoadingLevel)
			return;
		Time.timeScale=tempTimeScale;
		for(int i=0;i<knockCounter;i++){
			Destroy(eggExplosion[i]);
			if(giftGetted[i]!=null)
				Destroy(giftGetted[i]);
		}
		bgSoundToStop.Play();
	}
}
