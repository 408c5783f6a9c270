/*
 * Tints and switches the trail particles each frame according to which hero combo streak is
 * active, using tailColor[type].
 */
using UnityEngine;

public class RideTial : MonoBehaviour 
{
	public Color[] tailColor;
	
	void Update()
	{
		// Later checks overwrite earlier ones, giving priority Monster > Dart > Fly > Walk >
		// Dart2; tailColor needs at least five entries for types 0 to 4.
		int type 	= -1;
		
		if (Hero.hero.combiDart2Counter != 0)
		{
			type 			= 3;
		}
		
		if (Hero.hero.combiWalkCounter != 0)
		{
			type 			= 1;
		}
		
		if (Hero.hero.combiFlyCounter != 0)
		{
			type 			= 0;
		}
		
		if (Hero.hero.combiDartCounter != 0)
		{
			type			= 2;
		}
		
		if (Hero.hero.combiMonsterCounter != 0)
		{
			type			= 4;
		}
		
		// type stays -1 only when all five counters are zero, which is when emission stops.
		if (type == -1)
		{
			//Clear
			if (Hero.hero.combiDart2Counter == 0 && Hero.hero.combiWalkCounter == 0 &&
				Hero.hero.combiFlyCounter == 0 && Hero.hero.combiDartCounter == 0 && Hero.hero.combiMonsterCounter == 0)
			{
				particleEmitter.emit = false;
			}
		}
		else
		{
			renderer.material.SetColor("_TintColor", tailColor[type]);
			particleEmitter.emit = true;
		}
	}
}
