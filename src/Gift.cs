/*
 * On Start, when isDoGift is set, applies the reward chosen by giftSort. Diamond kinds add to or
 * subtract from Hero.heartCounter and save the new total under "heartCount". The animal kinds each
 * add one to their own saved counter, and None does nothing.
 */
using UnityEngine;

public class Gift : MonoBehaviour {

	/// <summary>
	/// Unity stores an enum field by its numeric value, so reordering these members changes which
	/// gift existing scene objects hold.
	/// </summary>
	public enum GiftSort {
		Diamond_20,
		Diamond_50,
		Diamond_100,

		None,

		Diamond_n5,
		Diamond_n10,
		Diamond_n20,

		Cow3,
		Chicken3,
		Dragon1,
		Horse3,
		Rabit3,
		Dragon2,
		Snake3,

		Diamond_5,
		Chicken1,
		Horse2,
		Sheep2,
		Snake1,

		Dragon3,
		Rabit1,
		Sheep1,
		Snake2,
		Diamond_70,
	}

	public GiftSort giftSort;
	public bool isDoGift=true;

	void Start () {
		

		if(isDoGift) {
			DoGift(giftSort);
		}

	}

	/// <summary>
	/// Can be called directly with any kind; with isDoGift set, Start has already applied giftSort
	/// once.
	/// </summary>
	public void DoGift(GiftSort nGiftSort) {
		
		switch(nGiftSort) {
		case GiftSort.None:
			break;
		case GiftSort.Diamond_20:
			Hero.heartCounter+=20;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;
		case GiftSort.Diamond_50:
			Hero.heartCounter+=50;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;
		case GiftSort.Diamond_100:
			Hero.heartCounter+=100;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;


		// Nothing here stops heartCounter from going below zero.
		case GiftSort.Diamond_n5:
			Hero.heartCounter-=5;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;
		case GiftSort.Diamond_n10:
			Hero.heartCounter-=10;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;
		case GiftSort.Diamond_n20:
			Hero.heartCounter-=20;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;

		case GiftSort.Diamond_5:
			Hero.heartCounter+=5;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;
		case GiftSort.Diamond_70:
			Hero.heartCounter+=70;
			PlayerPrefs.SetInt("heartCount",Hero.heartCounter);
			break;

		case GiftSort.Cow3:
		case GiftSort.Chicken3:
		case GiftSort.Dragon1:
		case GiftSort.Horse3:
		case GiftSort.Rabit3:
		case GiftSort.Dragon2:
		case GiftSort.Snake3:

		case GiftSort.Chicken1:
		case GiftSort.Horse2:
		case GiftSort.Sheep2:
		case GiftSort.Snake1:

		case GiftSort.Dragon3:
		case GiftSort.Rabit1:
		case GiftSort.Sheep1:
		case GiftSort.Snake2:


			// A key that was never saved reads as 0, so the first pickup of Horse3 stores
			// "Horse3Count" = 1.
			int tempNum=PlayerPrefs.GetInt(nGiftSort.ToString()+"Count");
			tempNum++;
			PlayerPrefs.SetInt(nGiftSort.ToString()+"Count",tempNum);
			break;


		}
	}
}
