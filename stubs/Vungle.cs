// Stand-in for the Vungle Android SDK's Unity plug-in (VungleAndroid, VungleAndroidManager): no ad
// server is reachable, so no video is available unless StubSettings.Ads names "vungle"; then
// playAd starts, views (30 of 30 seconds) and ends a video at once. Nothing is drawn.
using System;
using UnityEngine;

public static class VungleAndroid {

	public static void init(string appId)
	{
	}

	public static bool isVideoAvailable()
	{
		bool available = StubSettings.Ads.Contains("vungle");
		if (!available)
			Debug.Log("Vungle: no video available");
		return available;
	}

	public static void playAd(bool incentivized, string user)
	{
		if (!StubSettings.Ads.Contains("vungle"))
			return;
		Debug.Log("Vungle: plays a video");
		VungleAndroidManager.played();
	}
}

public static class VungleAndroidManager {

	public static event Action onAdStartEvent;
	public static event Action onAdEndEvent;
#pragma warning disable 67 // raised by the real SDK only
	public static event Action onCachedAdAvailableEvent;
#pragma warning restore 67
	public static event Action<double, double> onVideoViewEvent;

	internal static void played()
	{
		onAdStartEvent?.Invoke();
		onVideoViewEvent?.Invoke(30, 30);
		onAdEndEvent?.Invoke();
	}
}
