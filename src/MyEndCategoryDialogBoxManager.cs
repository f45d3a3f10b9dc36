/*
 * Shows the end-of-category popup. On each enable it records the category as solved and, only the
 * first time, adds COIN_SOLVE_CATEGORY coins to the saved balance. Clicking Next plays a coin
 * animation that counts the top-bar label up one coin per step while the screen is marked busy,
 * then closes the popup and calls dialogBoxDelegate. OnEnable sets AmountOfReceivedCoins for
 * CoinAnimation to read, and clickDisabled lets one click through per showing.
 */
using UnityEngine;
using System.Collections;

public class MyEndCategoryDialogBoxManager : MonoBehaviour {
	
	/* THIS SCREEN SHOWS WHEN THE USER FINISHES A CATEGORY */

	//Buttons
	public GameObject NextButton;
	
	//Labels
	public UILabel LabelCoin;
	/// <summary>
	/// Coin flies from Coin_InitialPosition to TopBarCoin once per coin, while LabelTopBarCoin
	/// shows the running total.
	/// </summary>
	public GameObject Coin;
	public GameObject Coin_InitialPosition;
	public GameObject TopBarCoin;
	public UILabel LabelTopBarCoin;
	
	public delegate void DialogBoxResultDelegate();
    /// <summary>
    /// Invoked after GoBack at the end of CoinAnimation; it must be assigned before Next is
    /// clicked, since a null delegate throws there.
    /// </summary>
    public DialogBoxResultDelegate dialogBoxDelegate;
	
	//GameManager
	public MyQuestionManager QuestionManager;
	
	private int AmountOfReceivedCoins;
	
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
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundEndCategory();
        //Verifies if the category is already finished
        if (!QuestionManager.VerifyIfSolvedCategoryFromDB())
        {
            // The check runs before the save, so the reward is paid only on the first completion;
            // a later showing takes the else branch with 0 coins.
            QuestionManager.SaveNewSolvedCategoryToDB();
            AmountOfReceivedCoins = MyGameConstants.COIN_SOLVE_CATEGORY;
            // The balance is saved at once, before any animation, so CoinAnimation recovers the
            // old balance by subtraction.
            MyPlayerPrefsManager.saveCoin(MyPlayerPrefsManager.loadCoin() + AmountOfReceivedCoins);
            LabelCoin.text = AmountOfReceivedCoins.ToString();
        }
        else
        {
            LabelCoin.text = "0";
            AmountOfReceivedCoins = 0;
        }

        clickDisabled = false;
    }

	public void NextButtonOnClick(GameObject go){
		if (clickDisabled)
			return;
		
		// This flag is not reset after the click; only the next OnEnable clears it, so each
		// showing accepts one click.
		clickDisabled = true;

        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        StartCoroutine(CoinAnimation());

	}

    private IEnumerator CoinAnimation()
    {

        // Marks the screen busy for the whole animation and disables Next; both are restored
        // before GoBack.
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = true;
        NextButton.GetComponent<UIButton>().isEnabled = false;

        if (AmountOfReceivedCoins > 0)
        {
            //1 coin per frame : let 0.2 sec between frame
            int numberOfIterationsAnimation = AmountOfReceivedCoins;
            int coinsPerAnimation = 1;
            // With 3 coins and a saved balance of 103, counting starts from 100. The loop shows
            // 101 and 102, and the write after the loop shows 103.
            int currentAmountOfCoin = MyPlayerPrefsManager.loadCoin() - AmountOfReceivedCoins;

            Transform fromTransform = Coin_InitialPosition.transform;
            Coin.SetActive(true);
            Coin_InitialPosition.SetActive(true);
            for (int i = 1; i <= numberOfIterationsAnimation; ++i)
            {

                // The zero-length tween returns the coin to its start, so each 0.24-second flight
                // to the top-bar coin begins from the same place. The 0.241-second wait lets each
                // flight end before the next one starts.
                TweenTransform.Begin(Coin, 0f, fromTransform);
                TweenTransform.Begin(Coin, 0.24f, fromTransform, TopBarCoin.transform);
                GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundCoinDrop();

                if (i < numberOfIterationsAnimation) LabelTopBarCoin.text = (currentAmountOfCoin + i * coinsPerAnimation).ToString();

                yield return new WaitForSeconds(0.241f);
            }

            Coin.SetActive(false);
            Coin_InitialPosition.SetActive(false);
            LabelTopBarCoin.text = (currentAmountOfCoin + AmountOfReceivedCoins).ToString();
            yield return new WaitForSeconds(0.1f);
        }

        NextButton.GetComponent<UIButton>().isEnabled = true;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = false;

        //Close the popup
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
        dialogBoxDelegate();
    }
}
