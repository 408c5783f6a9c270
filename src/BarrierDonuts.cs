/*
 * Gives the renderer material 0 or 1 at random; a roll of 2 keeps the material it already has.
 */
using UnityEngine;

public class BarrierDonuts : MonoBehaviour {
	
	public Material[] material;
	
	void Awake(){
		int mi=Random.Range(0,3);
		switch(mi){
		case 0:
		case 1:
			renderer.material=material[mi];
			break;
		}
	}
}
