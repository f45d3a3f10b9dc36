/*
 * Shares the game on Facebook for a coin reward and posts a screenshot to the player's photos.
 * Each public entry point checks the SDK state and starts at the step it still needs: initialize,
 * then log in, then act, with each step passed as the callback of the one before. The reward and a
 * shared flag are saved through MyPlayerPrefsManager, and Start reads that flag to keep the share
 * button disabled.
 */
using UnityEngine;
using System.Collections;

public class MyFacebookManager : MonoBehaviour {
	
	public UILabel TopBarCoinLabel;
    public UIButton FacebookAppShareButton;
	
	void Start() {
		// A share already made keeps its button disabled across starts.
		if (MyPlayerPrefsManager.loadIfSharedAppUsingFacebook() == 1) {
			FacebookAppShareButton.isEnabled = false;
		}
	}
	
    /// <summary>
    /// On a fresh start this runs FB.Init, whose callback logs in, whose callback opens the feed,
    /// so one tap covers the whole chain.
    /// </summary>
    public void FacebookAppShareForCoins() {
        Debug.Log("Facebook. FacebookAppShareForCoins");
        if (!FB.IsInitialized) {
            Debug.Log("Facebook. if (!FB.IsInitialized)");
            FacebookInitialize();
        } else if (!FB.IsLoggedIn) {
            Debug.Log("Facebook. if (!FB.IsLoggedIn)");
            FacebookLogin();
        } else {
            Debug.Log("Facebook. if (is Initialized and Logged)");
            FacebookFeed();
        }
    }
	
	/// <summary>
	/// Initialization and login go on to the screenshot, never to the coin feed.
	/// </summary>
	public void FacebookAppShareScreenshot() {
		Debug.Log("Facebook. FacebookAppShareScreenshot");
        if (!FB.IsInitialized) {
            Debug.Log("Facebook. if (!FB.IsInitialized)");
            FB.Init(FacebookAppShareScreenshot, OnHideUnity, null);
        } else if (!FB.IsLoggedIn) {
            Debug.Log("Facebook. if (!FB.IsLoggedIn)");
            FB.Login("email", result => FacebookTakeScreenshot());
        } else {
            Debug.Log("Facebook. if (is Initialized and Logged)");
            StartCoroutine(TakeScreenshot());
        }
	}
	
	private void FacebookInitialize() {
		Debug.Log("Facebook. FacebookInitialize()");
        FB.Init(FacebookLogin, OnHideUnity, null);
    }
	
	private void FacebookLogin() {
		Debug.Log("Facebook. FacebookLogin()");
        // The login result goes to the FBResult overload below, which drops it and opens the feed.
        FB.Login("email", FacebookFeed);
    }
	
	private void FacebookFeed() {
		Debug.Log("Facebook. FacebookFeed()");
        FB.Feed(
            
            string.Empty, // to 
            MyGameConstants.APP_WEB_URL, // link 
            Localization.Get("AppName"), // name
            MyGameConstants.COMPANY_URL, // caption
            Localization.Get("AppDescription"), // description
            string.Empty, // picture
            string.Empty, // mediaSource
            string.Empty, // actionName
            string.Empty, // actionLink
            string.Empty, // reference
            null, // properties
            FacebookFeedCallback // callback
            );
		
		// Coins are added as soon as the feed call returns, without waiting for
		// FacebookFeedCallback; with 35 saved coins the new total is 35 + 10 = 45.
		int intCoins = MyPlayerPrefsManager.loadCoin();
        MyPlayerPrefsManager.saveCoin(intCoins + MyGameConstants.COIN_FACEBOOK_APP_SHARE);
        
        // The label is only updated when present and enabled, but the saved total changes either
        // way.
        if (TopBarCoinLabel != null && TopBarCoinLabel.enabled) {
            TopBarCoinLabel.text = (intCoins + MyGameConstants.COIN_FACEBOOK_APP_SHARE).ToString();
        } 
		
		// Saving the flag makes Start disable the button on later launches as well as now.
		MyPlayerPrefsManager.saveIfSharedAppUsingFacebook(1);
        FacebookAppShareButton.isEnabled = false;
	}
	
	/// <summary>
	/// Matches the callback signature FB.Login expects; the login result is not read.
	/// </summary>
	private void FacebookFeed(FBResult result) {
        FacebookFeed();
    }
	
	private void FacebookFeedCallback(FBResult response) {
	}
	
	private void OnHideUnity(bool isGameShown) {
        Debug.Log("Facebook. OnHideUnity(bool isGameShown) isGameShown=" + isGameShown);
    }
	
	public void FacebookTakeScreenshot () {
        StartCoroutine(TakeScreenshot());
    }

    IEnumerator TakeScreenshot()
    {
        // Waits until the frame has finished rendering so ReadPixels captures the completed
        // screen.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // The texture is only needed for encoding, so it is destroyed as soon as the PNG bytes
        // exist.
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");
        // Uploads the PNG as a multipart form to the logged-in user's photos;
        // TakeScreenshotCallback does not read the result.
        FB.API("me/photos", Facebook.HttpMethod.POST, TakeScreenshotCallback, wwwForm);
    }

    void TakeScreenshotCallback (FBResult result){
    }

}
