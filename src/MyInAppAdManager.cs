/*
 * Shows the in-app ad list screen. Each time it is enabled or the app resumes, old rows are
 * removed and, if a network is reported, the list is requested with platform and language, then
 * parsed into one button row per ad under the scroll view grid. Clicking a row opens its stored
 * URL, and the back button returns to the previous screen.
 */
using UnityEngine;
using System.Collections;
using System;

public class MyInAppAdManager : MonoBehaviour {
	
	public GameObject LblAdOrder_Prefab;
    public GameObject lbl_verifyInternet;
    public GameObject lbl_loading;
    public GameObject BackButton;
	
	private void Awake () {
        if(BackButton!=null)
		    UIEventListener.Get(BackButton).onClick = BackButtonOnClick;
	}
	
	/// <summary>
	/// Rows are cleared and reloaded each time the screen is shown, so stale entries never stay; a
	/// download still pending is stopped first, so its rows are not added too.
	/// </summary>
	private void OnEnable () {
		StopAllCoroutines();
		DestroyInAppAdButtons();
        if(IsThereInternetConnection()){
            lbl_verifyInternet.SetActive(false);
            lbl_loading.SetActive(true);
			StartCoroutine(loadAdsNew ());
        }
        else
        {
            lbl_verifyInternet.SetActive(true);
            lbl_loading.SetActive(false);
        }
	}
    
    /// <summary>
    /// Resuming reruns the whole refresh; pausing does nothing.
    /// </summary>
    private void OnApplicationPause(bool pause) {
        if(!pause)
            OnEnable ();
    }
	
	private void DestroyInAppAdButtons() {
		GameObject parentGrid = GameObject.Find("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");
		
		while(parentGrid.transform.childCount>0)
			NGUITools.Destroy(parentGrid.transform.GetChild(0).gameObject);
		
		parentGrid.GetComponent<UIGrid>().Reposition();
	}
	
	private void BackButtonOnClick(GameObject receivedObj) {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	IEnumerator loadAdsNew()
	{
		WWWForm form = new WWWForm();
		form.AddField("platform", MyGameConstants.IN_APP_AD_PLATFORM);
		form.AddField("language", Localization.language);

        WWW InAppAdData = new WWW(MyGameConstants.IN_APP_AD_URL, form);
        yield return InAppAdData;
        // The loading label is hidden on both success and error; on error the no-connection label
        // is shown instead.
        lbl_loading.SetActive(false);

		if(InAppAdData.error!=null){
            Debug.Log(InAppAdData.error);
			lbl_verifyInternet.SetActive(true);
		}
        else
        {
		    showAd (InAppAdData.text);
        }
	}
	
	private void showAd(string adString){
		GameObject parentGrid = GameObject.Find("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");
		// The reply is a flat '|' list with four fields per ad: name, description, icon file and
		// URL; 9 fields give 9 / 4 = 2 ads and the last field is ignored.
		string[] appValues = adString.Split('|');
		int adAmount = (appValues.Length/4);
		
		for(int i=0; i<adAmount; i++)
		{
			GameObject newInstance = NGUITools.AddChild (parentGrid,LblAdOrder_Prefab);
			newInstance.name = (MyGameConstants.PREFIX_IN_APP_AD_ID+i).ToString();
			
      		MyInAppAdButtonManager myInAppAdButtonManager = newInstance.GetComponent<MyInAppAdButtonManager>();
			myInAppAdButtonManager.appOrder = (i+1).ToString();
			myInAppAdButtonManager.appName = appValues[4*i];
			// A "<br>" in a description becomes a line break in the label.
			myInAppAdButtonManager.appDescription = appValues[4*i+1].Replace("<br>","\n");
			myInAppAdButtonManager.appIcon = appValues[4*i+2];
			myInAppAdButtonManager.appURL = appValues[4*i+3];
			
			UIEventListener.Get (newInstance).onClick = AdButtonOnClick;
		}
		
		parentGrid.GetComponent<UIGrid>().Reposition();
		GameObject scrollViewInAppAd = GameObject.Find("/UI Root/Camera/InAppAdScreen/Scrollview");
		// Setting the scroll bar to 0 returns the view to its start for the new list.
		scrollViewInAppAd.GetComponent<UIScrollBar>().value = 0;
	}
	
	private void AdButtonOnClick(GameObject ReceivedGO) {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        Application.OpenURL(ReceivedGO.GetComponent<MyInAppAdButtonManager>().appURL);
	}
    
    private bool IsThereInternetConnection() {
        // Only checks that some network is reported; a failing server is handled in loadAdsNew.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        else
            return true;
    }
}
