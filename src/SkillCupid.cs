/*
 * Flies a cupid back and forth across the view in a zigzag, firing an arrow on each left or right
 * leg, then dives down to the hero's line and destroys itself. Start places it on the hero, widens
 * the hero's horizontal limits by offset and picks its first direction from the hero's facing.
 * Update moves it by the current state and SetState changes direction, facing and speed signs, and
 * spawns arrows on entry. The state type is the one nested in SkillDurk, reused here.
 */
using UnityEngine;

public class SkillCupid : MonoBehaviour
{
    /// <summary>
    /// Widens the hero's limits outward on both sides, so the cupid turns that far beyond where the
    /// hero stops.
    /// </summary>
    public float offset;

    public Vector2 moveSpeed;

    private Transform tsfm;
    private SkillDurk.BeDurkState state;

    private float rightMaxPosX;
    private float leftMinPosX;



    public Transform arrowPrefab;
    public ParticleEmitter[] heartBubble;




    // Use this for initialization
    void Start()
    {
        tsfm = transform;
        tsfm.position = new Vector3(Hero.hero.tsfm.position.x, Hero.hero.tsfm.position.y, tsfm.position.z);
        // Only x is scaled for screen shape; e.g. (2, 1) with aspectScale 1.5 becomes (3, 1).
        moveSpeed = new Vector2(moveSpeed.x * MainCamera.aspectScale, moveSpeed.y);
        rightMaxPosX = Hero.hero.rightMaxPosX + offset;
        leftMinPosX = Hero.hero.leftMinPosX - offset;

        for (int i = 0; i < heartBubble.Length; i++)
        {
            // Adds the hero speed so bubbles released in world space keep up with the rising view.
            heartBubble[i].worldVelocity += new Vector3(0f, Hero.hero.moveSpeed, 0f);
        }

        SetState(SkillDurk.BeDurkState.ToUp);
    }

    // Update is called once per frame
    void Update()
    {
        tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime, Space.World);
        tsfm.Translate(Vector3.up * 1f * Time.deltaTime, Space.World);
        switch (state)
        {
            case SkillDurk.BeDurkState.ToUp:
                if (Hero.hero.tsfm.lossyScale.x < 0)
                {
                    // The opening leg climbs faster: y is multiplied by 4.5, so (3, 1) moves at
                    // (3, 4.5); SetState has already set which way x points.
                    tsfm.Translate((moveSpeed + new Vector2(0f, moveSpeed.y * 3.5f)) * Time.deltaTime, Space.World);
                    if (tsfm.position.x >= rightMaxPosX)
                    {
                        SetState(SkillDurk.BeDurkState.ToLeft);
                    }
                }
                else
                {
                    tsfm.Translate((moveSpeed + new Vector2(0f, moveSpeed.y * 3.5f)) * Time.deltaTime, Space.World);
                    if (tsfm.position.x <= leftMinPosX)
                    {
                        SetState(SkillDurk.BeDurkState.ToRight);
                    }
                }
                break;
            case SkillDurk.BeDurkState.ToRight:
                tsfm.Translate(moveSpeed * Time.deltaTime, Space.World);

				if (tsfm.position.x >= 0.0f) 
				{
					SetState(SkillDurk.BeDurkState.ToBackRight);
				}
                if (tsfm.position.y > Camera.main.ScreenToWorldPoint(new Vector3(0f, Screen.height * 0.8f, 0f)).y)
                {
                    SetState(SkillDurk.BeDurkState.ToDown);
                }
                break;
            case SkillDurk.BeDurkState.ToLeft:
                tsfm.Translate(moveSpeed * Time.deltaTime, Space.World);
                if (tsfm.position.x <= 0.0f)
                {
                    SetState(SkillDurk.BeDurkState.ToBackLeft);
                }
                if (tsfm.position.y > Camera.main.ScreenToWorldPoint(new Vector3(0f, Screen.height * 0.8f, 0f)).y)
                {
                    SetState(SkillDurk.BeDurkState.ToDown);
                }
                break;
            // Back legs keep x but point y down, undoing the climb of the leg before and leaving
            // only the steady drift.
            case SkillDurk.BeDurkState.ToBackLeft:
                tsfm.Translate(moveSpeed * Time.deltaTime, Space.World);
                if (tsfm.position.x <= leftMinPosX)
                {
                    SetState(SkillDurk.BeDurkState.ToRight);
                }
                break;
            case SkillDurk.BeDurkState.ToBackRight:
                tsfm.Translate(moveSpeed * Time.deltaTime, Space.World);
                if (tsfm.position.x >= rightMaxPosX)
                {
                    SetState(SkillDurk.BeDurkState.ToLeft);
                }
                break;
            case SkillDurk.BeDurkState.ToDown:
                Vector2 tmpTargetPos;
                if (tsfm.lossyScale.x < 0f)
                {
                    // A left-facing cupid dives to the hero's own left limit and a right-facing
                    // one to the right limit, at the world y of the hero's starting screen height.
                    tmpTargetPos = new Vector2(Hero.hero.leftMinPosX, Camera.main.ScreenToWorldPoint(new Vector2(0f, Hero.hero.originalPosY)).y);
                }
                else
                {
                    tmpTargetPos = new Vector2(Hero.hero.rightMaxPosX, Camera.main.ScreenToWorldPoint(new Vector2(0f, Hero.hero.originalPosY)).y);
                }
                // Steps toward the target at 4 times the vertical speed; the drift and hero lift
                // above are applied first in the same frame.
                Vector2 tmpPos = Vector2.MoveTowards(tsfm.position, tmpTargetPos, moveSpeed.y * 4f * Time.deltaTime);
                tsfm.position = new Vector3(tmpPos.x, tmpPos.y, tsfm.position.z);
                if (tsfm.position.y <= Camera.mainCamera.ScreenToWorldPoint(new Vector2(0f, Hero.hero.originalPosY)).y)
                {
                    Destroy(this.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// Sets the state and applies its entry effects at once, so each call made by Update also
    /// spawns arrows for ToLeft and ToRight.
    /// </summary>
    void SetState(SkillDurk.BeDurkState nState)
    {
        state = nState;
        switch (state)
        {
            case SkillDurk.BeDurkState.ToUp:
                // The cupid starts moving away from the side the hero faces: negative hero x scale
                // sends it right with a flipped sprite.
                if (Hero.hero.tsfm.lossyScale.x < 0)
                {
                    moveSpeed = new Vector2(Mathf.Abs(moveSpeed.x), Mathf.Abs(moveSpeed.y));
                    tsfm.localScale = new Vector3(-Mathf.Abs(tsfm.localScale.x), tsfm.localScale.y, tsfm.localScale.z);
                }
                else
                {
                    moveSpeed = new Vector2(-Mathf.Abs(moveSpeed.x), Mathf.Abs(moveSpeed.y));
                    tsfm.localScale = new Vector3(Mathf.Abs(tsfm.localScale.x), tsfm.localScale.y, tsfm.localScale.z);
                }
                break;
            case SkillDurk.BeDurkState.ToLeft:
                moveSpeed = new Vector2(-Mathf.Abs(moveSpeed.x), Mathf.Abs(moveSpeed.y));
                tsfm.localScale = new Vector3(-Mathf.Abs(tsfm.localScale.x), tsfm.localScale.y, tsfm.localScale.z);
                // The arrow spawns 0.1 behind along z with the prefab's rotation as is.
                Instantiate(arrowPrefab, tsfm.position + new Vector3(0f, 0f, 0.1f), arrowPrefab.rotation);
                break;
            case SkillDurk.BeDurkState.ToBackLeft:
                moveSpeed = new Vector2(moveSpeed.x, -Mathf.Abs(moveSpeed.y));
                break;
            case SkillDurk.BeDurkState.ToRight:
                moveSpeed = new Vector2( Mathf.Abs(moveSpeed.x), Mathf.Abs(moveSpeed.y));
                tsfm.localScale = new Vector3(Mathf.Abs(tsfm.localScale.x), tsfm.localScale.y, tsfm.localScale.z);
                
                Transform arrowTsfm = Instantiate(arrowPrefab, tsfm.position + new Vector3(0f, 0f, 0.1f), arrowPrefab.rotation) as Transform;
                // The right-going arrow is rotated 135° more and has its Move x speed negated to
                // head the other way.
                arrowTsfm.rotation = Quaternion.Euler(new Vector3(arrowTsfm.eulerAngles.x, arrowTsfm.eulerAngles.y, arrowTsfm.eulerAngles.z + 135));
                Move arrowMove = arrowTsfm.GetComponent("Move") as Move;
                arrowMove.moveSpeed = new Vector2(-arrowMove.moveSpeed.x, arrowMove.moveSpeed.y);
                break;
            case SkillDurk.BeDurkState.ToBackRight:
                moveSpeed = new Vector2(moveSpeed.x, -Mathf.Abs(moveSpeed.y));
                break;
            case SkillDurk.BeDurkState.ToDown:
                // y is made positive again so the dive speed used by MoveTowards is never
                // negative.
                moveSpeed = new Vector2(moveSpeed.x, Mathf.Abs(moveSpeed.y));
                break;
        }
    }
}
