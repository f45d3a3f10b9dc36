/*
 * Shows the end-of-stage popup, which works like the category popup but is keyed on the stage. On
 * enable it records the stage as solved and adds COIN_SOLVE_STAGE coins only the first time. Next
 * starts a coin animation that adds one coin per step to the top-bar label while the screen is
 * marked busy, then closes the popup and calls dialogBoxDelegate. AmountOfReceivedCoins carries
 * the reward from OnEnable to CoinAnimation, and clickDisabled admits one click per showing.
 */
using UnityEngine;
using System.Collections;

public class MyEndStageDialogBoxManager : MonoBehaviour {
	
	/* THIS SCREEN SHOWS WHEN THE USER FINISHES A STAGE */

	//Buttons
	public GameObject NextButton;
	
	//Labels
	public UILabel LabelCoin;
	public GameObject Coin;
	public GameObject Coin_InitialPosition;
	public GameObject TopBarCoin;
	public UILabel LabelTopBarCoin;
	
	public delegate void DialogBoxResultDelegate();
    /// <summary>
    /// Called after GoBack; a null delegate throws at that point, so it must be set before Next is
    /// clicked.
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
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundEndStage();

        // The solved check comes before the save, so a repeat finish pays 0 coins.
        if (!QuestionManager.VerifyIfSolvedStageFromDB())
        {
            QuestionManager.SaveNewSolvedStageToDB();
            AmountOfReceivedCoins = MyGameConstants.COIN_SOLVE_STAGE;
            // The new balance is stored before the animation, which is why CoinAnimation subtracts
            // the reward to find where to start counting.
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
		
		clickDisabled = true;

        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        StartCoroutine(CoinAnimation());
	}

    private IEnumerator CoinAnimation()
    {
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = true;
        NextButton.GetComponent<UIButton>().isEnabled = false;

        if (AmountOfReceivedCoins > 0)
        {
            //1 coin per frame : let 0.2 sec between frame
            int numberOfIterationsAnimation = AmountOfReceivedCoins;
            int coinsPerAnimation = 1;
            // With 2 coins on a stored balance of 52, counting starts from 50. The loop shows 51,
            // and the write after the loop shows 52.
            int currentAmountOfCoin = MyPlayerPrefsManager.loadCoin() - AmountOfReceivedCoins;
            Transform fromTransform = Coin_InitialPosition.transform;
            Coin.SetActive(true);
            Coin_InitialPosition.SetActive(true);
            for (int i = 1; i <= numberOfIterationsAnimation; ++i)
            {

                // Each step snaps the coin back to its start and flies it to the top-bar coin in
                // 0.24 seconds; the 0.241-second wait lets the flight finish first.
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
        // The busy flag and the button are restored before GoBack closes the popup.
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = false;

        //Close the popup
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
        dialogBoxDelegate();
    }
}
