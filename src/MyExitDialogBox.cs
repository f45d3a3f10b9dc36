/*
 * Confirmation popup with two buttons: Exit plays a click, closes the popup and quits the
 * application, while Back plays a click and only closes the popup.
 */
using UnityEngine;

public class MyExitDialogBox : MonoBehaviour {

	public GameObject ExitButton;
	public GameObject BackButton;
	
	// Use this for initialization
	void Awake () {
		
		UIEventListener.Get(ExitButton).onClick = ExitButtonOnClick;
		UIEventListener.Get(BackButton).onClick = BackButtonOnClick;
	}
	
	public void ExitButtonOnClick(GameObject go){
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		// Application.Quit is ignored in the Unity editor, so there only the popup closes.
		Application.Quit();
	}
	
	public void BackButtonOnClick(GameObject go){
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
}
