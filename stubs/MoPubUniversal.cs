// Stand-in for the MoPub ads SDK (MoPubUniversal): no real ads; requests fill a frame later while online.
using System;
using System.Collections.Generic;
using UnityEngine;

[Flags]
public enum MoPubAdPos
{
	Center = 1,
	Bottom = 2
}

public static class MoPubUniversal
{
	public static event Action BannerReceivedEvent, BannerReceiveFailedEvent;
	public static event Action InterstitialReceivedEvent, InterstitialReceiveFailedEvent, InterstitialClosedEvent, InterstitialShowFailedEvent;
	public static event Action VideoInterstitialReceivedEvent, VideoInterstitialReceiveFailedEvent, VideoInterstitialClosedEvent;
	public static event Action<string> VideoAdFinishedEvent;
#pragma warning disable 67 // never raised: no AdColony, no connection watcher
	public static event Action ForceAdColonyRequestEvent;
	public static event Action<string> ConnectionAvailableStateEvent;
#pragma warning restore 67

	static HashSet<string> ready = new(); // ad unit ids loaded and not yet shown
	static string banner;

	public static void Init()
	{
		Debug.Log("MoPub: init");
	}

	/// <summary>
	/// At a phone's nominal 320 dpi: 2 pixels a dp; a tablet banner is 728 dp wide.
	/// </summary>
	public static float GetScreenInchSize()
	{
		return (float)Math.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / 320f;
	}

	public static bool CanFitTabletBanner()
	{
		return Screen.width / 2f >= 728f;
	}

	static void Request(string kind, string id, Action<bool> answer)
	{
		Debug.Log("MoPub: " + kind + " " + id + " requested");
		Engine.Later(() =>
		{
			bool online = Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("MoPub: " + kind + " " + id + (online ? " received" : " failed (offline)"));
			if (online && kind != "banner")
				ready.Add(id);
			answer(online);
		});
	}

	public static void RequestInterstitial(string id)
	{
		Request("interstitial", id, ok => (ok ? InterstitialReceivedEvent : InterstitialReceiveFailedEvent)?.Invoke());
	}

	public static void RequestVideoInterstitial(string id)
	{
		Request("video", id, ok => (ok ? VideoInterstitialReceivedEvent : VideoInterstitialReceiveFailedEvent)?.Invoke());
	}

	public static bool IsInterstitialReady(string id)
	{
		return ready.Contains(id);
	}

	public static bool IsVideoInterstitialReady(string id)
	{
		return ready.Contains(id);
	}

	/// <summary>
	/// A ready ad is shown and closed a frame later (a video first finishes, "true"); else a
	/// frame later the interstitial's show fails.
	/// </summary>
	public static void ShowInterstitial(string id)
	{
		bool shown = ready.Remove(id);
		Debug.Log("MoPub: interstitial " + id + (shown ? " shown" : " not ready"));
		Engine.Later(() =>
		{
			if (shown)
				Debug.Log("MoPub: interstitial " + id + " closed");
			(shown ? InterstitialClosedEvent : InterstitialShowFailedEvent)?.Invoke();
		});
	}

	public static void ShowVideoInterstitial(string id)
	{
		bool shown = ready.Remove(id);
		Debug.Log("MoPub: video " + id + (shown ? " shown" : " not ready"));
		if (!shown)
			return;
		Engine.Later(() =>
		{
			Debug.Log("MoPub: video " + id + " finished and closed");
			VideoAdFinishedEvent?.Invoke("true");
			VideoInterstitialClosedEvent?.Invoke();
		});
	}

	public static void CreateStandardBanner(string id, MoPubAdPos position)
	{
		banner = id;
		Request("banner", id + " at " + position, ok =>
		{
			if (banner == id)
				(ok ? BannerReceivedEvent : BannerReceiveFailedEvent)?.Invoke();
		});
	}

	public static void DestroyBanner()
	{
		if (banner != null)
			Debug.Log("MoPub: banner " + banner + " destroyed");
		banner = null;
	}
}
