/*
 * Drives Flurry banner, interstitial and video ads on Android and hands a space to another network
 * when Flurry has nothing for it. Show and play calls only request a fetch; the ad is displayed
 * later in spaceDidReceiveAdEvent, where two visibility flags let a banner or interstitial be
 * displayed once per request. Failures go back to MyAdNetworkSelectManager or MyVideoAdManager
 * under the name "flurry", and a completed video grants coins through MyVideoAdManager. Events are
 * routed by comparing the reported space name with the three ad space constants.
 */
using UnityEngine;

public class MyFlurryManager : MonoBehaviour {
	
	/// <summary>
	/// Its MyAdNetworkSelectManager component is looked up at each banner or interstitial failure
	/// to try the next network.
	/// </summary>
	public GameObject AdNetworkSelectManager;
	public MyVideoAdManager VideoAdManager;
	
	//control showing ads (more than one per screen) bugs
	private bool isBannerVisible;
	private bool isInterstitialVisible;
	
	/// <summary>
	/// Every handler added here is removed in OnDisable, so disabling and re-enabling the object
	/// leaves one subscription per event, not two.
	/// </summary>
	private void OnEnable ()
	{
		FlurryAndroidManager.adAvailableForSpaceEvent += adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent += onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent += onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent += onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent += onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent += onVideoCompletedEvent;
	}
	
	
	private void OnDisable ()
	{
		FlurryAndroidManager.adAvailableForSpaceEvent -= adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent -= onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent -= onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent -= onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent -= onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent -= onVideoCompletedEvent;
	}
	
	
	void Start () {
		// start a session, whether or not app has just been installed, enable event callbacks	
        FlurryAndroid.onStartSession( MyGameConstants.FLURRY_APP_API_KEY, true, false );
	}
	
	public void ShowBanner(MyBannerSizeEnum selectedBannerSize) {
		
		// An Empty size means no banner, so nothing is fetched and the flag keeps its value.
		if(selectedBannerSize==MyBannerSizeEnum.Empty)
			return;
		
		//force update onSpaceDidReceiveAd
		isBannerVisible=false;
		FlurryAndroid.fetchAdsForSpace(MyGameConstants.FLURRY_ID_BANNER,FlurryAdPlacement.BANNER_TOP);
	}
	
	public void ShowInterstitial()
	{
		//force update onSpaceDidReceiveAd
		isInterstitialVisible=false;
		FlurryAndroid.fetchAdsForSpace(MyGameConstants.FLURRY_ID_INTERSTITIAL,FlurryAdPlacement.INTERSTITIAL_MAIN_VIEW);
	}

	public void PlayVideo()
	{
		// Video has no visibility flag, so every receive event for the video space displays it.
		FlurryAndroid.fetchAdsForSpace(MyGameConstants.FLURRY_ID_VIDEO,FlurryAdPlacement.INTERSTITIAL_MAIN_VIEW);
	}

	public void DestroyBanner()
	{
		Debug.Log ("My Flurry DestroyBanner");
		FlurryAndroid.removeAd(MyGameConstants.FLURRY_ID_BANNER);
	}

	void adAvailableForSpaceEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry adAvailableForSpaceEvent: {0}", adSpace ) );
	}

	
	/// <summary>
	/// The banner is only handed off, while interstitial and video are also removed from Flurry
	/// before the next network is asked; clearing a flag lets a later receive event display again.
	/// </summary>
	void adNotAvailableForSpaceEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry adNotAvailableForSpaceEvent: {0}", adSpace ) );

		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER)) 
		{
			AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowBanner_TryAnother("flurry");
			isBannerVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) 
		{
			FlurryAndroid.removeAd(adSpace);
			AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowInterstitial_TryAnother("flurry");
			isInterstitialVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) 
		{
			FlurryAndroid.removeAd(adSpace);
			VideoAdManager.ShowVideo_TryAnother("flurry");
		}

	}
	
	/// <summary>
	/// Handles exactly as adNotAvailableForSpaceEvent does, so either failure event leads to the
	/// same fallback.
	/// </summary>
	void spaceDidFailToReceiveAdEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry spaceDidFailToReceiveAdEvent: {0}", adSpace ) );

		
		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER)) 
		{
			AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowBanner_TryAnother("flurry");
			isBannerVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) 
		{
			FlurryAndroid.removeAd(adSpace);
			AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowInterstitial_TryAnother("flurry");
			isInterstitialVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) 
		{
			FlurryAndroid.removeAd(adSpace);
			VideoAdManager.ShowVideo_TryAnother("flurry");
		}
	}
	

	void spaceDidReceiveAdEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry spaceDidReceiveAdEvent: {0}", adSpace ) );

		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER)) 
		{
			// A further receive event for a banner already displayed since the last ShowBanner is
			// ignored.
			if(!isBannerVisible)
			{
				FlurryAndroid.displayAd(MyGameConstants.FLURRY_ID_BANNER,FlurryAdPlacement.BANNER_TOP,1000);
				isBannerVisible = true;
			}
			
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL)) 
		{
			if(!isInterstitialVisible)
			{
				FlurryAndroid.displayAd(MyGameConstants.FLURRY_ID_INTERSTITIAL,FlurryAdPlacement.INTERSTITIAL_MAIN_VIEW,1000);
				isInterstitialVisible = true;
			}
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO)) 
		{
			FlurryAndroid.displayAd(MyGameConstants.FLURRY_ID_VIDEO,FlurryAdPlacement.INTERSTITIAL_MAIN_VIEW,1000);
		}
		
	}
	
	void onVideoCompletedEvent (string adSpace)
	{
		// The video space is cleared, then MyVideoAdManager grants the reward for this completion
		// event.
		FlurryAndroid.removeAd(adSpace);
		Debug.Log( string.Format( "My Flurry onVideoCompletedEvent: {0}", adSpace ) );
		VideoAdManager.giveCoinsForPlayingVideo();
	}
	
	void onAdClosedEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry onAdClosedEvent: {0}", adSpace ) );
		// The visibility flags are not reset here; only the next Show call or a failure event
		// clears them.
		FlurryAndroid.removeAd(adSpace);
	}
	
	void onApplicationExitEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry onApplicationExitEvent: {0}", adSpace ) );
	}
	
	void onRenderFailedEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry onRenderFailedEvent: {0}", adSpace ) );
	}
	
	void onAdClickedEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry onAdClickedEvent: {0}", adSpace ) );
	}
	
	void onAdOpenedEvent (string adSpace)
	{
		Debug.Log( string.Format( "My Flurry onAdOpenedEvent: {0}", adSpace ) );
	}
	
}
