using UnityEngine;

/// <summary>
/// Generate the sth that need be generate with the time
/// </summary>
public class ObjectGenerater : MonoBehaviour 
{
	/// <summary>
	/// Seconds since the current barrier generater was created; compared against its duringTime.
	/// </summary>
	private float tempTime;
	/// <summary>
	/// Distance at which the last heart spawned.
	/// </summary>
	private float tempHeartDistance;
	private float tempIntervalDistance;
	private float tempCollectionTime;
	private float tempPropsTime;
	private float tempShieldDistance;
	private float leftMinPosX,rightMaxPosX;
	private int levelStage=0;						//at which level stage
	private BarrierGenerater barrierGenerater;

	private Transform collectionTsfm;
	private Transform eggTsfm;
	private Transform heartTsfm;
	private Transform shieldTsfm;
	
	public Transform[] barrierGeneraterPrefab;

	public Transform[] collections;
	public int collectionsProbability;

	public Transform[] propsPrefab;				//temporally prefab
	public int propsProbability;				//mean the probability of generate props, the bing,the bigger,the less chance to generate the props.

	public Transform heartPrefab;
	public float heartHeightIntervel=50;
	
	public Transform shieldPrefab;
	public int shieldProbability=5;
	public float shieldHeightInterel=50;

	void Start() 
	{
		// tempPropsTime stays 0, so the first prop roll happens 19 seconds after scene load rather
		// than after Start.
		tempTime=tempHeartDistance=tempIntervalDistance=tempCollectionTime=Time.time;
		// A random negative-to-positive start offset, so the first shield appears somewhere
		// between about 0.5 and 1.65 intervals of distance.
		tempShieldDistance=Random.Range(-shieldHeightInterel*0.65f,shieldHeightInterel*0.5f);
		
		leftMinPosX=Hero.hero.leftMinPosX;
		rightMaxPosX=Hero.hero.rightMaxPosX;
		
		// Must run before the first Update, which reads barrierGenerater.duringTime.
		GenerateBarrierGenerater();
	}
	
	void Update() 
	{
		//Generate loop barrier system
		if(Time.time-tempTime>barrierGenerater.duringTime)
		{
			GenerateBarrierGenerater();
			tempTime=Time.time;
		}
		
		//Generate heart
		if(DistanceCounter.distance-tempHeartDistance>heartHeightIntervel)
		{
			DoGenerateHeart();
			tempHeartDistance=DistanceCounter.distance;
		}
		
		//adjust the heart heightintervel
		if(DistanceCounter.distance-tempIntervalDistance>55)
		{
			if(heartHeightIntervel> 2.5)
			{
				heartHeightIntervel-= 0.2f;
			}
			tempIntervalDistance=DistanceCounter.distance;
		}
		
		//Generate Collections
		if(Time.time-tempCollectionTime>30)
		{
			DoGenerateCollection();
			tempCollectionTime=Time.time;
		}

		//Generate trifling items
		if(Time.time-tempPropsTime>19)
		{
			if(propsPrefab.Length>0)
			{
				DoGenerateEgg();
			}
			tempPropsTime=Time.time;
		}

		//Generate shield
		if(DistanceCounter.distance-tempShieldDistance>shieldHeightInterel)
		{
			DoGenerateShield();

			// With 4 stages at stage 2 this is 1.6, so the next shield comes up to 1.6 intervals
			// later. Past the last stage it drops to 0.4 of that, clamped to at least 1.
			float progressFactor=levelStage*0.8f;
			if(levelStage>=barrierGeneraterPrefab.Length)
			{
				progressFactor*=0.4f;				//drop the probability of generate shield.
			}
			if(progressFactor<1)
			{
				progressFactor=1;
			}
			// The next shield threshold is absolute distance plus a random gap, not a fixed
			// period.
			tempShieldDistance=DistanceCounter.distance+Random.Range(0,shieldHeightInterel*progressFactor);
		}
		
		//Auto destroy the heart and collection which is out of the screen
		if(heartTsfm!=null)
		{
			// Each spawner keeps only its latest instance, so only that one is culled once it
			// falls fully below the camera's bottom edge.
			if(heartTsfm.position.y<MainCamera.tsfm.position.y-Camera.main.orthographicSize-heartTsfm.lossyScale.y*0.5f)
			{
				Destroy(heartTsfm.gameObject);
			}
		}
		if(collectionTsfm!=null)
		{
			if(collectionTsfm.position.y<MainCamera.tsfm.position.y-Camera.main.orthographicSize-collectionTsfm.lossyScale.y*0.5f)
			{
				Destroy(collectionTsfm.gameObject);
			}
		}
		if(eggTsfm!=null)
		{
			if(eggTsfm.position.y<MainCamera.tsfm.position.y-Camera.main.orthographicSize-eggTsfm.lossyScale.y*0.5f)
			{
				Destroy(eggTsfm.gameObject);
			}
		}
		if(shieldTsfm!=null)
		{
			if(shieldTsfm.position.y<MainCamera.tsfm.position.y-Camera.main.orthographicSize-shieldTsfm.lossyScale.y*0.5f)
			{
				Destroy(shieldTsfm.gameObject);
			}
		}
	}
	
	void GenerateBarrierGenerater()
	{
		// Each call advances one stage until the prefab list is used up. After that each call only
		// raises timeScale.
		if(levelStage<barrierGeneraterPrefab.Length)
		{
			if(barrierGenerater!=null)
			{
				Destroy(barrierGenerater.gameObject);
			}
			Transform tsfm=Instantiate(barrierGeneraterPrefab[levelStage])as Transform;
			barrierGenerater=tsfm.GetComponent("BarrierGenerater")as BarrierGenerater;
			
			// The final stage halves its spawn period once, at creation.
			levelStage+=1;

			if(levelStage==barrierGeneraterPrefab.Length)
			{
				barrierGenerater.duringTime*=0.5f;		//accelerate the barriers generate
			}
		}
		//if have reached maximum level stage, we should increase the barriers aound speed to make the game more interest.
		else
		{
			// Adds 0.02 per barrier cycle and caps at 1.45. This speeds up every Time-based timer
			// in the game, not just barriers.
			Time.timeScale=Time.timeScale+0.02f>=1.45f?1.45f:Time.timeScale+0.02f; //the max timescale is 1.45f
		}
	}
	
	void DoGenerateHeart()
	{
		// Spawns just above the top edge of this object's camera, so the item scrolls into view.
		Vector2 randomPos=new Vector2(Random.Range(leftMinPosX,rightMaxPosX),transform.position.y+camera.orthographicSize+heartPrefab.localScale.y);

		heartTsfm=Instantiate(heartPrefab,new Vector3(randomPos.x,randomPos.y,heartPrefab.position.z),heartPrefab.rotation)as Transform;
	}
	
	void DoGenerateCollection()
	{
		int randomIdx=Random.Range(0,collections.Length);
		if(collections[randomIdx]==null)
		{
			return;
		}

		// A 1 in collectionsProbability chance per 30-second roll. A value of 0 or 1 always
		// spawns.
		if(Random.Range(0,collectionsProbability)==0)
		{
			Vector2 randomPos=new Vector2(Random.Range(leftMinPosX,rightMaxPosX),transform.position.y+camera.orthographicSize+collections[randomIdx].localScale.y);
			
			collectionTsfm=Instantiate(collections[randomIdx],new Vector3(randomPos.x,randomPos.y,collections[randomIdx].position.z),collections[randomIdx].rotation)as Transform;
		}
	}

	void DoGenerateEgg()
	{
		int randomIdx=Random.Range(0,propsPrefab.Length);
		if(propsPrefab[randomIdx]==null)
		{
			return;
		}
		if(Random.Range(0,propsProbability)==0)
		{
			Vector2 randomPos=new Vector2(Random.Range(leftMinPosX,rightMaxPosX),transform.position.y+camera.orthographicSize+propsPrefab[randomIdx].localScale.y);
			
			eggTsfm=Instantiate(propsPrefab[randomIdx],new Vector3(randomPos.x,randomPos.y,propsPrefab[randomIdx].position.z),propsPrefab[randomIdx].rotation)as Transform;
		}
	}

	/// <summary>
	/// Generates the shield,which have the invincible ability..
	/// </summary>
	void DoGenerateShield()
	{
		if(shieldPrefab==null)
		{
			return;
		}

		// progressFactor is computed here but never changes the spawn chance below.
		int progressFactor=(int)(levelStage*0.7f);
		if(levelStage>=barrierGeneraterPrefab.Length-1)
		{
			progressFactor=(int)(progressFactor*0.4f);
		}
		if(progressFactor<1)
		{
			progressFactor=1;
		}
		// A 1 in shieldProbability chance, so not every distance threshold yields a shield.
		if(Random.Range(0,shieldProbability)==0)
		{
			Vector2 randomPos=new Vector2(Random.Range(leftMinPosX,rightMaxPosX),transform.position.y+camera.orthographicSize+shieldPrefab.localScale.y);
			
			shieldTsfm=Instantiate(shieldPrefab,new Vector3(randomPos.x,randomPos.y,shieldPrefab.position.z),shieldPrefab.rotation)as Transform;
		}
	}
}
