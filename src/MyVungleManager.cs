/*
 * Wraps the Vungle Android plugin as one step of the video chain. Start initializes it with
 * VUNGLE_APP_ID, and OnEnable and OnDisable attach and detach the event handlers. PlayVideo plays
 * a cached ad or hands over to Tapjoy through ShowVideo_TryAnother("vungle"), and the end-of-ad
 * event pays the reward through MyVideoAdManager.
 */
using UnityEngine;

public class MyVungleManager : MonoBehaviour {
	
	public MyVideoAdManager VideoAdManager;

	private void Start()
	{
		VungleAndroid.init(MyGameConstants.VUNGLE_APP_ID);
	}

	private void OnEnable()
	{
		VungleAndroidManager.onAdStartEvent += onAdStartEvent;
		VungleAndroidManager.onAdEndEvent += onAdEndEvent;
		VungleAndroidManager.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
		VungleAndroidManager.onVideoViewEvent += onVideoViewEvent;
	}
	
	
	private void OnDisable()
	{
		VungleAndroidManager.onAdStartEvent -= onAdStartEvent;
		VungleAndroidManager.onAdEndEvent -= onAdEndEvent;
		VungleAndroidManager.onCachedAdAvailableEvent -= onCachedAdAvailableEvent;
		VungleAndroidManager.onVideoViewEvent -= onVideoViewEvent;
	}

	public void PlayVideo()
	{
		if (VungleAndroid.isVideoAvailable ())
		{
			VungleAndroid.playAd (false, string.Empty);
		} 
		else 
		{
			VideoAdManager.ShowVideo_TryAnother ("vungle");
		}
	}

	private void onAdStartEvent()
	{
		Debug.Log ("My Vungle onAdStartEvent");
	}
	
	
	private void onAdEndEvent()
	{
		// Coins are paid whenever an ad ends, without checking how much of it was watched.
		VideoAdManager.giveCoinsForPlayingVideo ();
	}
	
	
	private void onCachedAdAvailableEvent()
	{
		Debug.Log ("My Vungle onCachedAdAvailableEvent");
	}
	
	
	private void onVideoViewEvent(double watched, double length)
	{
		Debug.Log ("My Vungle onVideoViewEvent. watched: " + watched + ", length: " + length);
	}

}
