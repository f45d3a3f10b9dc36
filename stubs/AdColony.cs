// Stand-in for AdColony's Unity plug-in (AdColony): no ad server is reachable, so no video is
// available unless StubSettings.Ads names "adcolony"; then ShowVideoAd reports a finished video at
// once. Nothing is drawn.
using UnityEngine;

public static class AdColony {

	public delegate void VideoFinishedDelegate(bool ad_was_shown);

	public static VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
	}

	public static bool IsVideoAvailable(string zone_id)
	{
		bool available = StubSettings.Ads.Contains("adcolony");
		if (!available)
			Debug.Log("AdColony: no video available in " + zone_id);
		return available;
	}

	public static bool ShowVideoAd(string zone_id)
	{
		if (!StubSettings.Ads.Contains("adcolony"))
			return false;
		Debug.Log("AdColony: plays a video in " + zone_id);
		if (OnVideoFinished != null)
			OnVideoFinished(true);
		return true;
	}
}
