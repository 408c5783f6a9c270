/*
 * Destroys its own game object duringTime seconds after Start begins.
 */
using UnityEngine;
using System.Collections;

public class BarrierCleaner : MonoBehaviour {
	
	public float duringTime=5f;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(duringTime);
		Destroy(gameObject);
	}
}
