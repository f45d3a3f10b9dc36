/*
 * Drives the start screen. Awake wires seven buttons, and Start applies the saved sound setting,
 * shows the title for the current language and may grant the daily free coins. Button handlers
 * play the click sound, store what to play through MyPlayerPrefsManager and ask the GameManager's
 * MyScreensLoader to open a screen or dialog. Sound state lives in AudioListener and in a saved
 * volume where -100 means muted. The two sound buttons are swapped so that only the one matching
 * the current state is visible.
 */
using UnityEngine;

public class MyStartScreenManager : MonoBehaviour {

	public GameObject ContinueButton, StartButton, CoinShopButton, SoundOnButton,
		SoundOffButton, SelectLanguageButton, MoreGamesButton;
	public GameObject TitleEnglish, TitleSpanish, TitleKorean, TitlePortuguese;

	void Awake()
	{
		UIEventListener.Get(ContinueButton).onClick = this.ContinueButtonOnClick;
		UIEventListener.Get(StartButton).onClick = this.StartButtonOnClick;
		UIEventListener.Get(CoinShopButton).onClick = this.CoinShopButtonOnClick;
		UIEventListener.Get(SoundOnButton).onClick = this.SoundOnButtonOnClick;
		UIEventListener.Get(SoundOffButton).onClick = this.SoundOffButtonOnClick;
		UIEventListener.Get(SelectLanguageButton).onClick = this.SelectLanguageButtonOnClick;
		UIEventListener.Get(MoreGamesButton).onClick = this.MoreGamesButtonOnClick;
	}

	void OnLocalize()
	{
		string lang = Localization.language;

		// Only Spanish, Korean and Portuguese have their own titles. Any other language, including
		// German, French and Italian, shows the English title.
		if (lang.Equals("Spanish"))
		{
			TitleEnglish.SetActive(false);
			TitleSpanish.SetActive(true);
			TitlePortuguese.SetActive(false);
			TitleKorean.SetActive(false);
		}
		else if (lang.Equals("Korean"))
		{
			TitleEnglish.SetActive(false);
			TitleSpanish.SetActive(false);
			TitlePortuguese.SetActive(false);
			TitleKorean.SetActive(true);
		}
		else if (lang.Equals("Portuguese"))
		{
			TitleEnglish.SetActive(false);
			TitleSpanish.SetActive(false);
			TitlePortuguese.SetActive(true);
			TitleKorean.SetActive(false);
		}
		else
		{
			TitleEnglish.SetActive(true);
			TitleSpanish.SetActive(false);
			TitlePortuguese.SetActive(false);
			TitleKorean.SetActive(false);
		}
	}

	private void ContinueButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		// The array is read as category, stage and level at indexes 0, 1 and 2. These values are
		// saved before the play screen opens so that it can read them.
		int[] lastPlayedLevel = MyDatabaseManager.loadLastPlayLevelFromDB();

		MyPlayerPrefsManager.saveCategoryToPlay (lastPlayedLevel [0]);
		MyPlayerPrefsManager.saveStageToPlay (lastPlayedLevel [1]);
		MyPlayerPrefsManager.saveLevelToPlay (lastPlayedLevel [2]);

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen (MyScreensEnum.PlayScreen);
		
	}
	
	private void StartButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		// Fewer than three solved levels in category 1, stage 1 sends the player straight into
		// that stage as a tutorial. With 2 solved, play resumes from the last level played; with
		// 3, the category list opens and the tutorial flag is cleared.
		if (MyDatabaseManager.GetNumberOfSolvedLevelFromDB (1, 1) < 3) 
		{
			MyPlayerPrefsManager.saveCategoryToPlay (1);
			MyPlayerPrefsManager.saveStageToPlay (1);
			MyPlayerPrefsManager.saveIfTutorial (1);
			MyPlayerPrefsManager.saveLevelToPlay(MyDatabaseManager.loadLastPlayLevelFromDB(1, 1));

			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenSpecificScreen (MyScreensEnum.PlayScreen);
		} 
		else 
		{
			MyPlayerPrefsManager.saveIfTutorial(0);

			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenSpecificScreen (MyScreensEnum.ChooseCategoryScreen);
		}
	}

	private void MoreGamesButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen (MyScreensEnum.InAppAdScreen);
	}

	private void SelectLanguageButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox (MyScreensEnum.SelectLanguageDialogBox);
	}

	void Start()
	{
		// Apply Sound Config
		ApplySoundConfig ();
		// Called here as well so the right title shows on the first display.
		OnLocalize();
		// The dialog opens only when coins were just granted, and verifyDailyFreeCoin has already
		// saved them by then.
		if (verifyDailyFreeCoin ())
		{
			GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundDailyFreeCoin ();
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenDialogBox (MyScreensEnum.DailyFreeCoinDialogBox);
		}
	}

	private bool verifyDailyFreeCoin()
	{
		System.DateTime dtNow, dtLastFreeCoin;
		string sDateTimeNow, sDateTimeLastFreeCoin;
		string dateFormat = "ddd dd MMM h:mm tt yyyy";
		int quant = MyPlayerPrefsManager.loadCoin ();

		// Formatting and then parsing back with the invariant culture drops the seconds, giving
		// dtNow the same precision as the saved stamp.
		sDateTimeNow = System.DateTime.Now.ToString (dateFormat, System.Globalization.CultureInfo.InvariantCulture);
		dtNow = System.DateTime.ParseExact(sDateTimeNow, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
		sDateTimeLastFreeCoin = MyPlayerPrefsManager.loadLastFreeCoinDateTime ();

		// An empty stamp means no coins have been granted yet, so the first launch always pays
		// out.
		if(sDateTimeLastFreeCoin.Equals(string.Empty))
		{
			MyPlayerPrefsManager.saveCoin (quant + MyGameConstants.COIN_FREE_PER_DAY);
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(sDateTimeNow);
			
			return true;
		}

		dtLastFreeCoin = System.DateTime.ParseExact(sDateTimeLastFreeCoin, dateFormat, System.Globalization.CultureInfo.InvariantCulture);

		// Only the calendar date counts. A stamp from yesterday evening pays on this morning's
		// launch, while a second launch on the same day returns false.
		if (dtLastFreeCoin.Date < dtNow.Date)
		{
			MyPlayerPrefsManager.saveCoin (quant + MyGameConstants.COIN_FREE_PER_DAY);
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(sDateTimeNow);
			
			return true;
		}
		else if (dtLastFreeCoin.Date > dtNow.Date)
		{
			// A stamp dated after today, as when the device clock is moved back, is reset to now
			// without coins, so the next grant comes on the following day.
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(sDateTimeNow);
			
			return false;
		}

		return false;
	}

	private void CoinShopButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox (MyScreensEnum.CoinShopDialogBox);
	}

	private void ApplySoundConfig()
	{
		if (IsSoundEnabled ()) 
		{
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			// SoundOnButton is shown while sound is on, and clicking it turns sound off.
			SoundOnButton.SetActive(true);
			SoundOffButton.SetActive(false);
		} 
		else 
		{
			AudioListener.pause = true;
			AudioListener.volume = 0f;
			SoundOnButton.SetActive(false);
			SoundOffButton.SetActive(true);
		}
	}

	private void SoundOnButtonOnClick(GameObject receivedGO)
	{
		// Pausing the listener and zeroing its volume both silence it until the other button
		// reverses them.
		AudioListener.pause = true;
		AudioListener.volume = 0f;

		MyPlayerPrefsManager.saveSoundVolume (-100);

		SoundOnButton.SetActive (false);
		SoundOffButton.SetActive (true);
	}

	private void SoundOffButtonOnClick(GameObject receivedGO)
	{
		AudioListener.pause = false;
		AudioListener.volume = 1f;

		MyPlayerPrefsManager.saveSoundVolume (0);

		// The click plays after the listener is unpaused so that it can be heard.
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();
		
		SoundOnButton.SetActive (true);
		SoundOffButton.SetActive (false);
	}

	private bool IsSoundEnabled()
	{
		// Only the exact value -100 means muted; 0 or any other stored value counts as on.
		if (MyPlayerPrefsManager.loadSoundVolume () == -100) 
		{
			return false;
		}
		else 
		{
			return true;
		}
	}
}
