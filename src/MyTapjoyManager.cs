/*
 * Connects to Tapjoy and serves its ads and currency. OnEnable subscribes the handlers and
 * connects. On a successful connect, the notice, video and interstitial placements are created and
 * requested, and the currency balance is fetched. When an interstitial or video is not ready, the
 * request passes to another network through MyAdNetworkSelectManager or MyVideoAdManager, tagged
 * "tapjoy".
 */
using UnityEngine;
using TapjoyUnity;

public class MyTapjoyManager : MonoBehaviour {

	public UILabel TopBarCoinLabel;
	public MyVideoAdManager VideoAdManager;
	public GameObject AdNetworkSelectManager;
	public TJPlacement Placement_Notice, Placement_Video, Placement_Interstitial;

	/// <summary>
	/// Set only when PlayVideo shows a Tapjoy video, so a completion event pays coins only for a
	/// video this class started. It is cleared after each completion.
	/// </summary>
	private bool payVideo;

	void OnEnable()
	{
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		TJPlacement.OnContentReady += HandlePlacementContentReady;
		Tapjoy.OnVideoStart += HandleVideoStart;
		Tapjoy.OnVideoError += HandleVideoError;
		Tapjoy.OnVideoComplete += HandleVideoComplete;

		// Handlers are attached before connecting, so a success event raised during the connect
		// still reaches HandleConnectSuccess.
		TapjoyConnect ();
	}
	
	void OnDisable()
	{
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		TJPlacement.OnContentReady -= HandlePlacementContentReady;
		Tapjoy.OnVideoStart -= HandleVideoStart;
		Tapjoy.OnVideoError -= HandleVideoError;
		Tapjoy.OnVideoComplete -= HandleVideoComplete;
	}

	public void TapjoyConnect()
	{
		if (!Tapjoy.IsConnected)
		{
			Tapjoy.Connect();
		}
	}

	public void ShowInterstitial()
	{
		// Content must be both available and ready; if either check fails, the interstitial goes
		// to another network.
		if (Placement_Interstitial.IsContentAvailable()) 
		{
			if (Placement_Interstitial.IsContentReady ()) 
			{
				Placement_Interstitial.ShowContent ();
			} 
			else 
			{
				AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager> ().ShowInterstitial_TryAnother ("tapjoy");
			}
		} 
		else 
		{
			AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager> ().ShowInterstitial_TryAnother ("tapjoy");
		}
	}

	public void PlayVideo()
	{
		if (Placement_Video.IsContentAvailable()) 
		{
			if (Placement_Video.IsContentReady ()) 
			{
				Placement_Video.ShowContent ();
				payVideo = true;
			} 
			else 
			{
				VideoAdManager.ShowVideo_TryAnother("tapjoy");
			}
		} 
		else 
		{
			VideoAdManager.ShowVideo_TryAnother("tapjoy");
		}
	}

    public void TapjoyOfferWall_OnClick()
	{
		Tapjoy.ShowOffers();
	}

    public void TapjoyReceiveEarnedMoney()
	{
		Tapjoy.GetCurrencyBalance();
	}
	
	void RequestNoticePlacement()
	{
		// The null check keeps a reconnect from creating a second placement. A placement assigned
		// in the Inspector is kept and is not requested here.
		if(Placement_Notice == null)
		{
			Placement_Notice = TJPlacement.CreatePlacement("NoticePlacement");
			if(Placement_Notice != null)
			{
				Placement_Notice.RequestContent();
			}
		}
	}

	void RequestVideoPlacement()
	{
		if(Placement_Video == null)
		{
			Placement_Video = TJPlacement.CreatePlacement("VideoPlacement");
			if(Placement_Video != null)
			{
				Placement_Video.RequestContent();
			}
		}
	}

	void RequestInterstitialPlacement()
	{
		if(Placement_Interstitial == null)
		{
			Placement_Interstitial = TJPlacement.CreatePlacement("InterstitialPlacement");
			if(Placement_Interstitial != null)
			{
				Placement_Interstitial.RequestContent();
			}
		}
	}

    public void HandleConnectSuccess()
    {
		RequestNoticePlacement ();
		RequestVideoPlacement ();
		RequestInterstitialPlacement ();

        TapjoyReceiveEarnedMoney();
    }
    
    public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {
		int coinQuant = MyPlayerPrefsManager.loadCoin ();
		// The whole Tapjoy balance is added to the local coins and then spent on Tapjoy, so the
		// same amount is not credited again on the next query. For example, 100 local coins and 30
		// earned saves 130 and spends 30.
		MyPlayerPrefsManager.saveCoin(coinQuant + balance);

		if (TopBarCoinLabel != null && TopBarCoinLabel.enabled == true)
		{
			TopBarCoinLabel.text = (coinQuant + balance).ToString();
		}

		Tapjoy.SpendCurrency(balance);
    }

    public void HandlePlacementContentReady(TJPlacement placement)
    {
		// Only the notice placement is shown as soon as its content is ready; video and
		// interstitial content wait for PlayVideo or ShowInterstitial.
		if(placement.IsContentAvailable() && placement.GetName() == "NoticePlacement")
		{
			placement.ShowContent();
		}
    }

	public void HandleVideoStart()
	{
	}

	public void HandleVideoError(string status)
	{
		// In MyVideoAdManager, "tapjoy" is the last network in the chain, so an error here ends in
		// the try-tomorrow toast.
		VideoAdManager.ShowVideo_TryAnother ("tapjoy");
	}

	public void HandleVideoComplete()
	{
		if (payVideo)
		{
			VideoAdManager.giveCoinsForPlayingVideo();
		}

		payVideo = false;
	}

}
