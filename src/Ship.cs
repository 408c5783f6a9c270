/*
 * Flies a ship across the screen and drops one bonuts prefab partway. Once in view, it climbs at
 * the hero speed read in Start and drifts sideways. It spawns the bonus once it is within 40% of
 * the screen right edge's absolute world x. It keeps flying until lifeTime runs out.
 */
using UnityEngine;

/// <summary>
/// The ship which generate props,such as heart
/// </summary>
public class Ship : MonoBehaviour 
{
	private int state=0;				//emit point of time 0:left border 1:left2 point 2:middle point 3:right border
	private float heroSpeed=10;
	private float tempTime;
	private Transform tsfm;

	public GameObject bonutsPrefab;
	public float moveSpeed;				//set the moveSpeed
	public float lifeTime;				//the ship lifeTime

	void Start()
	{
		tsfm=transform;
		tempTime=Time.time;
		heroSpeed=Hero.hero.moveSpeed;
		// Ships starting right of centre move left. The aspectScale multiply comes after this and
		// keeps the sign.
		if(tsfm.position.x>0)moveSpeed=-moveSpeed;

		moveSpeed*=MainCamera.aspectScale;
	}
	
	void Update() 
	{
		switch(state)
		{
		case 0:
			if(tsfm.position.y<(Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height)).y-tsfm.lossyScale.y*0.4f))
			{
				state++;
			}
			break;
		case 1:
			tsfm.Translate(Vector2.up*heroSpeed*Time.deltaTime);
			tsfm.Translate(new Vector3(moveSpeed,0,0)*Time.deltaTime);
			if(Mathf.Abs(tsfm.position.x)<Mathf.Abs(Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,0)).x)*0.4f)
			{
				state++;
			}
			break;
		case 2:
			tsfm.Translate(Vector2.up*heroSpeed*Time.deltaTime);
			tsfm.Translate(new Vector3(moveSpeed,0,0)*Time.deltaTime);
			
			GameObject tempBonuts=Instantiate(bonutsPrefab,tsfm.position+new Vector3(0,0,-0.1f),bonutsPrefab.transform.rotation)as GameObject;
			//props lopen alone oppsite way
			if(Mathf.Sign(moveSpeed)>=0)
			{
				Move tempMove=tempBonuts.GetComponent("Move")as Move;
				tempMove.moveSpeed=new Vector2(-tempMove.moveSpeed.x,tempMove.moveSpeed.y);
			}
			state++;
			break;
		case 3:
			tsfm.Translate(Vector2.up*heroSpeed*Time.deltaTime);
			tsfm.Translate(new Vector3(moveSpeed,0,0)*Time.deltaTime);
			break;
		}

		// This check runs in every state, so a ship that never enters view is still destroyed
		// lifeTime seconds after Start.
		if(Time.time-tempTime>=lifeTime)
		{
			Destroy(gameObject);
		}
	}
}
