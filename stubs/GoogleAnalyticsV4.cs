// Stand-in for Google Analytics: an event is logged, not sent.
public class GoogleAnalyticsV4
{
	public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

	public void LogEvent(string category, string action, string label, long value)
	{
		UnityEngine.Debug.Log("Event: " + category + " " + action + " " + label + " " + value);
	}
}
