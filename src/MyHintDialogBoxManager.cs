using UnityEngine;

public class MyHintDialogBoxManager : MonoBehaviour {
	
	public UISprite SolveHintIcon;
	public UISprite ShowLetterHintIcon;
	public UISprite RemoveLetterHintIcon;
	
	private MyHintEnum _HintType;
	
	public GameObject OkButton;
	public GameObject CancelButton;
	
	public UILabel UILabelTitle;
	private string _TitleText;
	
	public UILabel UILabelMessage;
	private string _MessageText;
	
	//this = activate object;
	//new GameObject = activate other object;
	//new GameObject generates Awake() BUG (useless label, for example);
	//so, when I open the dialogbox again, a button (CancelButton) sends
	//OnClick to response of the previous dialogbox. That's why
	//clickDisabled BOOLEAN was created, so it would not respond
	//except to itself (I think it would respond OK = true && cancel = true)
	private bool clickDisabled;
	
	public delegate void DialogBoxResultDelegate(bool response);

    public DialogBoxResultDelegate dialogBoxDelegate;
	
	public MyHintEnum HintType {
        get{
            return _HintType;
        }
        set{
            _HintType = value;
			switch(_HintType) {
				case MyHintEnum.HINT_SOLVE_QUESTION:
					SolveHintIcon.enabled = true;
					ShowLetterHintIcon.enabled = false;
					RemoveLetterHintIcon.enabled = false;
					break;
				case MyHintEnum.HINT_SHOW_LETTER:
					SolveHintIcon.enabled = false;
					ShowLetterHintIcon.enabled = true;
					RemoveLetterHintIcon.enabled = false;
					break;
				case MyHintEnum.HINT_REMOVE_LETTER:
					SolveHintIcon.enabled = false;
					ShowLetterHintIcon.enabled = false;
					RemoveLetterHintIcon.enabled = true;
					break;
			}
		}
    }
	
	public string TitleText{
        get{
            return _TitleText;
        }
        set{
            _TitleText = value;
			UILabelTitle.text = _TitleText;
        }
    }
	
	public string MessageText{
        get{
            return _MessageText;
        }
        set{
            _MessageText = value;
			UILabelMessage.text = _MessageText;
        }
    }
	
	/// <summary>
	/// Starts disabled so a click is ignored before the dialog has been enabled.
	/// </summary>
	private void Awake () {
        clickDisabled = true;
        if(OkButton!=null)
        	UIEventListener.Get(OkButton).onClick = OkButtonOnClick;
		
        if(CancelButton!=null)
        	UIEventListener.Get(CancelButton).onClick = CancelButtonOnClick;
	}
	
	
	/// <summary>
	/// Clicks are accepted again each time the dialog is shown.
	/// </summary>
	private void OnEnable (){
		clickDisabled = false;
	}
	
	/// <summary>
	/// Returns early when the dialog is disabled, as Cancel does, so a double tap or a stale click
	/// does nothing.
	/// </summary>
	private void OkButtonOnClick(GameObject go) {
		if(clickDisabled)
			return;
		
		clickDisabled = true;
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		//delegate (calls function on the previous screen)
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		if(dialogBoxDelegate != null)
			dialogBoxDelegate(true);
	}
	
	/// <summary>
	/// Returns early when the dialog is disabled, so a stale click from an earlier dialog does
	/// nothing.
	/// </summary>
	private void CancelButtonOnClick(GameObject go) {
		if(clickDisabled)
			return;
		
		clickDisabled = true;
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		//delegate (calls function on the previous screen)
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		if(dialogBoxDelegate != null)
			dialogBoxDelegate(false);
	}
	
}
