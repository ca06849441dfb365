// Stand-in for the ad network: showing an interstitial only logs it.
public static class AdNetwork
{
	public static void ShowInterstitial() { UnityEngine.Debug.Log("Ad: interstitial shown"); }
}
