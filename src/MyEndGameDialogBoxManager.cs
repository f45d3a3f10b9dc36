using UnityEngine;

/// <summary>
/// Shown when the whole game is finished. It has no coin reward or animation.
/// </summary>
public class MyEndGameDialogBoxManager : MonoBehaviour {
	
	/* THIS SCREEN SHOWS WHEN THE USER FINISHES THE GAME */

	//Buttons
	public GameObject NextButton;
	
	public delegate void DialogBoxResultDelegate();
    public DialogBoxResultDelegate dialogBoxDelegate;
	
	//GameManager
	public MyQuestionManager QuestionManager;
	
	private bool clickDisabled;

	// Use this for initialization
	void Awake () {
		// add the delegate for the buttons
		if(NextButton != null){
			UIEventListener.Get(NextButton).onClick = NextButtonOnClick;
		}
	}

    void OnEnable()
    {
        clickDisabled = true;

        NextButton.GetComponent<UIButton>().isEnabled = true;
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundEndGame();

        //Saves the game as finished
        QuestionManager.SaveNewSolvedGameToDB();

        clickDisabled = false;
    }

	public void NextButtonOnClick(GameObject go){
		if (clickDisabled)
			return;
		
		clickDisabled = true;
		
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		//Close the popup
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		// Runs after GoBack, and the delegate must be assigned.
		dialogBoxDelegate();
	}
}
