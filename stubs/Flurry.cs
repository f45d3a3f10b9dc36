// Stand-in for the Flurry Android SDK's Unity plug-in (FlurryAndroid, FlurryAndroidManager,
// FlurryAdPlacement): no ad server is reachable, so a fetch fails unless StubSettings.Ads names
// "flurry"; then the space receives an ad, and displaying it opens, completes (spaces whose name
// ends in "Video" only) and closes it at once. Nothing is drawn.
using System;
using UnityEngine;

public enum FlurryAdPlacement {
	BANNER_TOP,
	INTERSTITIAL_MAIN_VIEW
}

public static class FlurryAndroid {

	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
	}

	public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement placement)
	{
		FlurryAndroidManager.fetched(adSpace, StubSettings.Ads.Contains("flurry"));
	}

	public static void displayAd(string adSpace, FlurryAdPlacement placement, long timeout)
	{
		if (!StubSettings.Ads.Contains("flurry"))
			return;
		Debug.Log("Flurry: shows an ad in " + adSpace);
		FlurryAndroidManager.displayed(adSpace);
	}

	public static void removeAd(string adSpace)
	{
	}
}

public static class FlurryAndroidManager {

#pragma warning disable 67 // raised by the real SDK only
	public static event Action<string> adAvailableForSpaceEvent;
	public static event Action<string> adNotAvailableForSpaceEvent;
	public static event Action<string> onApplicationExitEvent;
	public static event Action<string> onRenderFailedEvent;
	public static event Action<string> onAdClickedEvent;
#pragma warning restore 67
	public static event Action<string> onAdClosedEvent;
	public static event Action<string> spaceDidFailToReceiveAdEvent;
	public static event Action<string> spaceDidReceiveAdEvent;
	public static event Action<string> onAdOpenedEvent;
	public static event Action<string> onVideoCompletedEvent;

	internal static void fetched(string adSpace, bool received)
	{
		Action<string> handler = received ? spaceDidReceiveAdEvent : spaceDidFailToReceiveAdEvent;
		if (handler != null)
			handler(adSpace);
	}

	internal static void displayed(string adSpace)
	{
		onAdOpenedEvent?.Invoke(adSpace);
		if (adSpace.EndsWith("Video"))
			onVideoCompletedEvent?.Invoke(adSpace);
		onAdClosedEvent?.Invoke(adSpace);
	}
}
