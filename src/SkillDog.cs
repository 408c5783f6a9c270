/*
 * Runs a dog back and forth across the view near the hero's height until its time is up. Start
 * places it on the hero, derives its horizontal limits and picks a direction from the hero's
 * facing. In ToLeft or ToRight it runs until it meets the far limit; in ToUp it sinks back
 * relative to the view until it is below the hero's starting line, then runs across again from the
 * side it ended on. SetState teleports it to the start of each run and sets its sprite flip and
 * 90° rotation.
 */
using UnityEngine;

public class SkillDog : MonoBehaviour 
{
    public float Offset;

    public Vector2 moveSpeed = Vector2.zero;
    /// <summary>
    /// Seconds from Start after which the dog is destroyed the next time it drops below the line.
    /// </summary>
    public float duringTime;

    private Hero.MoveState state;
    private float tempTime;
    private float rightMaxPosX;
    private float leftMinPosX;

    private Transform tsfm;
    private SkillCommon skillCommon;

    // Use this for initialization
    void Start()
    {
        tsfm = transform;
        skillCommon = this.GetComponent("SkillCommon") as SkillCommon;
        tsfm.position = new Vector3(Hero.hero.tsfm.position.x, Hero.hero.tsfm.position.y, tsfm.position.z);

        // Limits are pulled in by Offset and then scaled; e.g. hero limit 3, Offset 0.5,
        // aspectScale 1.2 give 2.5 × 1.2 = 3.0.
        rightMaxPosX = (Hero.hero.rightMaxPosX - Offset) * MainCamera.aspectScale;
        leftMinPosX = (Hero.hero.leftMinPosX + Offset) * MainCamera.aspectScale;

        tempTime = Time.time;

        InitState();
    }

    // Update is called once per frame
    void Update()
    {
        tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime, Space.World);

        switch (state)
        {
            case Hero.MoveState.ToUp:
                // Takes back part of the hero-speed lift, so the dog sinks relative to the view;
                // SpeedMultiple must not be 0.
                tsfm.Translate(Vector3.down * (Hero.hero.moveSpeed / skillCommon.SpeedMultiple) * Time.deltaTime, Space.World);
                float origin = Camera.mainCamera.ScreenToWorldPoint(new Vector2(0f, Hero.hero.originalPosY)).y;
                if (tsfm.position.y < (origin))
                {
                    // Destroy takes effect at the end of the frame, so the side switch below still
                    // runs this frame.
                    if (Time.time - tempTime >= duringTime)
                    {
                        Destroy(this.gameObject);
                    }
                    // Starting again from the side it ended on: left of 0 runs right, right of 0
                    // runs left, and at exactly 0 it stays in ToUp.
                    if (tsfm.position.x < 0f) 
					{
						SetState (Hero.MoveState.ToRight);
					}
					if (tsfm.position.x > 0f) 
					{
						SetState (Hero.MoveState.ToLeft);
					}
				}
                break;
            case Hero.MoveState.ToRight:
                tsfm.Translate(moveSpeed * Time.deltaTime, Space.World);
                if (tsfm.position.x >= rightMaxPosX)
                {
                    // Clamped to the limit so the next run starts from an exact edge.
                    tsfm.position = new Vector3(rightMaxPosX, tsfm.position.y, tsfm.position.z);
                    SetState(Hero.MoveState.ToUp);
                }
                break;
            case Hero.MoveState.ToLeft:
                // Runs left with moveSpeed's x mirrored and the same upward y.
                tsfm.Translate(new Vector2(-moveSpeed.x, moveSpeed.y) * Time.deltaTime, Space.World);
                if (tsfm.position.x <= leftMinPosX)
                {
                    tsfm.position = new Vector3(leftMinPosX, tsfm.position.y, tsfm.position.z);
                    SetState(Hero.MoveState.ToUp);
                }
                break;
        }
    }

    /// <summary>
    /// Entry effects run at once: each run state moves the dog to its starting limit even if it is
    /// already there.
    /// </summary>
    void SetState(Hero.MoveState nState)
    {
        state = nState;
        switch (state)
        {
            case Hero.MoveState.ToUp:
                break;
            case Hero.MoveState.ToLeft:
                tsfm.localScale = new Vector3(Mathf.Abs(tsfm.localScale.x), tsfm.localScale.y, tsfm.localScale.z);
                tsfm.rotation = Quaternion.Euler(0f, 0f, -90f);
                tsfm.position = new Vector3(rightMaxPosX, tsfm.position.y, tsfm.position.z);
                break;
            case Hero.MoveState.ToRight:
                tsfm.localScale = new Vector3(-Mathf.Abs(tsfm.localScale.x), tsfm.localScale.y, tsfm.localScale.z);
                tsfm.rotation = Quaternion.Euler(0f, 0f, 90f);
                tsfm.position = new Vector3(leftMinPosX, tsfm.position.y, tsfm.position.z);
                break;
        }
    }

    void InitState()
    {
        // Hero x scale below 0 starts the dog at the left limit running right; otherwise it starts
        // at the right limit running left.
        if (Hero.hero.tsfm.lossyScale.x < 0f) 
		{
			SetState (Hero.MoveState.ToRight);
		} 
		else 
		{	
			SetState(Hero.MoveState.ToLeft);
		}
    }
}
