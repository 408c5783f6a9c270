/*
 * Bridges to native leaderboard and achievement functions linked in through
 * DllImport("__Internal"), keeping login and submission status in static ints. InitGamecenter and
 * SubmitScore start a native request, set its status to ready and add a GameCenter component to
 * the given object. That component's Update polls the native status each frame and removes itself
 * once login succeeds or a score submission finishes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GameCenter : MonoBehaviour {
	
	[DllImport("__Internal")]
	private static extern void U3D_Init_GameCenter();
	
	[DllImport("__Internal")]
	private static extern int U3D_Get_Authentication_State();
	
	[DllImport("__Internal")]
	private static extern void U3D_Submit_Score(int score,string leaderboard_name);
	
	[DllImport("__Internal")]
	private static extern void U3D_Show_LeaderBoard(string leaderboardname);
	
	[DllImport("__Internal")]
    private static extern void U3D_Submit_Achievement(string achievement);
	
	[DllImport("__Internal")]
	private static extern void U3D_Show_Achievement();
	
	[DllImport("__Internal")]
	private static extern int U3D_Get_Submit_Score_State();
	
	[DllImport("__Internal")]
	private static extern int U3D_Get_Submit_Achievement_State();
	
	
	public string curSubmitAchievement;
	
	public static string versionSubfix = "_HD";
	public static string[] LEADER_BOARD_NAME = new string[]{"Night_HD","Mechanic_HD","Dream_HD"};
	
	public static string[] ACHIEVEMENTS_NAME = new string[]{"RabbitCupHD","SheepCupHD","SnakeCupHD","CockCupHD","HorseCupHD","BovineCupHD","LoongCupHD"};
	
	public static int AUTHENTICATION_STATE_READY = 0;
	public static int AUTHENTICATION_STATE_ERROR = 1;
	public static int AUTHENTICATION_STATE_SUCCESS = 2;
	
	public static int SUBMIT_SCORE_STATE_NONE = -1;
	public static int SUBMIT_SCORE_STATE_READY = 0;
	public static int SUBMIT_SCORE_STATE_ERROR = 1;
	public static int SUBMIT_SCORE_STATE_SUCCESS = 2;
	
	public static int SUBMIT_ACHIEVEMENT_STATE_NONE = -1;
	public static int SUBMIT_ACHIEVEMENT_STATE_READY = 0;
	public static int SUBMIT_ACHIEVEMENT_STATE_ERROR = 1;
	public static int SUBMIT_ACHIEVEMENT_STATE_SUCCESS = 2;
	
	
	
	/// <summary>
	/// The NONE value (-1) means no request was made, so Update polls only requests that were
	/// actually started.
	/// </summary>
	public static int Authentication_Result = AUTHENTICATION_STATE_READY;
	public static int Submit_Score_Result = SUBMIT_SCORE_STATE_NONE;
	public static int Submit_Achievement_Result = SUBMIT_ACHIEVEMENT_STATE_NONE;

	
	void Start () {
	}
	
	void Update () {
		if(Authentication_Result == AUTHENTICATION_STATE_READY){
			// Polling repeats every frame while the native side still reports the ready state.
			Authentication_Result = U3D_Get_Authentication_State();
			
			if(Authentication_Result == AUTHENTICATION_STATE_SUCCESS){
				Debug.Log("UNITY3D: Authentication_Result has success !!");
				// Destroy takes effect at the end of the frame, so the score and achievement
				// checks below still run this frame.
				Destroy(this);
			}
		}
		
		if(Authentication_Result == AUTHENTICATION_STATE_SUCCESS 
			&& Submit_Score_Result == SUBMIT_SCORE_STATE_READY){
			
			Submit_Score_Result = U3D_Get_Submit_Score_State();
			
			if(Submit_Score_Result == SUBMIT_SCORE_STATE_SUCCESS){
				Debug.Log("UNITY3D: Submit_Score_Result Success !!");
				Destroy(this);
			}
			else if(Submit_Score_Result == SUBMIT_SCORE_STATE_ERROR){
				Debug.Log("UNITY3D: Submit_Score_Result ERROR !!");
				Destroy(this);
			}
		}
		
		if(Authentication_Result == AUTHENTICATION_STATE_SUCCESS 
			&& Submit_Achievement_Result == SUBMIT_ACHIEVEMENT_STATE_READY){
			// Achievement results are only logged; this branch never removes the component.
			Submit_Achievement_Result = U3D_Get_Submit_Achievement_State();
			
			if(Submit_Achievement_Result == SUBMIT_ACHIEVEMENT_STATE_SUCCESS){
				Debug.Log("UNITY3D: Submit_Achievement_Result Success !!");
			}
			else if(Submit_Achievement_Result == SUBMIT_ACHIEVEMENT_STATE_ERROR){
				Debug.Log("UNITY3D: Submit_Achievement_Result ERROR !!");
			}
		}
	}
	
	public static void InitGamecenter(GameObject obj){
		// Starts a login only when none has succeeded. A failed login can be retried, and the flag
		// is reset so Update polls again.
		if(Authentication_Result == AUTHENTICATION_STATE_READY 
			|| Authentication_Result == AUTHENTICATION_STATE_ERROR){
				
			Authentication_Result = AUTHENTICATION_STATE_READY;
			U3D_Init_GameCenter();
			obj.AddComponent("GameCenter");
			Debug.Log("UNITY3D: Authentication_Result Waiting....");
		}
	}
	
	public static void ShowLeaderBoard(string leaderboardname){
		if(Authentication_Result == AUTHENTICATION_STATE_SUCCESS){
			
			U3D_Show_LeaderBoard(leaderboardname);
		}
	}
	
	public static void SubmitScore(GameObject obj,int score,string leaderboardname){
		if(Authentication_Result == AUTHENTICATION_STATE_SUCCESS){
			
			Submit_Score_Result = SUBMIT_SCORE_STATE_READY;
			U3D_Submit_Score(score,leaderboardname);
			
			obj.AddComponent("GameCenter");
		}
	}
	
	public static void ShowAchievement(){
		if(Authentication_Result == AUTHENTICATION_STATE_SUCCESS){
			
			foreach(string s in ACHIEVEMENTS_NAME){
				// Achievements that SubmitAchievement saved as 1 while logged out are sent again
				// here before the list is shown.
				int at = PlayerPrefs.GetInt(s);
				
				if(at == 1){
					SubmitAchievement(s);
				}
			}
			
			U3D_Show_Achievement();
		}
	}
	
	public static void SubmitAchievement(string achieve){
		
		// Saved before the login check, so the achievement is kept locally even when it cannot be
		// sent yet.
		PlayerPrefs.SetInt(achieve,1);
		
		if(Authentication_Result == AUTHENTICATION_STATE_SUCCESS){
			
			Submit_Achievement_Result = SUBMIT_ACHIEVEMENT_STATE_READY;
			U3D_Submit_Achievement(achieve);
		}
	}
}
