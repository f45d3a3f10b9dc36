using UnityEngine;

/// <summary>
/// Picks the network for interstitials and banners: Flurry first, then Tapjoy for interstitials;
/// past the last network it only logs.
/// </summary>
public class MyAdNetworkSelectManager : MonoBehaviour {

	public MyFlurryManager FlurryManager;
	public MyTapjoyManager TapjoyManager;

	public void ShowInterstitial()
	{
		FlurryManager.ShowInterstitial ();
	}

	public void ShowInterstitial_TryAnother(string from)
	{
		if (string.Equals (from, "flurry"))
		{
			TapjoyManager.ShowInterstitial ();
		}
		else
		{
			Debug.Log ("My AdNetworkSelect ShowInterstitial_TryAnother: " + from + ", no other network");
		}
	}

	public void ShowBanner_TryAnother(string from)
	{
		Debug.Log ("My AdNetworkSelect ShowBanner_TryAnother: " + from + ", no other network");
	}

}
