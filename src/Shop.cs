/*
 * Shop shows the shared heart total as the diamond count and redraws the text only when the value
 * changes. Item buttons store the chosen item in the static itemId and open a dialog two units in
 * front of the camera. Diamond packs use dlg3Prefab, cups use dlgPrefab and ad removal uses
 * dlg2Prefab. Update calls DoBuy every frame while itemId is anything but None.
 */
using UnityEngine;

public class Shop : MonoBehaviour 
{
	int tempDiamondCount;
		
	public enum ItemId
	{
		None,
		SmallBunchOfDiamond,
		BunchOfDiamond,
		LargeBunchOfDiamond,
		SackOfDiamond,
		LargeSackOfDiamond,
		ChestOfDiamond,
		LargeChestOfDiamond,
		CupChicken,
		CupHorse,
		CupRabbit,
		CupSheep,
		RemoveAd,
	}	

	public SpriteText diamondCount;
	
	/// <summary>
	/// Static, so it is shared by every Shop instance and persists across scene loads.
	/// </summary>
	public static ItemId itemId = ItemId.None;
	
	public GameObject dlgPrefab;
	public GameObject dlg2Prefab;
	public GameObject dlg3Prefab;
		
	void Start()
	{
		diamondCount.Text 	= Hero.heartCounter.ToString();
		tempDiamondCount 	= Hero.heartCounter;
	}

	void Update()
	{
		// Caching the last shown value avoids rewriting the text every frame.
		if (Hero.heartCounter != tempDiamondCount)
		{
			diamondCount.Text 	= Hero.heartCounter.ToString();
			tempDiamondCount 	= Hero.heartCounter;
		}
		
		if (itemId != ItemId.None)
		{
			DoBuy();
		}
	}
	
	void DoBuy()
	{
		if (Application.isEditor)
		{
			return;
		}
	}
	
	void DoBillingPurchase()
	{
		// Opens the pack dialog two units beyond the camera on z, using this object's rotation.
		Instantiate(dlg3Prefab, Camera.main.transform.position + new Vector3(0,0,2), transform.rotation);
	}
	
	void BtnSmallBunchOfDiamond()
	{
		itemId = ItemId.SmallBunchOfDiamond;
		
		DoBillingPurchase();
	}
	
	void BtnBunchOfDiamond()
	{
		itemId = ItemId.BunchOfDiamond;
		DoBillingPurchase();
	}
	
	void BtnLargeBunchOfDiamond()
	{
		itemId = ItemId.LargeBunchOfDiamond;
		DoBillingPurchase();
	}
	
	void BtnSackOfDiamond()
	{
		itemId = ItemId.SackOfDiamond;
		DoBillingPurchase();
	}
	
	void BtnLargeSackOfDiamond()
	{
		itemId = ItemId.LargeSackOfDiamond;
		DoBillingPurchase();
	}
	
	void BtnChestOfDiamond()
	{
		itemId = ItemId.ChestOfDiamond;
		DoBillingPurchase();
	}
	
	void BtnLargeChestOfDiamond()
	{
		itemId = ItemId.LargeChestOfDiamond;
		DoBillingPurchase();
	}
	
	void BtnCupChicken()
	{
		itemId = ItemId.CupChicken;
		
		Instantiate(dlgPrefab, Camera.main.transform.position + new Vector3(0,0,2), transform.rotation);	
	}
	
	void BtnCupHorse()
	{
		itemId = ItemId.CupHorse;
		
		Instantiate(dlgPrefab, Camera.main.transform.position + new Vector3(0,0,2), transform.rotation);		
	}
	
	void BtnCupRabbit()
	{
		itemId = ItemId.CupRabbit;
		
		Instantiate(dlgPrefab, Camera.main.transform.position + new Vector3(0,0,2), transform.rotation);		
	}
	
	void BtnCupSheep()
	{
		itemId = ItemId.CupSheep;
		
		Instantiate(dlgPrefab, Camera.main.transform.position + new Vector3(0,0,2), transform.rotation);		
	}
	
	void BtnRemoveAd()
	{
		itemId = ItemId.RemoveAd;
		
		Instantiate(dlg2Prefab, Camera.main.transform.position + new Vector3(0,0,2), transform.rotation);		
	}
	
}
