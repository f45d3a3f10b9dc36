using UnityEngine;

/// <summary>
/// AdColony wrapper; when the zone has no video it passes the request on to Vungle through the
/// video ad manager.
/// </summary>
public class MyAdColonyManager : MonoBehaviour {

	public MyVideoAdManager VideoAdManager;

	private void OnEnable()
	{
		AdColony.OnVideoFinished += OnVideoFinished;
	}

	private void OnDisable()
	{
		AdColony.OnVideoFinished -= OnVideoFinished;
	}

	public void Initialize()
	{
		AdColony.Configure (MyGameConstants.ADCOLONY_CLIENT_OPTIONS, MyGameConstants.ADCOLONY_APPID, MyGameConstants.ADCOLONY_ZONEID);
	}

	public void PlayVideo()
	{
		if (AdColony.IsVideoAvailable (MyGameConstants.ADCOLONY_ZONEID))
		{
			AdColony.ShowVideoAd (MyGameConstants.ADCOLONY_ZONEID);
		}
		else
		{
			VideoAdManager.ShowVideo_TryAnother ("adcolony");
		}
	}

	private void OnVideoFinished(bool ad_was_shown)
	{
		if (ad_was_shown)
		{
			VideoAdManager.giveCoinsForPlayingVideo ();
		}
	}

}
