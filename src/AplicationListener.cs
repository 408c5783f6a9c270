/*
 * Plays the background track on load, opens the pause menu when the app is paused mid-game, and
 * polls the hero's state each frame to mute the music while invincible and to show the game-over
 * screen on death.
 */
using UnityEngine;
using System.Collections;

public class AplicationListener : MonoBehaviour {
	
	public Transform pauseMenuPrefab;
	public Transform gameOverPrefab;
	public AudioSource bgSound;
	
	void Awake(){
		bgSound.Play();
	}
	
	/// <summary>
	/// Skipped when timeScale is already 0, so pausing while a menu has stopped time does not open
	/// a second menu.
	/// </summary>
	void OnApplicationPause(){
		if(Time.timeScale != 0f && pauseMenuPrefab != null && MainCamera.tsfm != null){
			Instantiate(pauseMenuPrefab,MainCamera.tsfm.position + new Vector3(0,0,5),pauseMenuPrefab.rotation);
		}
	}
	
	IEnumerator Start () {
		while(true){
			if(Hero.hero.moveState == Hero.MoveState.Dead){
				DoGameOver();
			}
			else if(Hero.hero.moveState == Hero.MoveState.Invincible){
				if(bgSound.isPlaying){
					bgSound.volume = 0;
				}
			}
			else if(bgSound.volume == 0f && Time.timeScale != 0f){
				bgSound.volume = 1;
			}
			
			yield return null;
		}
	}
	
	void DoGameOver(){
		Vector3 pos = new Vector3(MainCamera.tsfm.position.x,MainCamera.tsfm.position.y,-5);
		Instantiate(gameOverPrefab,pos,gameOverPrefab.rotation);
		// Leaving Dead stops the Start loop from spawning another game-over screen next frame, and
		// the Invincible branch then mutes the music.
		Hero.hero.moveState = Hero.MoveState.Invincible;
	}
}
