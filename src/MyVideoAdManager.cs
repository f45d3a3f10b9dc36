/*
 * Chooses which network plays a rewarded video and pays for it, within a daily limit. ShowVideo
 * starts with Flurry. A network that cannot play calls ShowVideo_TryAnother with its own name,
 * which moves on through AdColony, Vungle and Tapjoy and ends with a try-tomorrow toast. Each step
 * rechecks verifyIfPlayVideo, and giveCoinsForPlayingVideo adds the reward and counts the play
 * toward the limit.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MyVideoAdManager : MonoBehaviour {
	
	public UILabel TopBarCoinLabel;
	public MyVungleManager VungleManager;
	public MyFlurryManager FlurryManager;
	public MyAdColonyManager AdColonyManager;
	public MyTapjoyManager TapjoyManager;

	public void ShowVideo_TryAnother(string from)
	{
		if(verifyIfPlayVideo())
		{	
			if(String.Equals(from, "flurry"))
			{
				// AdColony is initialized right before it is asked to play.
				AdColonyManager.Initialize ();
				AdColonyManager.PlayVideo ();
			}
			else if(String.Equals(from, "adcolony"))
			{
				VungleManager.PlayVideo ();
			}
			else if(String.Equals(from, "vungle"))
			{
				TapjoyManager.PlayVideo ();
			}
			else if(String.Equals(from, "tapjoy"))
			{
				// Tapjoy is the last network, so its failure shows the toast; an unrecognized name
				// does nothing.
				GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenToastMessage (Localization.Get("AdColonyTryTomorrow"));
			}
		}
		else
		{
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenToastMessage (Localization.Get("AdColonyTryTomorrow"));
		}
	}
	
	public void ShowVideo()
	{
		if(verifyIfPlayVideo())
		{	
			FlurryManager.PlayVideo ();
		}
		else
		{
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenToastMessage (Localization.Get("AdColonyTryTomorrow"));

		}
	}
	
	public void giveCoinsForPlayingVideo()
	{
		int coinQuant = MyPlayerPrefsManager.loadCoin ();
		MyPlayerPrefsManager.saveCoin(coinQuant + MyGameConstants.COIN_WATCH_VIDEO);
		
		if (TopBarCoinLabel != null && TopBarCoinLabel.enabled == true)
		{
			TopBarCoinLabel.text = (coinQuant + MyGameConstants.COIN_WATCH_VIDEO).ToString();
		}

		// The count raised here is what verifyIfPlayVideo compares with MAX_VIDEO_PLAY_PER_DAY.
		MyPlayerPrefsManager.saveVideoPlayTimes (MyPlayerPrefsManager.loadVideoPlayTimes () + 1);
	}

	public bool verifyIfPlayVideo()
	{
		System.DateTime dtNow, dtLastVideo;
		string sDateTimeNow, sLastVideoDateTime;
		const string dateFormat = "MM-dd-yy hh:mm:ss";

		sDateTimeNow = System.DateTime.Now.ToString (dateFormat);
		dtNow = System.DateTime.ParseExact(sDateTimeNow, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
		sLastVideoDateTime = MyPlayerPrefsManager.loadLastVideoDateTime ();
		
		// With no saved stamp, the count starts at zero and play is allowed.
		if(sLastVideoDateTime.Equals(string.Empty))
		{
			MyPlayerPrefsManager.saveVideoPlayTimes (0);
			MyPlayerPrefsManager.saveLastVideoDateTime(sDateTimeNow);

			return true;
		}
		
		dtLastVideo = System.DateTime.ParseExact(sLastVideoDateTime, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
		
		// A new date resets both the count and the stamp; the stamp changes only on such a reset,
		// not on each play.
		if (dtLastVideo.Date < dtNow.Date)
		{
			MyPlayerPrefsManager.saveVideoPlayTimes (0);
			MyPlayerPrefsManager.saveLastVideoDateTime(sDateTimeNow);
			
			return true;
		}
		else if (dtLastVideo.Date > dtNow.Date)
		{
			// A stamp dated after today is reset to now and play is refused, leaving the count
			// unchanged.
			MyPlayerPrefsManager.saveLastVideoDateTime(sDateTimeNow);
			
			return false;
		}

		int videoPlayTimes = MyPlayerPrefsManager.loadVideoPlayTimes();

		// If the limit were 3, counts 0, 1 and 2 allow play, and after the third paid video the
		// check returns false until the date changes.
		if (videoPlayTimes < MyGameConstants.MAX_VIDEO_PLAY_PER_DAY)
		{
			return true;
		}

		return false;
	}

}
