/*
 * Wires the optional back and coin shop buttons of a top bar, skipping any button left unassigned.
 * Back plays the click sound and returns to the previous screen, while the coin shop button opens
 * the coin shop dialog.
 */
using UnityEngine;

public class MyTopBarManager : MonoBehaviour {

	public GameObject BackButton, CoinShopButton;

	void Awake()
	{
		if (BackButton != null) 
		{
			UIEventListener.Get(BackButton).onClick = this.BackButtonOnClick;
		}
		
		if (CoinShopButton != null) 
		{
			UIEventListener.Get(CoinShopButton).onClick = this.CoinShopButtonOnClick;
		}
	}

	void OnEnable()
	{

	}
	
	private void BackButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void CoinShopButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox (MyScreensEnum.CoinShopDialogBox);
	}

}
