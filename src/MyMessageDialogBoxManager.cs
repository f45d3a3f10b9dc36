using UnityEngine;

/// <summary>
/// Shows one message with an OK button; a delegate set after the message runs once the dialog
/// closes, and setting a new message drops it.
/// </summary>
public class MyMessageDialogBoxManager : MonoBehaviour {

	public GameObject OkButton;

	public UILabel UILabelMessage;
	private string _MessageText;

	public delegate void DialogBoxResultDelegate();
	public DialogBoxResultDelegate dialogBoxDelegate;

	public string MessageText
	{
		get{ return _MessageText;}
		set{ _MessageText = value;
			UILabelMessage.text = _MessageText;
			dialogBoxDelegate = null;}
	}

	private void Awake()
	{
		UIEventListener.Get(OkButton).onClick = OkButtonOnClick;
	}

	private void OkButtonOnClick(GameObject go)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		if(dialogBoxDelegate != null)
			dialogBoxDelegate();
	}

}
