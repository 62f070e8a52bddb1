// Stand-in for the Google Universal Analytics plugin: hits are logged, nothing is sent.
using UnityEngine;

public class GoogleUniversalAnalytics
{
	public static readonly GoogleUniversalAnalytics Instance = new GoogleUniversalAnalytics();

	public void sendAppScreenHit(string screenName)
	{
		Debug.Log("Analytics: screen " + screenName);
	}

	public void sendEventHit(string eventCategory, string eventAction, string eventLabel = null, int eventValue = -1)
	{
		Debug.Log("Analytics: event " + eventCategory + " / " + eventAction + (eventLabel == null ? "" : " / " + eventLabel) + (eventValue < 0 ? "" : " = " + eventValue));
	}
}
