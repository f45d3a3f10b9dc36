using UnityEngine;

/// <summary>
/// Lists the levels of the saved category and stage, each labelled with its number and, once
/// solved, its stars; a click saves the level and opens the play screen.
/// </summary>
public class MyChooseLevelScreenManager : MonoBehaviour {

	public GameObject LevelButton_Prefab;

	void OnEnable()
	{
		DestroyLevelButtons ();
		LoadLevelButtons ();
	}

	private void DestroyLevelButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		while (grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	private void LoadLevelButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		int category = MyPlayerPrefsManager.loadCategoryToPlay ();
		int stage = MyPlayerPrefsManager.loadStageToPlay ();
		int numberOfLevels = MyDatabaseManager.LoadNumberOfLevelsFromDB (category, stage);

		for (int l = 1; l <= numberOfLevels; l++)
		{
			GameObject go = NGUITools.AddChild (grid, LevelButton_Prefab);
			// Named 6000 + level, so the click handler reads the level back from the name.
			go.name = (MyGameConstants.PREFIX_LEVEL_BUTTON_ID + l).ToString();

			string text = l.ToString();
			int stars = MyDatabaseManager.GetPreviousStars (category, stage, l);
			if (stars > 0)
			{
				text = text + " " + new string('*', stars);
			}
			go.GetComponentInChildren<UILabel>().text = text;

			UIEventListener.Get(go).onClick = LevelButtonOnClick;
		}

		grid.GetComponent<UIGrid>().Reposition();

		GameObject scrollView = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview");
		scrollView.GetComponent<UIScrollBar>().value = 0f;
	}

	private void LevelButtonOnClick(GameObject go)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		MyPlayerPrefsManager.saveLevelToPlay (int.Parse (go.name) - MyGameConstants.PREFIX_LEVEL_BUTTON_ID);

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen (MyScreensEnum.PlayScreen);
	}

}
