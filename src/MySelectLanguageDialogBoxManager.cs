/*
 * Shows a dialog whose grid of language buttons is rebuilt each time it is enabled, and applies
 * the language the player picks. OnEnable clears the grid, then adds four buttons (English,
 * Spanish, Korean and Portuguese) with their click handlers, repositions the grid and scrolls back
 * to the start. Every handler plays the click sound and then has the GameManager's MyScreensLoader
 * call GoBack. A language handler also sets Localization.language and saves the same name through
 * MyPlayerPrefsManager. The shared clickDisabled flag lets only the first click through each time
 * the dialog opens.
 */
using UnityEngine;

public class MySelectLanguageDialogBoxManager : MonoBehaviour {

	public GameObject CloseButton;
	public GameObject EnglishButton_Prefab, SpanishButton_Prefab, KoreanButton_Prefab, PortugueseButton_Prefab,
		GermanButton_Prefab, FrenchButton_Prefab, ItalianButton_Prefab;

	/// <summary>
	/// While true, every handler returns at once. Awake sets it, OnEnable clears it, and whichever
	/// handler runs first sets it again, so a second tap does nothing until the dialog is reopened.
	/// </summary>
	private bool clickDisabled;

	void Awake()
	{
		// Starts blocked so that no click counts until OnEnable has rebuilt the buttons.
		clickDisabled = true;

		if (CloseButton != null)
		{
			UIEventListener.Get (CloseButton).onClick = CloseButtonOnClick;
		}
	}

	void OnEnable()
	{
		clickDisabled = false;

		// Clearing before loading keeps repeated openings from stacking duplicate buttons in the
		// grid.
		DestroyLanguageButtons ();
		LoadLanguageButtons ();
	}

	private void DestroyLanguageButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/SelectLanguageDialogBox/Scrollview/Grid");
		// The loop relies on NGUITools.Destroy detaching each child from the grid at once, so
		// childCount falls on every pass. An empty grid skips the loop.
		while (grid.transform.childCount > 0) 
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	private void LoadLanguageButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/SelectLanguageDialogBox/Scrollview/Grid");
		GameObject go;

		// Buttons appear in the order they are added, and each handler is bound to the new
		// instance rather than to the prefab.
		go = NGUITools.AddChild (grid, EnglishButton_Prefab);
		UIEventListener.Get(go).onClick = EnglishButtonOnClick;

		go = NGUITools.AddChild (grid, SpanishButton_Prefab);
		UIEventListener.Get(go).onClick = SpanishButtonOnClick;

		go = NGUITools.AddChild (grid, KoreanButton_Prefab);
		UIEventListener.Get(go).onClick = KoreanButtonOnClick;

		go = NGUITools.AddChild (grid, PortugueseButton_Prefab);
		UIEventListener.Get(go).onClick = PortugueseButtonOnClick;

		grid.GetComponent<UIGrid>().Reposition();

		GameObject scrollView = GameObject.Find("/UI Root/Camera/SelectLanguageDialogBox/Scrollview");
		// Zero puts the scroll bar at its start, so a reopened dialog begins at the first
		// language.
		scrollView.GetComponent<UIScrollBar>().value = 0f;
	}

	private void EnglishButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		clickDisabled = true;

		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		// The language is applied and saved before GoBack, so the new text is already active when
		// the dialog closes.
		Localization.language = "English";
		MyPlayerPrefsManager.saveLanguage ("English");

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void SpanishButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		clickDisabled = true;
		
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		Localization.language = "Spanish";
		MyPlayerPrefsManager.saveLanguage ("Spanish");

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void KoreanButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		clickDisabled = true;
		
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		Localization.language = "Korean";
		MyPlayerPrefsManager.saveLanguage ("Korean");

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void PortugueseButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		clickDisabled = true;
		
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		Localization.language = "Portuguese";
		MyPlayerPrefsManager.saveLanguage ("Portuguese");
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void GermanButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		clickDisabled = true;
		
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		Localization.language = "German";
		MyPlayerPrefsManager.saveLanguage ("German");
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void FrenchButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		clickDisabled = true;
		
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		Localization.language = "French";
		MyPlayerPrefsManager.saveLanguage ("French");
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void ItalianButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		clickDisabled = true;
		
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		Localization.language = "Italian";
		MyPlayerPrefsManager.saveLanguage ("Italian");
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

	private void CloseButtonOnClick(GameObject go)
	{
		// Prevent multiple clicks
		if (clickDisabled)
		{
			return;
		}
		// Close shares the same flag, so after it the language buttons stay blocked until the next
		// OnEnable.
		clickDisabled = true;
		
		GameObject.Find ("SoundManager").GetComponent<MySoundManager>().PlaySoundClick ();

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack ();
	}

}
