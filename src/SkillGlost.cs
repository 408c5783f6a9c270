using UnityEngine;

/// <summary>
/// ュ笺拿ゑ.
/// </summary>
public class SkillGlost : MonoBehaviour {
	
	private enum BeGlostState
	{
		ToUp = 0,
		ToLeft,
		ToRight,
		ToDown,
		ToBackLeft,
		ToBackRight
	}
	
	private BeGlostState state;

	public Vector2 moveSpeed = Vector2.zero;
	
	public Transform[] feather;
	
	private Transform tsfm;
	

	void Start () {
		tsfm = transform;
		Vector2 screenBottom = Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width*0.5f,0));
		// Placing the centre half the object's world height below the bottom edge puts its top
		// edge right at the bottom of the screen.
		tsfm.position = new Vector3(0,screenBottom.y - tsfm.lossyScale.y*0.5f,tsfm.position.z);
		state = BeGlostState.ToDown;
		for(int i=0; i<feather.Length; ++i)
		{
			feather[i].particleEmitter.worldVelocity +=  new Vector3(0,Hero.hero.moveSpeed,0);
		}
	}
	
	void  Update () {
		tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
		tsfm.Translate(moveSpeed * Time.deltaTime,Space.World);
		switch (state)
		{
		case BeGlostState.ToDown:
			Hero.hero.tsfm.Translate(Vector3.down * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
			
			if( Hero.hero.tsfm.position.y <= Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,0)).y )
			{
				state =  BeGlostState.ToUp;
			}
			
			// Together with the move at the top of Update, this makes the object travel at twice
			// moveSpeed while the hero is being pulled down.
			tsfm.Translate(moveSpeed * Time.deltaTime,Space.World);
			
			break;
		case BeGlostState.ToUp:	
			if(tsfm.position.y >Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height)).y)
			Destroy(gameObject);
			break;
		}
	}
}
