/*
 * Waits until the object drops below the top of the screen, then spawns one instance of every
 * NotePrefab slightly in front of it. After that it repeats the spawn every 3 seconds.
 */
using UnityEngine;

/// <summary>
/// The radio which have some note around
/// </summary>
public class Radio : MonoBehaviour 
{
	private float tempTime;
	private int state=0;						// 0 wait screen 1 generate note 2 wait emit offer
	private GameObject[] note;

	public GameObject[] NotePrefab;

	void Start()
	{
		tempTime=Time.time;
		note=new GameObject[NotePrefab.Length];
	}

	void Update() 
	{
		switch(state)
		{
		case 0:
			if(transform.position.y<Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height)).y)
			{
				state=1;
			}
			break;
		case 1:
			for(int i=0;i<NotePrefab.Length;i++)
			{
				// Each round overwrites the array, so it holds only the latest batch of notes.
				note[i] =Instantiate(NotePrefab[i],transform.position-new Vector3(0,0,0.1f),NotePrefab[i].transform.rotation)as GameObject;
				Transform tsfm=note[i].transform;
				// The flip reads each note's Move component, so every note prefab needs one.
				if(tsfm.position.x>0)
				{
					//note always fly to center
					(note[i].GetComponent("Move")as Move).moveSpeed.x=-(note[i].GetComponent("Move")as Move).moveSpeed.x;
					tsfm.localScale=new Vector3(-tsfm.localScale.x,tsfm.localScale.y,tsfm.localScale.z);
				}
			}
			state=2;
			tempTime=Time.time;
			break;
		case 2:
			if(Time.time-tempTime>3)
			{
				state=1;
				tempTime=Time.time;
			}
			break;
		}
	}
}
