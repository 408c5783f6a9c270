/*
 * Plays a one-shot armour effect: the object is recentred, its parts are recorded where they sit
 * and pushed just beyond the visible edges, and then they fly back into place in stages before the
 * whole thing leaves through the top of the screen. Update drives a state counter from -1 to 6;
 * InitPos runs once at -1. The whole object rises each frame by the hero's speed, and the recorded
 * marks are stored as screen points and turned back into world points every frame, so the targets
 * move along with the camera.
 */
using UnityEngine;

public class SkillArmorBird : MonoBehaviour 
{
    public Transform cocoon;
    public Transform Helmet;
    public Transform shoulderLeft;
    public Transform shoulderRight;
    public Transform wing1Left;
    public Transform wing1Right;
    public Transform wing2;

    public float moveSpeed = 10f;
    private Transform tsfm;

	/// <summary>
	/// -1 runs InitPos, 0 and 5 are pauses, 1 to 4 move parts home, and 6 flies out and destroys
	/// the object.
	/// </summary>
	private int state = -1;
    private float tempTime;

    /// <summary>
    /// Screen-space marks taken before the parts are pushed off screen; these are where each part
    /// has to come back to.
    /// </summary>
    Vector3 originalCocoonPos;
    Vector3 originalHelmetPos;
    Vector3 originalshoulderLeftPos;
    Vector3 originalshoulderRightPos;
    Vector3 originalwing1LeftPos;
    Vector3 originalwing1RightPos;
    Vector3 originalwing2Pos;

	// Use this for initialization
	void Start ()
    {
        tsfm = transform;
	}

	// Update is called once per frame
	void Update()
    {
        // Keeps pace with the hero's speed in every state, on top of any part movement below.
        tsfm.Translate(Vector2.up * Hero.hero.moveSpeed * Time.deltaTime);

        switch (state)
        {
            case -1:
                InitPos();
                state++;
                // Start of the 0.5 s pause checked in state 0.
                tempTime = Time.time;
                break;
            case 0:
                if (Time.time - tempTime > 0.5f)
                {
                    state++;
                }
                break;
            case 1:
                cocoon.Translate(Vector2.up * moveSpeed * Time.deltaTime);
                // The cocoon starts below the bottom edge and rises until it passes its mark.
                if (cocoon.position.y > Camera.main.ScreenToWorldPoint(originalCocoonPos).y)
                {
                    state++;
                }
                break;
            case 2:
                if (shoulderRight.position.x > Camera.main.ScreenToWorldPoint(originalshoulderRightPos).x)
                {
					shoulderRight.Translate(Vector3.right * moveSpeed * Time.deltaTime);
                }
                // Only the left shoulder's arrival ends this state; the right one is moved only
                // while it is still right of its mark.
                if (shoulderLeft.position.x < Camera.main.ScreenToWorldPoint(originalshoulderLeftPos).x)
                {
                    shoulderLeft.Translate(Vector3.left * moveSpeed * Time.deltaTime);
                }
                else
                {
                    state++;
                }
                break;
            case 3:
                if (wing1Left.position.x < Camera.main.ScreenToWorldPoint(originalwing1LeftPos).x)
                {
                    wing1Left.Translate(Vector3.left * moveSpeed * Time.deltaTime);
                }
                if (wing1Right.position.x > Camera.main.ScreenToWorldPoint(originalwing1RightPos).x)
                {
					wing1Right.Translate(Vector3.right * moveSpeed * Time.deltaTime);
                }
                // Only wing2 reaching its mark ends this state, whatever the two side wings have
                // done.
                if (wing2.position.y > Camera.main.ScreenToWorldPoint(originalwing2Pos).y)
                {
					wing2.Translate(Vector3.down * moveSpeed * Time.deltaTime);
                }
                else
                {
                    state++;
                }
                break;
            case 4:
                if (Helmet.position.y > Camera.main.ScreenToWorldPoint(originalHelmetPos).y)
                {
                    Helmet.Translate(Vector3.down * moveSpeed * Time.deltaTime);
                }
                else
                {
					// Snapped exactly onto the mark so a last overshooting step leaves no gap.
					Helmet.position = Camera.main.ScreenToWorldPoint(originalHelmetPos);
                    state++;
                    tempTime = Time.time;
                }
                break;
            case 5:
                if (Time.time - tempTime > 0.8f)
                {
                    state++;
                }
                break;
            case 6:
                // Rises at moveSpeed + 1 on top of the hero speed until it reaches the world y of
                // the screen's top edge.
                if (tsfm.position.y < Camera.mainCamera.ScreenToWorldPoint(new Vector2(0f, Screen.height)).y)
                {
                    tsfm.Translate(Vector3.up * (moveSpeed + 1f) * Time.deltaTime);
                }
                else
                {
                    Destroy(this.gameObject);
                }
                break;
        }
	}

    /// <summary>
    /// Must run before any part moves, because the marks are read from the parts' scene positions.
    /// </summary>
    void InitPos()
    {
        // Only y is taken from the screen centre; x is forced to 0.
        Vector2 screenCenter = Camera.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
        tsfm.position = new Vector3(0f, screenCenter.y, tsfm.position.z);

        originalCocoonPos = Camera.main.WorldToScreenPoint(cocoon.position);
        originalHelmetPos = Camera.main.WorldToScreenPoint(Helmet.position);
        originalshoulderLeftPos = Camera.main.WorldToScreenPoint(shoulderLeft.position);
        originalshoulderRightPos = Camera.main.WorldToScreenPoint(shoulderRight.position);
        originalwing1LeftPos = Camera.main.WorldToScreenPoint(wing1Left.position);
        originalwing1RightPos = Camera.main.WorldToScreenPoint(wing1Right.position);
        originalwing2Pos = Camera.main.WorldToScreenPoint(wing2.position);

        // g is the bottom edge of an orthographic view; e.g. camera y 10 and size 5 give g = 5, so
        // the cocoon goes half its height below y 5 and the helmet and wing2 half their height
        // above y 15.
        float g = Camera.main.transform.position.y - Camera.main.orthographicSize;
        cocoon.position = new Vector3(cocoon.position.x, g - cocoon.lossyScale.y * 0.5f, cocoon.position.z);
        Helmet.position = new Vector3(Helmet.position.x, g + 2f * Camera.main.orthographicSize + Helmet.lossyScale.y * 0.5f, Helmet.position.z);
        // c is the left edge for a camera at x 0; size 5 and aspect 1.5 give c = -7.5, so left
        // parts go just beyond -7.5 and right parts just beyond 7.5.
        float c = -Camera.main.orthographicSize * Camera.main.aspect;
        shoulderLeft.position = new Vector3(c - shoulderLeft.lossyScale.x * 0.5f, shoulderLeft.position.y, shoulderLeft.position.z);
        shoulderRight.position = new Vector3(-c + Mathf.Abs(shoulderRight.lossyScale.x) * 0.5f, shoulderRight.position.y, shoulderRight.position.z);
        wing1Left.position = new Vector3(c - Mathf.Abs(wing1Left.lossyScale.x) * 0.5f, wing1Left.position.y, wing1Left.position.z);
        wing1Right.position = new Vector3(-c + Mathf.Abs(wing1Right.lossyScale.x) * 0.5f, wing1Right.position.y, wing1Right.position.z);
        wing2.position = new Vector3(wing2.position.x, g + 2f * Camera.main.orthographicSize + wing2.lossyScale.y * 0.5f, wing2.position.z);
    }
}
