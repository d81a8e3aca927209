/*
 * Builds a list of purchase items, one per IOSInApp product ID, each time the view is enabled
 * after the first second of the level. Items are laid out from item1Ref in steps of Gap, the
 * offset between the two reference items. Earlier clones are found by their name prefix and
 * destroyed first. Buy taps arrive as Action_Buy with a product ID: the first ID goes through
 * BuyDoublePack and any other through Billing.Buy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetCoinsView : MonoBehaviour 
{
	public Transform item1Ref;
	public Transform item2Ref;
	public Vector3 Gap;
	public GameObject itemPrefab;
	public Transform ScrollParent;

	void OnEnable () 
	{
		if(Time.timeSinceLevelLoad > 1)
		{
			ScrollParent.localPosition = new Vector3(-0.8093796f,-1.506664f,3.120236f);
			Gap = item2Ref.localPosition - item1Ref.localPosition;
			BuildScrollView();
		}
	}
	
	void DestroyPreviousOnes()
	{
		int max = ScrollParent.childCount;
		for(int i=0;i<max;++i)
		{
			GameObject go = ScrollParent.GetChild(i).gameObject;
			if(go.name.Contains("_Clone_Item_"))
				Destroy(go);
		}
        Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// One item a product ID; its buy button is named with the ID, which contains "com.", so a tap
	/// sends Action_Buy with it.
	/// </summary>
	void BuildScrollView () 
	{
		DestroyPreviousOnes();
		List<string> ids = IOSInApp.Instance.productIDs;
		for(int i=0;i<ids.Count;++i)
		{
			GameObject go = Instantiate(itemPrefab) as GameObject;
			go.name = "_Clone_Item_" + i;
			go.transform.parent = ScrollParent;
			go.transform.localPosition = item1Ref.localPosition + Gap * i;
			ItemPrefab item = go.GetComponent<ItemPrefab>();
			item.BuyBtn.name = ids[i];
			item.TitleTextMesh.text = ids[i];
		}
	}

	void Check()
	{
	}
	void OnDisable()
	{
		CancelInvoke("Check");
	}
	
	void Action_Buy(string id)
	{
		if(id == IOSInApp.Instance.productIDs[0])
			IOSInApp.Instance.BuyDoublePack();
		else
			Billing.Buy(id, null);
	}
}
