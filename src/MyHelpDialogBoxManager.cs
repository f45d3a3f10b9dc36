/*
 * Wires the close button to play the click sound and return to the previous screen through
 * MyScreensLoader.GoBack.
 */
using UnityEngine;

public class MyHelpDialogBoxManager : MonoBehaviour {
	
	public GameObject CloseButton;
	
    private void Awake () {
		UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
	}
	
	private void CloseButtonOnClick(GameObject GO_received) {
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
}
