/*
 * Shows a beer effect that fades in, then sprays up to eight glass pieces that each turn into
 * particle bursts, and removes itself and any pieces still alive. Update runs three states: fade,
 * spawn-and-carry for five seconds, destroy. EmitDelay is started per spawned glass and swaps its
 * renderer for its particle emitters after a short delay. Every moving piece is shifted up by the
 * hero's speed each frame so it stays in place relative to the scrolling view.
 */
using UnityEngine;
using System.Collections;

public class SkillBeer : MonoBehaviour
{
    public Transform glassPrefab;
    /// <summary>
    /// Fixed pool of eight slots; a spawn fills the first null slot, and none is made while all
    /// eight are filled.
    /// </summary>
    private Transform[] glass = new Transform[8];

    private Transform tsfm;
    private int state;
    private Color colorEnd;
    private Color colorStart;

    private float tempTime;
    private float tempTime2;

    // Use this for initialization
	void Start ()
    {
        tsfm = transform;
        // Its scene y is taken as relative to the main camera.
        tsfm.position = new Vector3(tsfm.position.x, tsfm.position.y + MainCamera.tsfm.position.y, tsfm.position.z);

        colorEnd = renderer.material.color;
        // Same colour as the material with alpha 0, the starting point of the fade.
        colorStart = new Color(colorEnd.r, colorEnd.g, colorEnd.b, 0f);
        renderer.material.color = colorStart;
        tempTime2 = Time.time;
	}

	// Update is called once per frame
	void Update()
    {
        tsfm.Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime);

        switch (state)
        {
            case 0:
                // t is the time since the effect appeared, so the fade always takes 1.5 s.
                float t = (Time.time - tempTime2) / 1.5f;
                renderer.material.color = Color.Lerp(colorStart, colorEnd, t);
                // Leaving the fade needs alpha to reach 1; Color.Lerp clamps t, so after 1.5 s the
                // colour equals colorEnd.
                if (renderer.material.color.a >= 1f)
                {
                    state++;

                    PackedSprite packedSprite = (PackedSprite)this.GetComponent("PackedSprite");
                    packedSprite.PlayAnim(packedSprite.defaultAnim);
                    // Restarts the clock so the five-second spray is measured from the end of the
                    // fade.
                    tempTime2 = Time.time;
                }
                break;
            case 1:
                // tempTime starts at 0, so after a fade the first glass usually spawns at once,
                // then one every 0.35 s.
                if (Time.time - tempTime > 0.35f)
                {
                    for (int i = 0; i < glass.Length; i++)
                    {
                        if (glass[i] == null)
                        {
                            // Random offset inside the effect: ±30% of its width, -30% to +40% of
                            // its height, and 0.1 closer along z.
                            Vector3 tmpPos = tsfm.position + new Vector3(Random.Range(-tsfm.lossyScale.x * 0.3f, tsfm.lossyScale.x * 0.3f), 
                                Random.Range(-tsfm.lossyScale.y * 0.3f, tsfm.lossyScale.y * 0.4f), -0.1f);
                            // Only the z rotation is random; x and y come from the prefab.
                            Quaternion tmpRot = Quaternion.Euler(glassPrefab.eulerAngles.x, glassPrefab.eulerAngles.y, Random.Range(0, 360));
                            glass[i] = Instantiate(glassPrefab, tmpPos, tmpRot) as Transform;
                            StartCoroutine(EmitDelay(0.1f, i));
                            break;
                        }    
                    }
                    // Reset even when no slot was free, so the next try waits another 0.35 s.
                    tempTime = Time.time;
                }

                for (int i = 0; i < glass.Length; i++)
                {
                    if (glass[i] != null)
                    {
                        // Pieces are carried along with the hero speed just as the effect itself
                        // is.
                        glass[i].Translate(Vector3.up * Hero.hero.moveSpeed * Time.deltaTime);
                    }
                }
                
                if (Time.time - tempTime2 > 5f)
                {
                    state++;                    
                }
				break;
			case 2:
				Destroy(this.gameObject);
				break;
		}
	}

    /// <summary>
    /// After the delay, hides the glass mesh and starts emission on it and each direct child,
    /// adding the hero speed to world velocity so the particles keep up with the view.
    /// </summary>
    IEnumerator EmitDelay(float time, int idx)
    {
        yield return new WaitForSeconds(time);
        glass[idx].renderer.enabled = false;
        glass[idx].particleEmitter.emit = true;
        glass[idx].particleEmitter.worldVelocity = glass[idx].particleEmitter.worldVelocity + new Vector3(0f, Hero.hero.moveSpeed, 0f);

        for (int i = 0; i < glass[idx].childCount; i++)
        {
            ParticleEmitter emitter = glass[idx].GetChild(i).particleEmitter;
            emitter.emit = true;
            emitter.worldVelocity = emitter.worldVelocity + new Vector3(0f, Hero.hero.moveSpeed, 0f);
        }
    }

    /// <summary>
    /// Destroys any glass pieces still held in the pool along with the effect.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < glass.Length; i++)
        {
            if (glass[i] != null)
            {
                Destroy(glass[i].gameObject);
            }
        }
    }
}
