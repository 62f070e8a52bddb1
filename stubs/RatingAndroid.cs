// Stand-in for the Android app-rating plugin: logs the store page it would open.
using UnityEngine;

public static class RatingAndroid
{
	public static void SetCallbackName(string objectName)
	{
		Debug.Log("Rating: callbacks to " + objectName);
	}

	/// <summary>
	/// Opens the shop's page ("AND": Google Play); false while offline.
	/// </summary>
	public static bool Show(string shopType, string productId)
	{
		return Open(shopType + " store page" + (string.IsNullOrEmpty(productId) ? "" : " of " + productId));
	}

	public static bool ShowWithManualLink(string link)
	{
		return Open(link);
	}

	static bool Open(string page)
	{
		bool online = Application.internetReachability != NetworkReachability.NotReachable;
		Debug.Log(online ? "Rating: opened " + page : "Rating: offline, " + page + " not opened");
		return online;
	}
}
