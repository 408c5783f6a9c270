/*
 * Options handles the settings panel. It includes a sound toggle that mutes or restores the
 * AudioListener and saves the volume, a one-time share reward, and buttons that open external
 * pages.
 */
using UnityEngine;

public class Options : MonoBehaviour 
{
	public UIStateToggleBtn btnSound;
	
	void Start()
	{
		// Toggle state 1 shows sound as off; this syncs the button with a muted listener.
		if (AudioListener.volume == 0)
		{
			btnSound.SetState(1);
		}
	}
	
	public void RecieveShareResult(string result)
	{
		switch (result)
		{
		case "true":
			// Only the result "true" counts. The presence of "HasShared" marks the reward as
			// given, so the 20 hearts are granted once.
			if (!PlayerPrefs.HasKey("HasShared"))
			{
				Hero.heartCounter += 20;
				PlayerPrefs.SetInt("heartCount", Hero.heartCounter);
				PlayerPrefs.SetString("HasShared", true.ToString());
			}
			break;
		}
	}
	
	void DoBtnSounds()
	{
		if (AudioListener.volume != 0)
		{
			AudioListener.volume = 0;
			btnSound.SetState(1);
		}
		else
		{
			AudioListener.volume = 1;
			btnSound.SetState(0);
		}
		
		// Saved after each toggle as either 0 or 1.
		PlayerPrefs.SetFloat("SoundVolume", AudioListener.volume);
	}
	
	void DoBtnMoregame()
	{
		Application.OpenURL("http://www.gamestudio.example/moregames/");
	}
	
	void DoBtnFaceBook()
	{
		Application.OpenURL("http://www.facebook.com/pages/GameStudio/000000000000000");
	}
	
	void DoBtnSinaWeiBo()
	{
		Application.OpenURL("http://weibo.com/gamestudio");
	}
	
	void DoTwiter()
	{
		Application.OpenURL("http://twitter.com/GameStudio");
	}
	
	void DestroyMySelf()
	{
		Destroy(gameObject);
	}
	
	void SetUnActivity()
	{
		gameObject.SetActiveRecursively(false);
	}
}
