// The player's commands, one a line: tap NAME, swipe left|right|up|down, back, wait S, pause, show,
// quit.
// One second of frames runs after each; the tests drive the same interpreter.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
	const int FramesPerSecond = 30;

	public Player(TextWriter output)
	{
		Engine.Output = output;
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
			Engine.Step();
	}

	/// <summary>
	/// Runs one command and a second of frames; false once the run is over (quit).
	/// </summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "tap":
				Tap(argument);
				break;
			case "swipe":
				Swipe(argument);
				break;
			case "back":
				Engine.Step(null, true);
				break;
			case "wait":
				Frames((int)Math.Round(double.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) * FramesPerSecond));
				break;
			case "pause":
				Engine.Broadcast("OnApplicationPause", true);
				Engine.Broadcast("OnApplicationPause", false);
				break;
			case "show":
				Show(GameObject.Find("UI Root"), 0);
				break;
			case "quit":
				return false;
			case "":
				return true;
			default:
				Debug.Log("Unknown command: " + line);
				return true;
		}
		Frames(FramesPerSecond);
		return !Engine.QuitRequested;
	}

	static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Debug.Log("Nothing active is named " + name);
			return;
		}
		UIButton button = go.GetComponent<UIButton>();
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if ((button == null || button.isEnabled) && listener != null && listener.onClick != null)
			listener.onClick(go);
	}

	static void Swipe(string direction)
	{
		Vector2 from = new Vector2(384f, 512f);
		Vector2 to = from;
		switch (direction)
		{
			case "left": to.x -= 200f; break;
			case "right": to.x += 200f; break;
			case "up": to.y += 200f; break;
			case "down": to.y -= 200f; break;
			default:
				Debug.Log("Unknown direction: " + direction);
				return;
		}
		Engine.Step(new[] { new Touch { position = from, phase = TouchPhase.Began } });
		Engine.Step(new[] { new Touch { position = to, phase = TouchPhase.Moved } });
		Engine.Step(new[] { new Touch { position = to, phase = TouchPhase.Ended } });
	}

	/// <summary>
	/// Each active object, indented, with its label's text; an object whose widget is disabled is
	/// left out with its children.
	/// </summary>
	static void Show(GameObject go, int depth)
	{
		UIWidget widget = go.GetComponent<UIWidget>();
		if (!go.activeSelf || (widget != null && !widget.enabled))
			return;
		UILabel label = widget as UILabel;
		Debug.Log(new string(' ', 2 * depth) + go.name + (label != null ? ": " + label.text.Replace("\n", " ") : string.Empty));
		foreach (Transform child in go.transform)
			Show(child.gameObject, depth + 1);
	}
}
