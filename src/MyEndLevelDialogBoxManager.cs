/*
 * Shows the end-of-level popup. On enable it rates the finish with one to three stars by comparing
 * QuestionManager.count with min_steps, then animates those stars one by one. It pays
 * COIN_SOLVE_LEVEL only if the level was not yet in the database, and it saves the level when the
 * new rating beats the stored one. Clicking Next animates the coins in steps of ten while the
 * screen is busy, then closes the popup and calls dialogBoxDelegate. The stars field links
 * CalculateStars, ShowStars and the save.
 */
using UnityEngine;
using System.Collections;

public class MyEndLevelDialogBoxManager : MonoBehaviour {
	
	/* THIS SCREEN SHOWS WHEN THE USER FINISHED A LEVEL*/

	//Buttons
	public GameObject NextButton;
	
	//Labels
	public UILabel LabelAnswer;
	public UILabel LabelArtist;
	public UILabel LabelCoin;
	public GameObject Coin;
	public GameObject Coin_InitialPosition;
	public GameObject TopBarCoin;
	public UILabel LabelTopBarCoin;
	
	/// <summary>
	/// All three are hidden at the start of ShowStars, then revealed in order, one per star earned.
	/// </summary>
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	
	public delegate void DialogBoxResultDelegate();
    public DialogBoxResultDelegate dialogBoxDelegate;
	
	//GameManager
	public MyQuestionManager QuestionManager;
	
	private int AmountOfReceivedCoins;
	
	/// <summary>
	/// Cleared at the end of OnEnable and set by the first Next click; only the next OnEnable
	/// clears it again.
	/// </summary>
	private bool clickDisabled;
	
	private int stars;

	// Use this for initialization
	void Awake () {
		// add the delegate for the buttons
		if(NextButton != null){
			UIEventListener.Get(NextButton).onClick = NextButtonOnClick;
		}
	}
	
	//Calcul the number of stars
	void CalculateStars(){
		// Measures in percent how far the move count runs over the minimum. With min_steps 10, a
		// count of 12 gives 20 and three stars, 15 gives 50 and two stars, and 20 gives 100 and
		// one star. A zero min_steps gives infinity or NaN, and both fall through to one star.
		float valueToStar = ((float) QuestionManager.count/ QuestionManager.min_steps) * 100f - 100f;
		
		if (valueToStar < 30){
			stars = 3;
		}
		else if (valueToStar < 75){
			stars = 2;
		}
		else{
			stars = 1;
		}
		
	}
	
	//Show the stars by animating them according the number of stars
	private IEnumerator ShowStars(){
		// Hiding all three first means a second showing starts from none; each further star
		// appears 0.5 seconds after the one before.
		Star1.SetActive(false);
		Star2.SetActive(false);
		Star3.SetActive(false);
		
		if (stars >= 3){
			ShowStarWithPopupAnimation(Star1);
			yield return new WaitForSeconds(0.5f);
			ShowStarWithPopupAnimation(Star2);
			yield return new WaitForSeconds(0.5f);
			ShowStarWithPopupAnimation(Star3);
		}
		else if (stars == 2){
			ShowStarWithPopupAnimation(Star1);
			yield return new WaitForSeconds(0.5f);
			ShowStarWithPopupAnimation(Star2);
		}
		else{
			ShowStarWithPopupAnimation(Star1);
			yield return new WaitForSeconds(0.5f);
		}
		
	}

    void OnEnable()
    {
        clickDisabled = true;

        NextButton.GetComponent<UIButton>().isEnabled = true;
        // Stars must be computed before ShowStars starts and before the save below reads them.
        CalculateStars();

        StartCoroutine(ShowStars());

        // A level pays COIN_SOLVE_LEVEL only the first time it is solved; that constant is 0, so
        // finishing a level never adds coins here.
        if (!QuestionManager.VerifyIfSolvedLevelFromDB())
        { 
            AmountOfReceivedCoins = MyGameConstants.COIN_SOLVE_LEVEL;
            MyPlayerPrefsManager.saveCoin(MyPlayerPrefsManager.loadCoin() + AmountOfReceivedCoins);
        }
        else
        {
            AmountOfReceivedCoins = 0;
        }

        // Runs after the solved check above, so that check still sees the state from before this
        // finish. It saves on a first solve (previous_stars 0) or an improvement: stored 2 with
        // new 3 saves, while stored 3 with new 2 leaves the stored row alone.
        if(QuestionManager.previous_stars == 0 || QuestionManager.previous_stars < stars)
            QuestionManager.SaveNewSolvedLevelToDB(stars);

        LabelCoin.text = AmountOfReceivedCoins.ToString();
        QuestionManager.removeHints();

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

            //10 coins per frame : let 0.2 sec between frame
            int numberOfCoinsPerIteration = 10;
            int currentAmountOfCoin = MyPlayerPrefsManager.loadCoin() - AmountOfReceivedCoins;
            // Uses integer division: 25 coins make 2 steps, and 5 coins make none, in which case
            // the label jumps straight to the total after the loop.
            int numberOfIterations = AmountOfReceivedCoins / numberOfCoinsPerIteration;

            // The balance was already saved in OnEnable, so the reward is subtracted to show where
            // counting starts.
            LabelTopBarCoin.text = currentAmountOfCoin.ToString();


            Transform fromTransform = Coin_InitialPosition.transform;
            Coin.SetActive(true);
            Coin_InitialPosition.SetActive(true);
            for (int i = 1; i <= numberOfIterations; ++i)
            {
                // A 0.01-second tween brings the coin back to its start before each 0.24-second
                // flight, and the 0.241-second wait lets that flight end first.
                TweenTransform.Begin(Coin, 0.01f, fromTransform);
                TweenTransform.Begin(Coin, 0.24f, fromTransform, TopBarCoin.transform);
                GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundCoinDrop();

                yield return new WaitForSeconds(0.241f);

                // Updated after each wait: with 25 coins over a starting balance of 100, the label
                // reads 110 after the first step, and the write after the loop shows 125.
                if (i < numberOfIterations) LabelTopBarCoin.text = (currentAmountOfCoin + i * numberOfCoinsPerIteration).ToString();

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
	
	private void ShowStarWithPopupAnimation(GameObject star)
    {
		star.SetActive(true);
		
		// The curve starts at 0, overshoots to 1.2 at 70% of the tween and settles at 1, driving a
		// 0.7-second scale from zero to full size.
		AnimationCurve curveToStart = new AnimationCurve(
			new Keyframe(0f, 0f, 0f, 1f),
			new Keyframe(0.7f, 1.2f, 1f, 1f),
			new Keyframe(1f, 1f, 1f, 0f));
		
		TweenScale tween = TweenScale.Begin(star, 0.7f, new Vector3(1f, 1f, 1f));
		tween.from = new Vector3(0f, 0f, 0f);
		tween.method = UITweener.Method.BounceIn;
		tween.animationCurve = curveToStart;
		tween.Play(true);
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundBlink();
	} 
}
