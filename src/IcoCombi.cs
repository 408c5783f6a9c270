/*
 * Each frame shows at most one icon as a child of this object, chosen by comparing icoIndex with
 * the hero's combo counters. The counters are checked in a fixed order (dart, fly, walk, dart2,
 * monster), and the first one that is at least icoIndex wins. The matching icon is created once,
 * and every other icon is destroyed. For example, with icoIndex 2, combiDartCounter 1 and
 * combiFlyCounter 3, the fly icon is shown. When no counter reaches icoIndex, every icon is
 * removed.
 */
using UnityEngine;

public class IcoCombi : MonoBehaviour {

	public Transform icoFlyPrefab;
	public Transform icoWalkPrefab;
	public Transform icoDartPrefab;
	public Transform icoDart2Prefab;
	public Transform icoMonsterPrefab;

	public int icoIndex=1;

	Transform tsfm;
	Transform iconFly;
	Transform iconWalk;
	Transform iconDart;
	Transform iconDart2;
	Transform iconMonster;

	void Start () {
		tsfm=transform;
	}
	
	void Update () {

		// With no hero, the icons from the last frame stay as they are.
		if(Hero.hero==null) return ;

		// The order of these checks sets the priority, so an index covered by both the dart and
		// fly counters shows the dart icon.
		if(icoIndex<=Hero.hero.combiDartCounter) {
			// Creating the icon only when its field is null stops a new copy being made every
			// frame while the same counter keeps winning.
			if(iconDart==null) {
				iconDart=Instantiate(icoDartPrefab,tsfm.position,tsfm.rotation) as Transform;
				// Parenting makes the icon follow this slot as it moves.
				iconDart.parent=tsfm;
			}

			if(iconFly!=null) {
				Destroy(iconFly.gameObject);
			}
			if(iconWalk!=null) {
				Destroy(iconWalk.gameObject);
			}
			if(iconDart2!=null) {
				Destroy(iconDart2.gameObject);
			}
			if(iconMonster!=null) {
				Destroy(iconMonster.gameObject);
			}

		} else if (icoIndex<=Hero.hero.combiFlyCounter) {
			if(iconFly==null) {
				iconFly=Instantiate(icoFlyPrefab,tsfm.position,tsfm.rotation) as Transform;
				iconFly.parent=tsfm;
			}

			if(iconWalk!=null) {
				Destroy(iconWalk.gameObject);
			}
			if(iconDart!=null) {
				Destroy(iconDart.gameObject);
			}
			if(iconDart2!=null) {
				Destroy(iconDart2.gameObject);
			}
			if(iconMonster!=null) {
				Destroy(iconMonster.gameObject);
			}
		} else if(icoIndex<=Hero.hero.combiWalkCounter) {
			if(iconWalk==null) {
				iconWalk=Instantiate(icoWalkPrefab,tsfm.position,tsfm.rotation) as Transform;
				iconWalk.parent=tsfm;
			}

			if(iconFly!=null) {
				Destroy(iconFly.gameObject);
			}
			if(iconDart!=null) {
				Destroy(iconDart.gameObject);
			}
			if(iconDart2!=null) {
				Destroy(iconDart2.gameObject);
			}
			if(iconMonster!=null) {
				Destroy(iconMonster.gameObject);
			}
		} else if(icoIndex<=Hero.hero.combiDart2Counter) {
			if(iconDart2==null) {
				iconDart2=Instantiate(icoDart2Prefab,tsfm.position,tsfm.rotation) as Transform;
				iconDart2.parent=tsfm;
			}
			
			if(iconFly!=null) {
				Destroy(iconFly.gameObject);
			}
			if(iconDart!=null) {
				Destroy(iconDart.gameObject);
			}
			if(iconWalk!=null) {
				Destroy(iconWalk.gameObject);
			}
			if(iconMonster!=null) {
				Destroy(iconMonster.gameObject);
			}
		} else if(icoIndex<=Hero.hero.combiMonsterCounter) {
			if(iconMonster==null) {
				iconMonster=Instantiate(icoMonsterPrefab,tsfm.position,tsfm.rotation) as Transform;
				iconMonster.parent=tsfm;
			}
			
			if(iconFly!=null) {
				Destroy(iconFly.gameObject);
			}
			if(iconDart!=null) {
				Destroy(iconDart.gameObject);
			}
			if(iconWalk!=null) {
				Destroy(iconWalk.gameObject);
			}
			if(iconDart2!=null) {
				Destroy(iconDart2.gameObject);
			}
		} else {
			if(iconFly!=null) {
				Destroy(iconFly.gameObject);
			}
			if(iconWalk!=null) {
				Destroy(iconWalk.gameObject);
			}
			if(iconDart!=null) {
				Destroy(iconDart.gameObject);
			}
			if(iconDart2!=null) {
				Destroy(iconDart2.gameObject);
			}
			if(iconMonster!=null) {
				Destroy(iconMonster.gameObject);
			}
		}
	}
}
