/*
 * Editor-configured shop that pairs child purchase buttons with parallel lists of keys, prices and
 * coin amounts. GetCashButtons collects the buttons and FillInfos then copies the list entries
 * onto them by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop : MonoBehaviour {

	
	public List<BuyCashButton> cashButtons = new List<BuyCashButton>();
	
	/// <summary>
	/// Key for each purchase.
	/// keys[0] correspond to cashButtons[0].
	/// keys[1] correspond to cashButtons[1].
	/// It means that keys[i] correspond to cashButtons[i]
	/// </summary>
	public List<string> itemsPurchaseKey = new List<string>();
	
	public List<float> itemsPurchasePrice = new List<float>();
	
	public List<int> itemsAddCoinCount = new List<int>();

	public List<int> itemsTempAddCoinCount = new List<int>();
	// Use this for initialization
	void Start () {

	}
	
	
	[ContextMenu("GetCashButtons")]
	public void GetCashButtons(){
		cashButtons.Clear();
		cashButtons.AddRange(this.gameObject.GetComponentsInChildren<BuyCashButton>());
		// Sorts by hierarchy position, so list index i matches the i-th child button regardless of
		// discovery order.
		cashButtons.Sort(delegate(BuyCashButton a,BuyCashButton b){
			return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
		});
	}
	
	[ContextMenu("FillInfos")]
	public void FillInfos(){
		// Each of the four info lists must hold at least cashButtons.Count entries, or indexing
		// throws.
		for (int i = 0; i < cashButtons.Count; i++){
			cashButtons[i].key = itemsPurchaseKey[i];
			cashButtons[i].price = itemsPurchasePrice[i];
			cashButtons[i].AddCoin = itemsAddCoinCount[i];
			cashButtons[i].tempAddCoin = itemsTempAddCoinCount[i];
			cashButtons[i].FillInfo();
		}
	}


	// 返回按钮
	public void Back(){
		// Returns to the scene recorded by ChangeScene through the "Loading" scene.
		Loading.LoadScene (ChangeScene.lastSceneName,"Loading");
	}
	
	void OnBuy1(){
	}

	void OnBuy2(){
	}

	void OnBuy3(){
	}

	void OnBuy4(){
	}

	void OnBuy5(){
	}

	void OnBuy6(){
	}
}
