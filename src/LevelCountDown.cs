using UnityEngine;
using System.Collections;

/// <summary>
/// Records the global game progress,important data need save to local level
/// </summary>
public class LevelCountDown : MonoBehaviour
{
    /// <summary>
    /// These statics share their length of 2 with duringTime, which the inspector must also size to
    /// 2.
    /// </summary>
    public static bool[] isTimeOK = new bool[2];						//if true ,means the time has arrive to a point
	public static float[] progressValue=new float[2];
	public static float[] realTimeOffset=new float[2];
    public float[] duringTime = new float[2];							//the time design to a point
    
	void Awake()
    {
		InitPlayerData();

		//this object cann't be destroyed
		DontDestroyOnLoad(gameObject);
    }
	
	//let the sth runs first than Start() and Awake() because it have use for dheck data
	void InitPlayerData()
	{
		if(!PlayerPrefs.HasKey("heartCount"))
		{
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
		}
		else
		{
			// A saved value overrides the hero's default heart count. Otherwise the default is
			// stored.
			Hero.heartCounter=PlayerPrefs.GetInt("heartCount");
		}
		if(!PlayerPrefs.HasKey("distanceCountLevelDream"))
		{
			PlayerPrefs.SetInt("distanceCountLevelDream",0);
		}
		if(!PlayerPrefs.HasKey("distanceCountLevelMachine"))
		{
			PlayerPrefs.SetInt("distanceCountLevelMachine",0);
		}
		if(!PlayerPrefs.HasKey("distanceCountLevelPink"))
		{
			PlayerPrefs.SetInt("distanceCountLevelPink",0);
		}
		if(!PlayerPrefs.HasKey("SoundVolume"))
		{
			PlayerPrefs.SetFloat("SoundVolume",1f);
		}
		else
		{
			AudioListener.volume=PlayerPrefs.GetFloat("SoundVolume");
		}
		
		//check the save time progress
		for(int i=0;i<realTimeOffset.Length;i++)
		{
			if(!PlayerPrefs.HasKey("progressValue"+i))
			{
				// With no save, the offset is -duringTime, so progress starts full (1.0).
				realTimeOffset[i]=-duringTime[i];
			}
			else
			{
				float progress=PlayerPrefs.GetFloat("progressValue"+i);
				float timeProgress=progress*duringTime[i];
				// Shifts the origin back so the saved fraction resumes. For example, 0.5 of a 600
				// second duration gives an offset of -300.
				realTimeOffset[i]=-timeProgress;
			}
		}
	}
	
    IEnumerator Start()
    {
        float[] timeProgress = new float[2];
        while (true)
        {
            for (int i = 0; i < realTimeOffset.Length; i++)
            {
                if (isTimeOK[i] == true)
                {
                    continue;
                }
                // The offset is measured against realtime since startup, so timeScale and pauses
                // do not slow it.
                timeProgress[i]=Time.realtimeSinceStartup-realTimeOffset[i];
				
				progressValue[i]=timeProgress[i]/duringTime[i];
				// The value is written to PlayerPrefs every frame until this timer completes.
				PlayerPrefs.SetFloat("progressValue"+i,progressValue[i]);
				
                if (timeProgress[i] >= duringTime[i])
                {
                    isTimeOK[i] = true;
                    // Once reached, this slot stops updating until isTimeOK is reset elsewhere.
                    realTimeOffset[i] =Time.realtimeSinceStartup;
                }
            }

            yield return null;
        }
    }
}
