// Stand-in for the app store's billing: every purchase answers unpaid, unless a test's own call sets pays.
public static class Store
{
	public static bool pays;

	public static bool Purchase(string key)
	{
		UnityEngine.Debug.Log("Store: " + key + (pays ? " paid" : " not paid"));
		return pays;
	}
}
