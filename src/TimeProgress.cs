/*
 * Shows a level's cooldown as a bar equal to 1 minus LevelCountDown.progressValue[index]. It
 * disables the parent load button while the bar is above 0 and re-enables the button once it
 * reaches 0.
 */
using UnityEngine;

public class TimeProgress : MonoBehaviour 
{
	UIProgressBar progress;
	UIBtnLoadScene btnLoadScene;
	
	public int index;
	
	/// <summary>
	/// Components are fetched on each enable; the parent must carry a UIBtnLoadScene.
	/// </summary>
	void OnEnable () 
	{
	 	progress 	 = (UIProgressBar)GetComponent("UIProgressBar");
		progress.Value 	 = 1 - LevelCountDown.progressValue[index];
		
		btnLoadScene 	 = (UIBtnLoadScene)transform.parent.GetComponent("UIBtnLoadScene");
		
		if (progress.Value > 0)
		{
			btnLoadScene.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}
	
	void FixedUpdate () 
	{
		progress.Value = 1 - LevelCountDown.progressValue[index];
		// Only switches from DISABLED back to NORMAL; disabling happens only in OnEnable.
		if (progress.Value <= 0 && btnLoadScene.controlState==UIButton.CONTROL_STATE.DISABLED)
		{
			btnLoadScene.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}
}
