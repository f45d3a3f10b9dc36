/*
 * Switches the game's full screens and pop-up dialog boxes by fading or scaling GameObjects, and
 * routes the Escape key. CurrentScreen tracks one screen, and CurrentDialogBox tracks at most one
 * dialog, guarded by IsOpenDialogBox. GoBack closes an open dialog before it moves back along the
 * screen chain. Hides run through tweens whose finish callback, named by string, deactivates the
 * object. Each full-screen show also advances a stored counter that shows an interstitial ad
 * through AdNetworkSelectManager.
 */
using UnityEngine;

/// <summary>
/// Empty is the first member, so it is the default value of CurrentDialogBox until a dialog opens,
/// and GetScreenGameObject maps it to null.
/// </summary>
public enum MyScreensEnum
{
    Empty,
    SplashScreen,
    StartScreen,
    ChooseCategoryScreen,
    ChooseStageScreen,
    ChooseLevelScreen,
    PlayScreen,
    CoinShopDialogBox,
    DailyFreeCoinDialogBox,
    HintDialogBox,
    MessageDialogBox,
    EndLevelDialogBox,
    EndStageDialogBox,
    EndCategoryDialogBox,
    EndGameDialogBox,
    SelectLanguageDialogBox,
    ExitDialogBox,
    HelpDialogBox,
    InAppAdScreen
}

public class MyScreensLoader : MonoBehaviour
{
    public GameObject SplashScreen;
    public GameObject StartScreen;
    public GameObject ChooseCategoryScreen;
    public GameObject ChooseStageScreen;
    public GameObject ChooseLevelScreen;
    public GameObject PlayScreen;
    public GameObject CoinShopDialogBox;
    public GameObject DailyFreeCoinDialogBox;
    public GameObject HintDialogBox;
    public GameObject MessageDialogBox;
    public GameObject EndLevelDialogBox;
    public GameObject EndStageDialogBox;
    public GameObject EndCategoryDialogBox;
    public GameObject EndGameDialogBox;
    public GameObject SelectLanguageDialogBox;
    public GameObject ExitDialogBox;
    public GameObject ToastMessage;
    public GameObject TopBar;
    public GameObject InAppAdScreen;
    public GameObject HelpDialogBox;

    public MyAdNetworkSelectManager AdNetworkSelectManager;

    /// <summary>
    /// Starts at SplashScreen, so the first OpenSpecificScreen call fades out the splash.
    /// </summary>
    private MyScreensEnum CurrentScreen = MyScreensEnum.SplashScreen;
    private MyScreensEnum CurrentDialogBox;

    /// <summary>
    /// While this is true, GoBack returns at once, so neither Escape nor a back call changes
    /// anything. It is cleared on enable and when the app resumes.
    /// </summary>
    public bool IsBusyCurrentScreenByScreen;
    /// <summary>
    /// Set by OpenDialogBox and cleared only by GoBack; while it is set, no second dialog can open.
    /// </summary>
    private bool IsOpenDialogBox;

    void OnEnable()
    {
        IsBusyCurrentScreenByScreen = false;
        IsOpenDialogBox = false;
    }

    /// <summary>
    /// Unity calls this with pause false on resume. Clearing the busy flag here means a flag left
    /// set before pausing cannot keep blocking GoBack afterwards.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            IsBusyCurrentScreenByScreen = false;
        }
    }

    /// <summary>
    /// Splash Screen
    /// </summary>
    public void StartInterface()
    {
        // The splash is switched off without a fade, and the StartScreen show advances the
        // interstitial counter like any other screen show.
        SplashScreen.SetActive(false);
        ShowScreenWithAnimation(StartScreen);
        CurrentScreen = MyScreensEnum.StartScreen;
    }

    void Update()
    {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
            Debug.Log("Escape");

		    // The four end-of-progress dialogs treat Escape as their Next button, so the player
		    // moves on instead of just closing the dialog. Every other case, including no dialog
		    // at all, goes through GoBack. CurrentDialogBox returns to Empty only inside GoBack,
		    // so this routing follows the last dialog opened until then.
		    switch(CurrentDialogBox)
		    {
                case MyScreensEnum.EndLevelDialogBox:
                    // The sound manager is looked up by object name on every press, so an object
                    // named SoundManager with that component must exist in the scene.
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>().NextButtonOnClick(EndLevelDialogBox);
                    break;

                case MyScreensEnum.EndStageDialogBox:
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>().NextButtonOnClick(EndStageDialogBox);
                    break;

                case MyScreensEnum.EndCategoryDialogBox:
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>().NextButtonOnClick(EndCategoryDialogBox);
                    break;

                case MyScreensEnum.EndGameDialogBox:
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>().NextButtonOnClick(EndGameDialogBox);
                    break;

                default:
                    Debug.Log("GoBack");
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    GoBack();
                    break;
		    }
		}
    }
    
    private void OpenExitDialogBox()
    {
        OpenDialogBox(MyScreensEnum.ExitDialogBox);
        return;
    }

    /// <summary>
    /// Screens
    /// </summary>
    public void OpenSpecificScreen(MyScreensEnum SelectedScreen)
    {
        // Splash, start and in-app ad screens show without the top bar, and every other target
        // fades it in. The top-bar show is also a ShowScreenWithAnimation call, so opening such a
        // screen advances the interstitial counter by two.
        if (SelectedScreen == MyScreensEnum.SplashScreen || SelectedScreen == MyScreensEnum.StartScreen || SelectedScreen == MyScreensEnum.InAppAdScreen)
        {
            HideScreenWithAnimation(TopBar);
        }
        else
        {
            ShowScreenWithAnimation(TopBar);
        }
        // The outgoing screen is taken from CurrentScreen before that field is updated, so it must
        // still name the visible screen when this method runs.
        HideScreenWithAnimation(GetScreenGameObject(CurrentScreen));
        ShowScreenWithAnimation(GetScreenGameObject(SelectedScreen));

        CurrentScreen = SelectedScreen;
    }

    /// <summary>
    /// Switches off every screen and dialog at once, with no fades and no texture release, then
    /// opens StartScreen; SplashScreen and InAppAdScreen are not switched off here.
    /// </summary>
    public void CloseAllScreensAndOpenStartScreen()
    {
        StartScreen.SetActive(false);
        ChooseCategoryScreen.SetActive(false);
        ChooseStageScreen.SetActive(false);
        ChooseLevelScreen.SetActive(false);
        PlayScreen.SetActive(false);
        CoinShopDialogBox.SetActive(false);
        DailyFreeCoinDialogBox.SetActive(false);
        HintDialogBox.SetActive(false);
        MessageDialogBox.SetActive(false);
        EndLevelDialogBox.SetActive(false);
        EndStageDialogBox.SetActive(false);
        EndCategoryDialogBox.SetActive(false);
        EndGameDialogBox.SetActive(false);
        SelectLanguageDialogBox.SetActive(false);
        ExitDialogBox.SetActive(false);
        ToastMessage.SetActive(false);
        TopBar.SetActive(false);
        HelpDialogBox.SetActive(false);

        // OpenSpecificScreen still runs the fade-out on the screen named by CurrentScreen, even
        // though that object is already inactive by this point.
        OpenSpecificScreen(MyScreensEnum.StartScreen);
    }

    /// <summary>
    /// DialogBoxes
    /// </summary>
    public void OpenDialogBox(MyScreensEnum SelectedDialogBox)
    {
        // A request while a dialog is open is ignored rather than queued.
        if (IsOpenDialogBox)
        {
            return;
        }

        // Values that are not dialogs match no case, so nothing opens and both dialog fields stay
        // unchanged.
        switch (SelectedDialogBox)
        {
            case MyScreensEnum.CoinShopDialogBox:
                ShowScreenWithPopupAnimation(CoinShopDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.HintDialogBox:
                ShowScreenWithPopupAnimation(HintDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.MessageDialogBox:
                ShowScreenWithPopupAnimation(MessageDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.DailyFreeCoinDialogBox:
                ShowScreenWithPopupAnimation(DailyFreeCoinDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndLevelDialogBox:
                ShowScreenWithPopupAnimation(EndLevelDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndStageDialogBox:
                ShowScreenWithPopupAnimation(EndStageDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndCategoryDialogBox:
                ShowScreenWithPopupAnimation(EndCategoryDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndGameDialogBox:
                ShowScreenWithPopupAnimation(EndGameDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.SelectLanguageDialogBox:
                ShowScreenWithPopupAnimation(SelectLanguageDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.ExitDialogBox:
                ShowScreenWithPopupAnimation(ExitDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.HelpDialogBox:
                ShowScreenWithPopupAnimation(HelpDialogBox);
                IsOpenDialogBox = true;
                CurrentDialogBox = SelectedDialogBox;
                break;
        }
    }

    public void GoBack()
    {
        // Order matters: the busy flag blocks everything first. An open dialog is then closed on
        // its own, and only with no dialog open does the screen change.
        if(IsBusyCurrentScreenByScreen)
        {
            return;
        }
        if (IsOpenDialogBox)
        {
        	// The dialog fades out and is deactivated by the tween callback, while the screen
        	// beneath it stays as it is.
        	HideScreenWithPopupAnimation(GetScreenGameObject(CurrentDialogBox));
			IsOpenDialogBox = false;
            CurrentDialogBox = MyScreensEnum.Empty;
            
            return;
        }
     
        // Back chain: category goes to start, stage to category, level to stage, play to level,
        // and in-app ad to start; the start screen opens the exit dialog instead.
        switch (CurrentScreen)
        {
            case MyScreensEnum.StartScreen:
                OpenExitDialogBox();
                break;

            case MyScreensEnum.ChooseCategoryScreen:
                HideScreenWithAnimation(ChooseCategoryScreen);
                HideScreenWithAnimation(TopBar);
                ShowScreenWithAnimation(StartScreen);
                CurrentScreen = MyScreensEnum.StartScreen;
                break;

            case MyScreensEnum.ChooseStageScreen:
                HideScreenWithAnimation(ChooseStageScreen);
                ShowScreenWithAnimation(ChooseCategoryScreen);
                CurrentScreen = MyScreensEnum.ChooseCategoryScreen;
                break;

            case MyScreensEnum.ChooseLevelScreen:
                HideScreenWithAnimation(ChooseLevelScreen);
                ShowScreenWithAnimation(ChooseStageScreen);
                CurrentScreen = MyScreensEnum.ChooseStageScreen;
                break;

            case MyScreensEnum.PlayScreen:
                HideScreenWithAnimation(PlayScreen);
                // When the tutorial flag reads 1, leaving the play screen skips the level list,
                // drops the top bar and returns to StartScreen.
                if (MyPlayerPrefsManager.loadIfTutorial() == 1)
                {
                    HideScreenWithAnimation(TopBar);
                    ShowScreenWithAnimation(StartScreen);
                    CurrentScreen = MyScreensEnum.StartScreen;
                }
                else
                {
                    ShowScreenWithAnimation(ChooseLevelScreen);
                    CurrentScreen = MyScreensEnum.ChooseLevelScreen;
                }
                break;

            case MyScreensEnum.InAppAdScreen:
                HideScreenWithAnimation(InAppAdScreen);
                ShowScreenWithAnimation(StartScreen);
                CurrentScreen = MyScreensEnum.StartScreen;
                break;

            // Any other CurrentScreen, such as SplashScreen, is reached here only with no dialog
            // open and resets everything through CloseAllScreensAndOpenStartScreen.
            default:
                this.CloseAllScreensAndOpenStartScreen();
                break;
        }
    }

    /// <summary>
    /// Maps an enum value to its serialized GameObject; Empty and any unmatched value give null.
    /// TopBar and ToastMessage have no enum value and are reached only through their fields.
    /// </summary>
    private GameObject GetScreenGameObject(MyScreensEnum ScreenEnum)
    {
        switch (ScreenEnum)
        {
            case MyScreensEnum.SplashScreen:
                return SplashScreen;

            case MyScreensEnum.StartScreen:
                return StartScreen;

            case MyScreensEnum.ChooseCategoryScreen:
                return ChooseCategoryScreen;

            case MyScreensEnum.ChooseStageScreen:
                return ChooseStageScreen;

            case MyScreensEnum.ChooseLevelScreen:
                return ChooseLevelScreen;

            case MyScreensEnum.PlayScreen:
                return PlayScreen;

            case MyScreensEnum.CoinShopDialogBox:
                return CoinShopDialogBox;

            case MyScreensEnum.HintDialogBox:
                return HintDialogBox;

            case MyScreensEnum.MessageDialogBox:
                return MessageDialogBox;

            case MyScreensEnum.DailyFreeCoinDialogBox:
                return DailyFreeCoinDialogBox;

            case MyScreensEnum.EndLevelDialogBox:
                return EndLevelDialogBox;

            case MyScreensEnum.EndStageDialogBox:
                return EndStageDialogBox;

            case MyScreensEnum.EndCategoryDialogBox:
                return EndCategoryDialogBox;

            case MyScreensEnum.EndGameDialogBox:
                return EndGameDialogBox;

            case MyScreensEnum.SelectLanguageDialogBox:
                return SelectLanguageDialogBox;

            case MyScreensEnum.ExitDialogBox:
                return ExitDialogBox;

            case MyScreensEnum.InAppAdScreen:
                return InAppAdScreen;

            case MyScreensEnum.HelpDialogBox:
                return HelpDialogBox;

            default:
                return null;
        }
    }

    /// <summary>
    /// Animation Screen
    /// </summary>
    private void ShowScreenWithAnimation(GameObject screen)
    {
        screen.SetActive(true);
        // A zero-length tween first sets alpha to 0, then a 0.3-second tween fades to 1, so a
        // screen shown again always starts transparent.
        TweenAlpha animation = TweenAlpha.Begin(screen, 0f, 0f);
        animation.style = UITweener.Style.Once;
        animation.Play(true);
        animation = TweenAlpha.Begin(screen, 0.3f, 1f);
        animation.style = UITweener.Style.Once;
        animation.Play(true);

        // The counter is kept in player prefs, so it survives between sessions. When it has
        // reached the constant T, the ad shows and the counter restarts at 1. The next reads of 1
        // to T-1 each add one, so an ad follows every T-th show. With T of 1 or less, every show
        // triggers an ad.
        int countForInterstitial = MyPlayerPrefsManager.loadCountForInterstitial();
        if (countForInterstitial >= MyGameConstants.ADMOB_NUMBER_SCREENS_FOR_INTERSTITIAL)
        {
            AdNetworkSelectManager.ShowInterstitial();
            MyPlayerPrefsManager.saveCountForInterstitial(1);
        }
        else
        {
            MyPlayerPrefsManager.saveCountForInterstitial((countForInterstitial + 1));
        }
    }

    private void HideScreenWithAnimation(GameObject screen)
    {
        // Runs a collection and unloads assets before each hide; the textures of the hidden
        // screen are then destroyed, so that screen must reload them before it is drawn again.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        UITexture[] textures = screen.GetComponentsInChildren<UITexture>();
        foreach (UITexture texture in textures)
        {
            Destroy(texture.mainTexture);
        }
       
        // Fades out over 0.3 seconds. When it finishes, the tween calls DesactivateScreen on this
        // object by name, so renaming that method would leave hidden screens active.
        TweenAlpha animation = TweenAlpha.Begin(screen, 0.3f, 0f);
        animation.style = UITweener.Style.Once;
        animation.eventReceiver = this.gameObject;
        animation.callWhenFinished = "DesactivateScreen";
        animation.Play(true);
    }

    /// <summary>
    /// Dialogs appear at full alpha at once and grow from zero to full scale in 0.3 seconds with a
    /// bounce. Unlike full screens, they do not touch the interstitial counter.
    /// </summary>
    private void ShowScreenWithPopupAnimation(GameObject screen)
    {
        screen.SetActive(true);
        TweenAlpha animation = TweenAlpha.Begin(screen, 0f, 1f);
        animation.style = UITweener.Style.Once;
        animation.Play(true);

        TweenScale tween = TweenScale.Begin(screen, 0.3f, new Vector3(1f, 1f, 1f));
        tween.from = new Vector3(0f, 0f, 0f);
        tween.method = UITweener.Method.BounceIn;
        tween.Play(true);

        screen.SetActive(true);
    }

    private void HideScreenWithPopupAnimation(GameObject screen)
    {
        // Fades a dialog out over 0.2 seconds before DesactivateScreen switches it off; unlike
        // HideScreenWithAnimation, it keeps the dialog's textures and runs no collection.
        TweenAlpha animation = TweenAlpha.Begin(screen, 0.2f, 0f);
        animation.style = UITweener.Style.Once;
        animation.eventReceiver = this.gameObject;
        animation.callWhenFinished = "DesactivateScreen";
        animation.Play(true);
    }

    /// <summary>
    /// Finish callback shared by both hide paths; it deactivates the object that the finished tween
    /// belongs to.
    /// </summary>
    private void DesactivateScreen(UITweener tw)
    {
        tw.gameObject.SetActive(false);
    }

    /// <summary>
    /// Toast Message
    /// </summary>
    public void OpenToastMessage(string message)
    {
        // The label text is replaced at once, so a toast opened while another is showing changes
        // the message immediately.
        ToastMessage.SetActive(true);
        ToastMessage.GetComponentInChildren<UILabel>().text = message;
        // An earlier toast's countdown is stopped, so it cannot fade this one out early.
        StopAllCoroutines();
        StartCoroutine(this.AnimateToastMessage());
    }

    System.Collections.IEnumerator AnimateToastMessage()
    {
        // Alpha jumps to 0, then fades in over 0.5 seconds. The 3-second wait starts together with
        // that fade, so the toast is fully gone about 3.5 seconds after it opens.
        TweenAlpha animation = TweenAlpha.Begin(ToastMessage, 0f, 0f);
        animation.style = UITweener.Style.Once;
        animation.Play(true);
        animation = TweenAlpha.Begin(ToastMessage, 0.5f, 1f);
        animation.style = UITweener.Style.Once;
        animation.Play(true);
        yield return new WaitForSeconds(3f);
        animation = TweenAlpha.Begin(ToastMessage, 0.5f, 0f);
        animation.style = UITweener.Style.Once;
        animation.eventReceiver = this.gameObject;
        animation.callWhenFinished = "DesactivateToastMessage";
        animation.Play(true);
    }

    /// <summary>
    /// Separate finish callback for the toast, also invoked by name from the fade-out tween.
    /// </summary>
    private void DesactivateToastMessage(UITweener tw)
    {
        tw.gameObject.SetActive(false);
    }
}
