using UnityEngine;

/// <summary>
/// One block on the play screen; its arrived sprite shows while the block stands on a target tile.
/// </summary>
public class MyBlockManager : MonoBehaviour {

	public UISprite ArrivedSprite;

	private bool _Arrived;

	public bool Arrived
	{
		get{ return _Arrived;}
		set{ _Arrived = value;
			ArrivedSprite.enabled = _Arrived;}
	}

}
