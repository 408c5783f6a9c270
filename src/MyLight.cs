/*
 * Fades a tinted overlay out over duringTime seconds and destroys it when that time ends.
 */
using UnityEngine;

/// <summary>
/// The light when focus
/// </summary>
public class MyLight : MonoBehaviour
{
    public float duringTime = 1;
    public Color initColor = new Color(0, 0, 0, 0.9f);
    private float tempTime;

    void Start()
    {
        Destroy(gameObject, duringTime);
        tempTime = Time.time;
    }

    void Update()
    {
        // Alpha starts at 0.9 whatever initColor.a is. With duringTime 2 it is 0.45 after one
        // second, and Lerp clamps it at 0.
        renderer.material.color =new Color(
            initColor.r,
            initColor.g,
            initColor.b,
            Mathf.Lerp(0.9f,0, (Time.time - tempTime) * (1f / duringTime)
            ));
    }
}
