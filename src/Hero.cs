/*
 * Hero drives the player character through a small state machine held in moveState. After a
 * one-second hold it climbs upward at moveSpeed every frame, and a tap sends it sliding to the
 * opposite horizontal bound at dodgeSpeed. Taps that hit an object whose name starts with "Btn"
 * are ignored. Trigger contacts collect hearts, build per-enemy combo streaks, or knock the hero
 * into a downward fall that ends in Dead once it drops below the screen. Update reads moveState
 * each frame and SetHeroState writes it and changes animation and facing. The static hero field
 * gives Shield, RideTial and others access to this instance.
 */
using UnityEngine;
using System.Collections;

public class Hero : MonoBehaviour 
{
	#region vars	
	
	[HideInInspector]
	public Transform tsfm;
	
	[HideInInspector]
	public float leftMinPosX;
	[HideInInspector]
	public float rightMaxPosX;
	[HideInInspector]
	public int originalPosY;
	[HideInInspector]
	public float originalPosZ;
	[HideInInspector]
	public Vector3 originalScale;
	
	[HideInInspector]
	public enum MoveState
	{
		ToUp,
		ToRight,
		ToLeft,
		ToDown,
		Dead,
		Invincible,	//Invincible of Barrier and Duck
		Stay
	}
	
	
	/// <summary>
	/// Set in Awake; other scripts reach the hero through it.
	/// </summary>
	public static Hero hero;
	
	[HideInInspector]
	public MoveState moveState 	= MoveState.Stay;
	
	[HideInInspector]
	public int combiFlyCounter;
	[HideInInspector]
	public int combiDartCounter;
	[HideInInspector]
	public int combiDart2Counter;	
	[HideInInspector]
	public int combiWalkCounter;
	[HideInInspector]
	public int combiMonsterCounter;
	
	public float dodgeSpeed 	= 10;
	public float moveSpeed 		= 5;
	
	[HideInInspector]
	public bool isShield;
	/// <summary>
	/// Holds the inspector moveSpeed while moveSpeed is forced to zero during the first second.
	/// </summary>
	float tempMoveSpeed;
	
	/// <summary>
	/// Static heart total shared with Options and Shop, written to PlayerPrefs under "heartCount"
	/// on every pickup.
	/// </summary>
	public static int heartCounter = 0;
	
	public Transform combiFlyEffect;
	public Transform combiWalkEffect;
	public Transform combiDartEffect;
	public Transform combiDart2Effect;
	public Transform combiMonsterEffect;
	
	#endregion
		
	void Awake()
	{
		hero 		= this;
		
		tsfm 		= transform;			
		originalPosZ 		= tsfm.position.z;
		originalScale 		= tsfm.lossyScale;
		originalPosY 		= (int)Camera.mainCamera.WorldToScreenPoint(tsfm.position).y;
		
		// Scaled once by the same aspect factor that widens the horizontal bounds in Start.
		dodgeSpeed *= MainCamera.aspectScale;
		
		moveState 			= MoveState.Stay;
		
		// Reset to 1 here because Update does nothing while the time scale is 0.
		Time.timeScale 		= 1;
		
		tempMoveSpeed 		= moveSpeed;
		// The hero stands still until Start restores the speed after one second.
		moveSpeed 			= 0;
	}
	
	IEnumerator Start()
	{
		float aspect	=  MainCamera.aspectScale;
		
		// Stretches the starting x by the aspect factor and pulls it back by half the hero's width
		// per extra unit of aspect; e.g. x = -2, width 1, aspect 1.5 gives -3 - 0.25 = -3.25.
		leftMinPosX 	=  tsfm.position.x * aspect - tsfm.lossyScale.x * 0.5f * (aspect - 1);
		// The bounds are mirrored about x = 0, which Operating relies on when it picks a direction
		// from the sign of x.
		rightMaxPosX 	= -leftMinPosX;
		
		tsfm.position 	= new Vector3(leftMinPosX, tsfm.position.y, tsfm.position.z);
		
		yield return new WaitForSeconds(1);
		
		moveSpeed		 = tempMoveSpeed;
		
		SetHeroState(MoveState.ToUp);
	}

	void Update()
	{
		// While paused, input, movement and falling all stop.
		if (Time.timeScale == 0)
		{
			return;
		}
		
		if (moveState == MoveState.ToUp)
		{
			// Input is read only while climbing, so taps during a slide or a fall are dropped.
			Operating();
		}
		
		// Runs in every state, since it also applies the constant upward drift.
		Dodge();
	}
	
	#region Duck Trigger
	
	void OnTriggerEnter(Collider other)
	{
		// Invincible skips everything here, heart pickups included.
		if (moveState == MoveState.Invincible)
		{
			return;
		}
		
		if (other.tag == "Heart")
		{
			heartCounter++;
			PlayerPrefs.SetInt("heartCount", heartCounter);
			
			DestroyWithFlare(other.gameObject);	
		}
		
		
				
		// Enemies are processed even with a shield on; the shield only skips the barrier check
		// below.
		DoTriggerEnemy(other);
	
		if (isShield)
		{
			return;
		}
		
		// Matches by name prefix, so any object whose name starts with "Barrier" starts the fall.
		if (other.name.Length >= "Barrier".Length && other.name.Substring(0, "Barrier".Length) == "Barrier")
		{
			SetHeroState(MoveState.ToDown);
		}
	}
	
	/// <summary>
	/// For each enemy tag: if the hero is in any state except ToUp, the enemy is flared away and
	/// its streak grows while the other four reset. The third hit in a row spawns that kind's
	/// effect and restarts the streak, so Fly, Fly, Fly triggers it, while Fly, Fly, Walk leaves
	/// fly at 0 and walk at 1. If hit while climbing with no shield, the hero starts falling.
	/// </summary>
	void DoTriggerEnemy(Collider other)
	{
		if (other.tag == "EnemyCombiFly")
		{
			if (moveState != MoveState.ToUp)
			{
				DestroyWithFlare(other.gameObject);
				
				combiFlyCounter++;
				if (combiFlyCounter == 3)
				{
					combiFlyCounter = 0;
					
					Instantiate(combiFlyEffect);
				}
				
				combiDartCounter 	= 0;
				combiWalkCounter 	= 0;
				combiDart2Counter 	= 0;
				combiMonsterCounter	= 0;
			}
			else
			if (moveState == MoveState.ToUp && !isShield)
			{
				SetHeroState(MoveState.ToDown);
			}
		}
		else
		if (other.tag == "EnemyCombiWalk")
		{
			if (moveState != MoveState.ToUp)
			{
				DestroyWithFlare(other.gameObject);
				
				combiWalkCounter++;
				if (combiWalkCounter == 3)
				{
					combiWalkCounter = 0;
					
					Instantiate(combiWalkEffect);
				}
				
				combiDartCounter 	= 0;
				combiFlyCounter 	= 0;
				combiDart2Counter 	= 0;
				combiMonsterCounter	= 0;
			}
			else
			if (moveState == MoveState.ToUp && !isShield)
			{
				SetHeroState(MoveState.ToDown);
			}
		}
		else
		if (other.tag == "EnemyCombiDart")
		{
			if (moveState != MoveState.ToUp)
			{
				DestroyWithFlare(other.gameObject);
				
				combiDartCounter++;
				if (combiDartCounter == 3)
				{
					combiDartCounter = 0;
					
					Instantiate(combiDartEffect);
				}
				
				combiWalkCounter 	= 0;
				combiFlyCounter 	= 0;
				combiDart2Counter 	= 0;
				combiMonsterCounter	= 0;
			}
			else
			if (moveState == MoveState.ToUp && !isShield)
			{
				SetHeroState(MoveState.ToDown);
			}
		}		
		else
		if (other.tag == "EnemyCombiDart2")
		{
			if (moveState != MoveState.ToUp)
			{
				DestroyWithFlare(other.gameObject);
				
				combiDart2Counter++;
				if (combiDart2Counter == 3)
				{
					combiDart2Counter = 0;
					
					Instantiate(combiDart2Effect);
				}
				
				combiWalkCounter 	= 0;
				combiFlyCounter 	= 0;
				combiDartCounter 	= 0;
				combiMonsterCounter	= 0;
			}
			else
			if (moveState == MoveState.ToUp && !isShield)
			{
				SetHeroState(MoveState.ToDown);
			}
		}
		else
		if (other.tag == "EnemyCombiMonster")
		{
			if (moveState != MoveState.ToUp)
			{
				DestroyWithFlare(other.gameObject);
				
				combiMonsterCounter++;
				if (combiMonsterCounter == 3)
				{
					combiMonsterCounter = 0;
					
					Instantiate(combiMonsterEffect);
				}
				
				combiWalkCounter 	= 0;
				combiFlyCounter 	= 0;
				combiDartCounter 	= 0;
				combiDart2Counter 	= 0;
			}
			else
			if (moveState == MoveState.ToUp && !isShield)
			{
				SetHeroState(MoveState.ToDown);
			}
		}
	}
	
	/// <summary>
	/// Objects without a particle emitter are left untouched. Otherwise the emitter fires with the
	/// hero's climb speed as its upward velocity, the object is scaled to zero so it vanishes, its
	/// sound plays and its collider is removed. The GameObject itself stays in the scene.
	/// </summary>
	public void DestroyWithFlare(GameObject obj)
	{
		if (obj.particleEmitter == null)
		{
			return;
		}
		
		obj.particleEmitter.emit 			= true;
		obj.particleEmitter.worldVelocity 	= new Vector3(0,moveSpeed,0.1f);
		
		obj.transform.localScale 	= Vector3.zero;
		
		if (obj.audio != null)
		{
			obj.audio.Play();
		}
		
		if (obj.collider != null)
		{
			// Without the collider the object cannot raise further trigger events on the hero or a
			// shield.
			Destroy(obj.collider);
		}		
	}
	
	#endregion	
	
	void Operating()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray			= Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit rh;
			
			// Casts up to 100 units; a hit on an object whose name starts with "Btn" consumes the
			// tap so menu buttons don't also dodge.
			if (Physics.Raycast(ray, out rh, 100))
			{
				if (rh.transform.name.Length >= "Btn".Length && rh.transform.name.Substring(0, "Btn".Length) == "Btn")
				{
					return;
				}
			}
			
			// At x exactly 0 neither branch runs and the tap does nothing.
			if (tsfm.position.x<0)
			{
				SetHeroState(MoveState.ToRight);
			}
			else
			if (tsfm.position.x>0)
			{
				moveState 		= MoveState.ToLeft;
				SetHeroState(MoveState.ToLeft);
			}
		}
	}
	
	void Dodge()
	{
		// The climb applies in every state, including Dead and during slides.
		float dist 	= 	moveSpeed * Time.deltaTime;
		
		tsfm.Translate(Vector3.up * dist, Space.World);
		
		switch (moveState)
		{
		
		case MoveState.ToUp:
			
			break;
		
		#region Horizontal  Inverse
		
		case MoveState.ToRight:
			
			dist = dodgeSpeed * Time.deltaTime;
			tsfm.Translate(Vector3.right * dist, Space.World);
			
			// Clamps to the bound so overshoot from a large frame step is removed, then resumes
			// climbing.
			if (tsfm.position.x>=rightMaxPosX)
			{
				tsfm.position 	= new Vector3(rightMaxPosX, tsfm.position.y, tsfm.position.z);
				
				SetHeroState(MoveState.ToUp);
			}
			
			break;
		
		case MoveState.ToLeft:
			
			dist = dodgeSpeed * Time.deltaTime;
			tsfm.Translate(Vector3.left * dist, Space.World);
			
			if (tsfm.position.x<=leftMinPosX)
			{
				tsfm.position 	= new Vector3(leftMinPosX, tsfm.position.y, tsfm.position.z);
				
				SetHeroState(MoveState.ToUp);
			}
			
			break;
	
		#endregion
			
		case MoveState.ToDown:
			
			dist = dodgeSpeed * Time.deltaTime;
			tsfm.Translate(Vector3.down * dist, Space.World);
			
			//Dead
			if (tsfm.position.y < Camera.mainCamera.ScreenToWorldPoint(new Vector2(0, 0)).y - tsfm.lossyScale.y * 2)
			{
				// Fires once the hero is more than two of its own heights below the bottom edge of
				// the screen.
				SetHeroState(MoveState.Dead);
			}
			
			break;		
		}
	}
		
	/// <summary>
	/// moveState is set first, then visuals follow. ToUp plays animation 0 and resets every child
	/// tagged "Vehicles" to its default animation. ToRight and ToLeft mirror the x scale, add 180°
	/// of z rotation and play animation 1. Every other state only changes moveState.
	/// </summary>
	public void SetHeroState(MoveState state)
	{
		moveState = state;
		
		switch (state)
		{
		
		case MoveState.ToUp:
			((PackedSprite)gameObject.GetComponent("PackedSprite")).PlayAnim(0);
		
			//Change Vehicle Sprite Direction
			for (int i=0; i<tsfm.childCount; ++i)
			{
				GameObject child 	= tsfm.GetChild(i).gameObject;
				
				if (child.tag == "Vehicles")
				{
					PackedSprite ps 	= (PackedSprite)child.GetComponent("PackedSprite");
					
					if (ps!=null)
					{
						ps.PlayAnim(ps.defaultAnim);
					}
				}
			}
			
			break;
		
		case MoveState.ToRight:
			//Inverse
			tsfm.localScale 				= new Vector3(-tsfm.localScale.x, tsfm.localScale.y,tsfm.localScale.z);
			// Each slide applies one flip, so two slides in a row restore the original facing.
			tsfm.rotation					= Quaternion.Euler(0,0,tsfm.rotation.eulerAngles.z + 180);	
			
			
			((PackedSprite)gameObject.GetComponent("PackedSprite")).PlayAnim(1);
			break;
		
		case MoveState.ToLeft:
			//Inverse
			tsfm.localScale 				= new Vector3(-tsfm.localScale.x, tsfm.localScale.y,tsfm.localScale.z);
			tsfm.rotation					= Quaternion.Euler(0,0,tsfm.rotation.eulerAngles.z + 180);			
			
			
			((PackedSprite)gameObject.GetComponent("PackedSprite")).PlayAnim(1);
			break;
		
		case MoveState.Dead:
			break;
		
		case MoveState.Invincible:
			break;
		}
	}
	
	void OnDestroy()
	{
		Destroy(hero);
	}
	
	
}
