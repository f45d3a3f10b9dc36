/*
 * Rebuilds the category list each time its screen is enabled: it empties the grid found by path,
 * then adds one prefab copy for each category from 1 to the database count, names and labels it
 * with the category name, and wires its click. A click plays the click sound, finds the id whose
 * name matches the button's, saves that id, and opens the stage screen through the screens loader
 * on GameManager.
 */
using UnityEngine;

/// <summary>
/// Lists one button per category; a click saves that category and opens the stage screen.
/// </summary>
public class MyChooseCategoryScreenManager : MonoBehaviour {

	public GameObject CategoryButton_Prefab;

	void OnEnable()
	{
		DestroyCategoryButtons ();
		LoadCategoryButtons ();
	}

	private void DestroyCategoryButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/ChooseCategoryScreen/Scrollview/Grid");
		// The loop always takes child 0, so it ends only because NGUITools.Destroy detaches that
		// child from the grid at once.
		while (grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	private void LoadCategoryButtons()
	{
		GameObject grid = GameObject.Find ("/UI Root/Camera/ChooseCategoryScreen/Scrollview/Grid");
		int numberOfCategories = MyDatabaseManager.LoadNumberOfCategoriesFromDB ();

		// Ids run from 1; a count of zero leaves the list empty.
		for (int c = 1; c <= numberOfCategories; c++)
		{
			GameObject go = NGUITools.AddChild (grid, CategoryButton_Prefab);
			go.name = MyGameConstants.GetCategoryName (c);
			go.GetComponentInChildren<UILabel>().text = MyGameConstants.GetCategoryName (c);
			UIEventListener.Get(go).onClick = CategoryButtonOnClick;
		}

		grid.GetComponent<UIGrid>().Reposition();

		GameObject scrollView = GameObject.Find("/UI Root/Camera/ChooseCategoryScreen/Scrollview");
		scrollView.GetComponent<UIScrollBar>().value = 0f;
	}

	private void CategoryButtonOnClick(GameObject go)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		// The button carries only its category name, so the id is found by matching that name.
		int numberOfCategories = MyDatabaseManager.LoadNumberOfCategoriesFromDB ();
		for (int c = 1; c <= numberOfCategories; c++)
		{
			// If no name matches, nothing is saved and the previously saved category stays, but
			// the stage screen still opens.
			if (go.name.Equals (MyGameConstants.GetCategoryName (c)))
			{
				MyPlayerPrefsManager.saveCategoryToPlay (c);
				break;
			}
		}

		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen (MyScreensEnum.ChooseStageScreen);
	}

}
