/*
 * Drives a skill object that starts at the hero's position and, after a 0.2 second hold, zigzags
 * upward between inset horizontal limits. When it reaches 80% of the screen height, it glides back
 * down toward a screen edge at the hero's original height and destroys itself there. Start also
 * spawns a separate water object from waterPrefab. DoWater runs first in every Update: it raises
 * the water while the object climbs, lowers it once a return state begins, and scrolls the water's
 * children sideways in a loop. OnDestroy removes the water together with the object.
 */
using UnityEngine;
/// <summary>
/// ュ笺拿.
/// </summary>
public class SkillDurk : MonoBehaviour {
	
	public enum BeDurkState
	{
		ToUp = 0,
		ToLeft,
		ToRight,
		ToDown,
		ToBackLeft,
		ToBackRight
	}

	/// <summary>
	/// 抓鲨拿场鳆取
	/// </summary>
	private BeDurkState state;
	/// <summary>
	/// 抓鲨拿ら姜超拿ノ
	/// </summary>
	private float rightMaxPosX;
	/// <summary>
	/// 抓鲨拿ら姜超拿ノ
	/// </summary>
	private float leftMinPosX;
	/// <summary>
	/// 抓鲨拿W程基
	/// </summary>
	private int upMaxPosY;
	/// <summary>
	/// 抓鲨拿琑s缗s程
	/// </summary>
	private Transform water;
	/// <summary>
	/// 抓鲨拿琑場鳆取
	/// </summary>
	private BeDurkState waterState;
	/// <summary>
	/// 抓鲨拿琑s幡市
	/// </summary>
	private Vector2 waterSpeed;
	
	/// <summary>
	/// Holds the time Start ran; Update compares against it to hold the state machine for 0.2
	/// seconds.
	/// </summary>
	private float tempTime;
	/// <summary>
	/// 赣抓鲨拿超拿
	/// </summary>
	public Vector2 moveSpeed = Vector2.zero;
	/// <summary>
	/// 抓鲨拿琑s缗ownsナ
	/// </summary>
	public Transform waterPrefab;
	/// <summary>
	///  抓鲨拿方━程姒┧tsfm程
	/// </summary>
	private Transform tsfm;
	
	void Start () {

		tsfm = transform;

		tempTime = Time.time;
	
		tsfm.position = new Vector3(Hero.hero.tsfm.position.x,Hero.hero.tsfm.position.y,tsfm.position.z);
		
		// The limits are inset by a fixed 1.5 world units before aspect scaling, e.g. hero right
		// limit 10 with aspectScale 1 gives 8.5.
		rightMaxPosX =  (Hero.hero.rightMaxPosX - 1.5f) * MainCamera.aspectScale ;
		leftMinPosX  = (Hero.hero.leftMinPosX + 1.5f) * MainCamera.aspectScale;
		// This is a screen-pixel height, truncated to int, and is converted to world y wherever it
		// is compared; e.g. 1080 pixels gives 864.
		upMaxPosY    = (int)(Screen.height * 0.8f);
		
		InitState();
		
		for(int i=0; i<tsfm.childCount; i++) {
			Transform child = tsfm.GetChild(i);
			// The loop stops at the first child without an emitter, so only emitter children that
			// come before any other child get the hero's speed added to their particles.
			if(child.particleEmitter == null) break;
			child.particleEmitter.worldVelocity +=  new Vector3(0,Hero.hero.moveSpeed,0.1f);
		}
		
		// Screen x 0 is the left edge, so the water appears at the left edge at the hero's
		// original height, keeping the prefab's own z.
		Vector2 desv2 = Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY));

		water = Instantiate(waterPrefab,new Vector3(desv2.x,desv2.y,waterPrefab.position.z),waterPrefab.rotation)as Transform;
		// The water's vertical speed is three times the object's climb speed, e.g. moveSpeed.y 2
		// gives 6. waterState is not set in Start, so it starts at its default ToUp (0) and the
		// water rises first.
		waterSpeed = new Vector2(8 ,moveSpeed.y*3);
	}
		
	
	void  Update () {
		DoWater();
		tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
		// The water and the scroll drift keep running during the first 0.2 seconds; only the state
		// machine below waits.
		if(Time.time - tempTime  <0.2f) return;
		switch (state)
		{
			case BeDurkState.ToUp:
				Hero.hero.tsfm.Translate(Vector3.down * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
				tsfm.Translate(Vector3.down * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
				
				float desy = Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY)).y;
		
				if(Hero.hero.tsfm.position.y <= desy) {
					
					if(Hero.hero.tsfm.position.x < 0)
						state = BeDurkState.ToRight;
					
					if(Hero.hero.tsfm.position.x > 0)
						state = BeDurkState.ToLeft;
					
				}
				break;
			case BeDurkState.ToRight:				
				// ToRight applies moveSpeed as given, and ToLeft negates only x, so both
				// directions climb at moveSpeed.y while the object zigzags.
				tsfm.Translate(moveSpeed * Time.deltaTime,Space.World);
				
				if (tsfm.position.x >= rightMaxPosX )	
				{
					state =  BeDurkState.ToLeft;
				}
				
				// This test runs after the edge test, so if both trigger in the same frame the
				// return state wins over the direction flip.
				if(tsfm.position.y >= Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,upMaxPosY)).y)
				{
					state = BeDurkState.ToBackRight;
				}
				
				break;
			case BeDurkState.ToLeft:				
				tsfm.Translate(new Vector2(-moveSpeed.x,moveSpeed.y) * Time.deltaTime,Space.World);
				
				if (tsfm.position.x <= leftMinPosX  )
				{	
					state = BeDurkState.ToRight;
				}
				
				if(tsfm.position.y >= Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,upMaxPosY)).y)
				{
					state = BeDurkState.ToBackLeft;
				}
				
				break;
			 
			case BeDurkState.ToBackLeft:
				Vector2 desLeft = new Vector2(Hero.hero.leftMinPosX,Camera.main.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY)).y);
				// MoveTowards limits each step to 3 × moveSpeed.y per second and never overshoots,
				// so the object settles exactly on the target point.
				Vector2 mvToLeft = Vector2.MoveTowards(tsfm.position,desLeft,moveSpeed.y*3*Time.deltaTime);
				tsfm.position = new Vector3(mvToLeft.x,mvToLeft.y,tsfm.position.z);
				
				// Destruction needs both the hero's unscaled x limit and the original height to be
				// reached. Because MoveTowards ends exactly on that point, both tests eventually
				// pass.
				if(tsfm.position.x <= Hero.hero.leftMinPosX)
				{
					
					if(tsfm.position.y <= Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY)).y )
					{
						Destroy(gameObject);
					}
				}
				break;
				
			case BeDurkState.ToBackRight:
				Vector2 desRight = new Vector2(Hero.hero.rightMaxPosX,Camera.main.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY)).y);
				Vector2 mvToRight = Vector2.MoveTowards(tsfm.position,desRight,moveSpeed.y*3*Time.deltaTime);
				tsfm.position = new Vector3(mvToRight.x,mvToRight.y,tsfm.position.z);
				
				if(tsfm.position.x >= Hero.hero.rightMaxPosX)
				{
					if(tsfm.position.y <= Camera.mainCamera.ScreenToWorldPoint(new Vector2(0,Hero.hero.originalPosY)).y)
					{
						Destroy(gameObject);
					}
				}
				break;
		}

	}
	
	/// <summary>
	/// 抓鲨拿琑s方
	/// </summary>
	void DoWater()
	{
		if(water == null) return;
		water.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime,Space.World);
		switch (waterState)
		{
			case BeDurkState.ToUp:
				// The water rises only while it is below 1.6 × upMaxPosY in screen pixels, e.g.
				// 864 × 1.6 = 1382.4, which is above the top of a 1080-pixel screen.
				if(water.position.y < Camera.mainCamera.ScreenToWorldPoint( new Vector2(0,upMaxPosY* 1.6f)).y)
					water.Translate(Vector3.up * waterSpeed.y * Time.deltaTime,Space.World);
				
				// Once the object starts its return, the water falls at 1.5 times its rise speed
				// with no lower bound; it is removed only in OnDestroy.
				if(state == BeDurkState.ToBackLeft || state == BeDurkState.ToBackRight)
					waterState = BeDurkState.ToDown;	
				
				break;
			case BeDurkState.ToDown:
				water.Translate(Vector3.down * waterSpeed.y * 1.5f * Time.deltaTime,Space.World);
				break;
			default:
				break;
		}
		
		for(int i=0;i<water.childCount;i++)
		{
			GameObject waterChild = water.GetChild(i).gameObject;
			waterChild.transform.Translate(Vector3.right* waterSpeed.y * Time.deltaTime,Space.World);
			// A child that passes 1.5 screen widths is moved left by twice the x of
			// Common.GetwScreenSize(), so the children scroll as a repeating strip.
			if(waterChild.transform.position.x >=Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width*1.5f,0)).x)
				waterChild.transform.position +=new Vector3(-Common.GetwScreenSize().x*2,0,0);
		}
	}

	/// <summary>
	/// 场鳆取
	/// </summary>
	void InitState()
	{
		if (Hero.hero.tsfm.lossyScale.x < 0)
		{	
			state = BeDurkState.ToRight;
		}
		else 
		{
			state = BeDurkState.ToLeft;
		}
	}
	void OnDestroy()
	{
		// The water was created by Instantiate with no parent, so it does not go away with this
		// object and has to be destroyed here.
		if(water != null)
			Destroy(water.gameObject);
	}
}
