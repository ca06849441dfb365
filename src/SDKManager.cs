/// <summary>
/// A single lazily made instance buys through Store, calling BuySucceeded only on payment, and
/// shows interstitials until CloseAdMobeInterstitialAllTheTime turns them off for the rest of the
/// run.
/// </summary>
public class SDKManager
{
	static SDKManager instance;
	public bool isAdmobInterstitialOpen = true;

	public static SDKManager Instance()
	{
		if (instance == null)
		{
			instance = new SDKManager();
		}
		return instance;
	}

	public void BillItem(SDKComponent buyer, string key)
	{
		if (Store.Purchase(key))
		{
			buyer.BuySucceeded();
		}
	}

	public void CloseAdMobeInterstitialAllTheTime()
	{
		isAdmobInterstitialOpen = false;
	}

	public void ShowInterstitial()
	{
		if (isAdmobInterstitialOpen)
		{
			AdNetwork.ShowInterstitial();
		}
	}
}
