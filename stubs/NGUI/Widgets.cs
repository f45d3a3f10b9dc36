// Stand-in for the NGUI interface library: widgets, buttons, grids, the event listener and
// NGUITools, as src/ calls them. Nothing is drawn; the player's `show` lists what is active.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

/// <summary>
/// A disabled button takes no tap.
/// </summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

/// <summary>
/// Lays the active children out in child order: column i % maxPerLine, row i / maxPerLine.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			int column = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, 0f);
			i++;
		}
	}
}

/// <summary>
/// What a tap calls.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return Engine.Clone(prefab, parent.transform);
	}

	/// <summary>
	/// Takes the object off its parent at once; it is destroyed at the end of the frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null)
			go.transform.parent = null;
		Object.Destroy(obj);
	}
}
