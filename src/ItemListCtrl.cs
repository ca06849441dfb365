using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
/// <summary>
/// Builds one ItemBuyButton per data item by cloning the inactive template copyobj under plane, and
/// highlights the entry whose key matches.
/// </summary>
public class ItemListCtrl : MonoBehaviour 
{
	public RectTransform plane;
	public List<GameObject> list = new List<GameObject>();
	public GameObject copyobj;
	public List<ItemBuyButton> itemList=new List<ItemBuyButton>();


	void  Start()
	{
		copyobj.SetActive(false);
	}

	public void CreatList(List<GDEItemData> datas)
	{
		// Old entries are destroyed before rebuilding, so each call replaces the list rather than
		// adding to it.
		for (int i = 0; i < list.Count; i++) {
			Destroy(list[i]);
		}
		itemList.Clear();
		list=new List<GameObject>();

		for (int i = 0; i < datas.Count; i++) 
		{
			GameObject go=(GameObject)GameObject.Instantiate(copyobj);
			go.transform.SetParent(plane);
			// Resets the scale after reparenting, since SetParent keeps the world transform by
			// default.
			go.transform.localScale=Vector3.one;
			go.SetActive(true);
			go.GetComponent<ItemBuyButton>().LoadData(datas[i]);
			list.Add(go);
			itemList.Add(go.GetComponent<ItemBuyButton>());
		}
	}

	public void FreshSelect(string keyName)
	{
		// Only the buttons whose data key equals keyName are marked selected; all others are
		// deselected.
		for (int i = 0; i < itemList.Count; i++) {
			if(itemList[i].data.Key==keyName)
			{
				itemList[i].ToggleSelectFlag(true);
			}else{
				itemList[i].ToggleSelectFlag(false);
			}
		}
	}
	
}
