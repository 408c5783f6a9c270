/*
 * Moves an object in a path that starts at the hero's position. It slides sideways to an inset
 * edge limit, rises at moveSpeedY until it is above the screen, then reappears at the mirrored x,
 * flipped, and falls until it is below the hero's original height, where it destroys itself. Start
 * dims the main camera's light to 20% and saves the old intensity so that OnDestroy can restore
 * it. DoBigLightning runs first in every Update, keeping one bigLightningPrefab instance drifting
 * with the scroll and switching it between two renderers on a 0.4 second cycle.
 */
using UnityEngine;

/// <summary>
/// ュ笺拿椁.
/// </summary>
public class SkillLightning : MonoBehaviour {
	
	private float tempTime;
	
	private float tempTime2;
	/// <summary>
	/// 蚰场鳆取嗳
	/// </summary>
	private SkillDurk.BeDurkState state;
	/// <summary>
	///  蚰ら姜超拿ノ基
	/// </summary>
	private float rightMaxPosX;
	/// <summary>
	///  洒ら姜超拿ノ基
	/// </summary>
	private float leftMinPosX;
	
	
	private Transform bigLightning;
	
		
	public float moveSpeedY;
	
	/// <summary>
	/// 抓鲨拿i
	/// </summary>
	public Transform bigLightningPrefab;
	/// <summary>
	/// 蚰矗　
	/// </summary>
	private Transform tsfm;
	private float lightIntensity = 0.4f;
	
	void Start () {
		tsfm = transform;
		tsfm.position = new Vector3(Hero.hero.tsfm.position.x,Hero.hero.tsfm.position.y,tsfm.position.z);
		rightMaxPosX = (Hero.hero.rightMaxPosX - tsfm.lossyScale.x * 0.35f) * MainCamera.aspectScale ;
		// Each limit is pulled inward by 35% of the object's world width and then aspect-scaled,
		// e.g. limit 10, width 2, aspectScale 1 gives 9.3.
		leftMinPosX = (Hero.hero.leftMinPosX  + tsfm.lossyScale.x * 0.35f) * MainCamera.aspectScale;
		if (Hero.hero.tsfm.lossyScale.x < 0)
		{	
			SetState(SkillDurk.BeDurkState.ToRight);
		}
		else 
		{
			SetState(SkillDurk.BeDurkState.ToLeft);
		}
		
		lightIntensity = Camera.mainCamera.gameObject.light.intensity;
		// The saved value is read before dimming, e.g. an intensity of 1 becomes 0.2 here and is
		// set back to 1 on destroy.
		Camera.mainCamera.gameObject.light.intensity *= 0.2f;
		
	}
	
	void Update () 
	{
		DoBigLightning();
		tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
		switch (state)
		{
			case SkillDurk.BeDurkState.ToUp:			
				tsfm.Translate(Vector3.up * moveSpeedY * Time.deltaTime,Space.World);
				if (tsfm.position.y>Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height*1.1f,0)).y)
				{
					SetState(SkillDurk.BeDurkState.ToDown);
				}
				break;
			case SkillDurk.BeDurkState.ToDown:		
				tsfm.Translate(Vector3.down * moveSpeedY * Time.deltaTime,Space.World);
				if (tsfm.position.y<Camera.main.ScreenToWorldPoint(new Vector3(0,Hero.hero.originalPosY,0)).y)
				{
					Destroy(gameObject);
				}
				break;
			case SkillDurk.BeDurkState.ToRight:			
				// The sideways pass runs at 2.2 times moveSpeedY, faster than the vertical phases.
				tsfm.Translate(Vector3.right * moveSpeedY * 2.2f * Time.deltaTime,Space.World);
				if (tsfm.position.x >= rightMaxPosX)
				{
					SetState (SkillDurk.BeDurkState.ToUp);
				}
				break;
			case SkillDurk.BeDurkState.ToLeft:				
				tsfm.Translate(Vector3.left * moveSpeedY * 2.2f * Time.deltaTime,Space.World);
				if (tsfm.position.x <= leftMinPosX)
				{
					SetState (SkillDurk.BeDurkState.ToUp);
				}
				break;
		}
	}
	
	/// <summary>
	/// ゅΘ芳SkillDurk.BeDurkState荞莅━
	/// </summary>
	/// <param name='nState'>
	/// State.
	/// </param>
	void SetState(SkillDurk.BeDurkState nState)
	{
		state = nState;
		switch (state)
		{
			case SkillDurk.BeDurkState.ToUp:
				break;
			case SkillDurk.BeDurkState.ToDown:
				// The fall starts at the mirrored x with both scale axes negated, so the object
				// comes down on the other side flipped.
				tsfm.position = new Vector3(-tsfm.position.x,tsfm.position.y,tsfm.position.z);
				tsfm.localScale =  new Vector3(-tsfm.localScale.x,-tsfm.localScale.y,tsfm.localScale.z);
				break;
			case SkillDurk.BeDurkState.ToRight:
				// Only a rightward pass forces the y scale negative; ToLeft leaves the prefab's
				// scale as it is.
				tsfm.localScale = new Vector3(tsfm.localScale.x,-Mathf.Abs(tsfm.localScale.y),tsfm.localScale.z);
				break;
			case SkillDurk.BeDurkState.ToLeft:		
				break;
		}
	}
	
	private void DoBigLightning()
	{
		if(bigLightning == null)
		{	
			// On the first call the instance is made at the camera's x and y, 0.1 behind this
			// object in z, and is given this frame's scroll drift.
			bigLightning = Instantiate(bigLightningPrefab,new Vector3(MainCamera.tsfm.position.x,MainCamera.tsfm.position.y,tsfm.position.z+0.1f),bigLightningPrefab.rotation)as Transform;
			bigLightning.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
		}
		else
		{
			bigLightning.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
			
			// tempTime2 starts at 0, so the first offsets equal Time.time. Offsets from 0.2 up to
			// 0.4 show the root renderer and hide child 0, because the second test runs after the
			// first. At 0.4 or more, child 0 is shown and the timer resets. Below 0.2 nothing
			// changes, so the visible renderer alternates about every 0.2 seconds.
			float offset = Time.time - tempTime2;
			if(offset >0.2f)
			{
				bigLightning.renderer.enabled = false;
				bigLightning.GetChild(0).renderer.enabled =true ;
			}
			if(offset >=0.2f && offset <0.4f)
			{	
				bigLightning.renderer.enabled = true;
				bigLightning.GetChild(0).renderer.enabled =false ;
			}
			if(offset >=0.4)
			{
				tempTime2 = Time.time;
			}
			
		}
	}
	
	void OnDestroy()
	{
		// During a level load the camera and the bigLightning instance are not touched.
		if(Application.isLoadingLevel)
			return;
		Camera.mainCamera.gameObject.light.intensity = lightIntensity;
		if(bigLightning !=null)
			Destroy(bigLightning.gameObject);
	}
}
