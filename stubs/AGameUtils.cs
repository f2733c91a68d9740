// Stand-in for the analytics wrapper: nothing is sent; each call prints what it would log.
using UnityEngine;

public static class AGameUtils
{
	public static void initAnalytics() => Debug.Log("Analytics: started");

	public static void LogAnalyticEvent(string eventName) => Debug.Log("Analytics: event " + eventName);
}
