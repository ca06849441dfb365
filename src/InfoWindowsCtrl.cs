using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour
{
	public GameObject window;
	public Text infoText;
	public GameObject yesButton;
	public Text cashText;
	public Text realMoneyText;

	static InfoWindowsCtrl instance;
	GameObject target;
	string yesMethod;
	string realMoneyMethod;

	void Awake()
	{
		instance = this;
	}

	// With showPrices the cash button (money) and the real-money button stand in for Yes.
	public static void AddInfo(GameObject target, string info, string yesMethod, bool showYes = true, string realMoneyMethod = "", bool showPrices = false, int money = 0, float realMoney = 0f)
	{
		instance.target = target;
		instance.yesMethod = yesMethod;
		instance.realMoneyMethod = realMoneyMethod;
		instance.infoText.text = info;
		instance.yesButton.SetActive(showYes);
		instance.cashText.text = "" + money;
		instance.cashText.gameObject.SetActive(showPrices);
		instance.realMoneyText.text = "$" + realMoney;
		instance.realMoneyText.gameObject.SetActive(showPrices);
		instance.window.SetActive(true);
	}

	public static void Clear()
	{
		instance.window.SetActive(false);
	}

	// Yes and the cash button.
	public void OnYes()
	{
		Clear();
		target.SendMessage(yesMethod);
	}

	// The window stays open until the purchase succeeds.
	public void OnRealMoney()
	{
		target.SendMessage(realMoneyMethod);
	}

	public void OnNo()
	{
		Clear();
	}
}
