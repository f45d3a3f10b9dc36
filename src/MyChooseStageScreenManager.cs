/*
 * Rebuilds the stage list of the saved category each time its screen is enabled: it empties the
 * grid, then adds one prefab copy for each stage, fed with its number, its solved count over its
 * level count, and whether the stage is solved. A click turns the button's name back into the
 * stage number, saves it, and opens the level screen. The prefab must carry MyStageButtonManager
 * on its root.
 */
using UnityEngine;

/// <summary>
/// Lists the stages of the saved category with their solved-level progress; a click saves the
/// stage and opens the level screen.
/// </summary>
public class MyChooseStageScreenManager : MonoBehaviour {

	public GameObject StageButton_Prefab;

	void OnEnable()
	{
		DestroyStageButtons ();
		LoadStageButtons ();
	}

	private void DestroyStageButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		while (grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	private void LoadStageButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		int category = MyPlayerPrefsManager.loadCategoryToPlay ();
		int numberOfStages = MyDatabaseManager.LoadNumberOfStagesFromDB (category);

		for (int s = 1; s <= numberOfStages; s++)
		{
			int levels = MyDatabaseManager.LoadNumberOfLevelsFromDB (category, s);
			int solved = MyDatabaseManager.GetNumberOfSolvedLevelFromDB (category, s);

			GameObject go = NGUITools.AddChild (grid, StageButton_Prefab);
			// Named 5000 + stage, so the click handler reads the stage back from the name.
			go.name = (MyGameConstants.PREFIX_STAGE_BUTTON_ID + s).ToString();

			MyStageButtonManager stageButton = go.GetComponent<MyStageButtonManager>();
			stageButton.StageText = s.ToString();
			// A stage with 3 of 12 levels solved gives 0.25. With no levels, the float division
			// gives NaN instead of throwing.
			stageButton.StageProgressValue = (float)solved / levels;
			stageButton.StageProgressBarText = solved + "/" + levels;
			stageButton.Solved = MyDatabaseManager.VerifyIfSolvedStageFromDB (category, s);

			UIEventListener.Get(go).onClick = StageButtonOnClick;
		}

		grid.GetComponent<UIGrid>().Reposition();

		GameObject scrollView = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview");
		scrollView.GetComponent<UIScrollBar>().value = 0f;
	}

	private void StageButtonOnClick(GameObject go)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		// This undoes the naming: a button named PREFIX_STAGE_BUTTON_ID + 3 yields stage 3.
		MyPlayerPrefsManager.saveStageToPlay (int.Parse (go.name) - MyGameConstants.PREFIX_STAGE_BUTTON_ID);

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen (MyScreensEnum.ChooseLevelScreen);
	}

}
