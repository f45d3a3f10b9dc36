/*
 * Displays one stage entry. Setting StageText, StageProgressValue or StageProgressBarText stores
 * the value and pushes it to the UI straight away.
 */
using UnityEngine;

public class MyStageButtonManager : MonoBehaviour {

	private string _StageText;
	private float _StageProgressValue;
	private string _StageProgressBarText;
	private bool _Solved;
	public UILabel progressBarText;

	public bool Solved
	{
		set{ _Solved = value;}
	}

	public string StageText
	{
		get{ return _StageText;}
		set{ _StageText = value;
			ChangeStageText();}
	}

	public float StageProgressValue
	{
		get{ return _StageProgressValue;}
		set{ _StageProgressValue = value;
			ChangeProgressValue();}
	}

	public string StageProgressBarText
	{
		get{ return _StageProgressBarText;}
		set{ _StageProgressBarText = value;
			ChangeProgressBarText();}
	}

	void ChangeStageText()
	{
		// Takes the first UILabel found on this object or its children, so the label order in the
		// prefab decides which label shows the stage text.
		gameObject.GetComponentInChildren<UILabel> ().text = _StageText;
	}

	void ChangeProgressValue()
	{
		// The value goes to the slider unchanged, and NGUI sliders expect it between 0 and 1.
		gameObject.GetComponentInChildren<UISlider> ().value = _StageProgressValue;
	}

	void ChangeProgressBarText()
	{
		progressBarText.text = _StageProgressBarText;
	}

}
