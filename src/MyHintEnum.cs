using UnityEngine;

/// <summary>
/// Hint kinds; MyHintDialogBoxManager shows the icon that matches the one it is given.
/// </summary>
public enum MyHintEnum
{
	HINT_SOLVE_QUESTION,
	HINT_SHOW_LETTER,
	HINT_REMOVE_LETTER
}
