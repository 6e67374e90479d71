// The start: does the engine's part. It fills the scene registry, opens Logo and plays frames
// from typed commands, one a line, until the input ends.
using System;
using System.Globalization;
using UnityEngine;

public static class Play
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load("Logo");
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Command(string line)
	{
		// Splitting on spaces and tabs with empty entries removed makes a blank line give no
		// words, and lets extra spacing between words do no harm.
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (w.Length == 0) return;
			else if (w[0] == "wait") Engine.Run(Number(w[1]));
			else if (w[0] == "tap") Tap(new Vector3(Number(w[1]), Number(w[2]), 0));
			else if (w[0] == "hold") Touch(new Vector3(Number(w[1]), Number(w[2]), 0));
			else if (w[0] == "release") { Input.mouseHeld = false; Engine.Step(); }
			else if (w[0] == "press") Press(w[1]);
			else if (w[0] == "key") { Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Step(); }
			else if (w[0] == "background" || w[0] == "foreground") { Engine.SendAll("OnApplicationPause", w[0] == "background"); Engine.Step(); }
			else Engine.Say("unknown command: " + line.Trim());
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			// A missing word (IndexOutOfRangeException), a bad number (FormatException) or an
			// unknown key name from Enum.Parse (ArgumentException) ends here.
			Engine.Say("can't read: " + line.Trim());
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" read the same whatever the machine's locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Touch(Vector3 screenPoint)
	{
		Input.mousePosition = screenPoint;
		// The engine steps once with the finger down at that point.
		Input.mouseHeld = Input.mouseDown = true;
		Engine.Step();
	}

	static void Tap(Vector3 screenPoint)
	{
		Touch(screenPoint);
		// A tap takes two steps: one pressed, then one released.
		Input.mouseHeld = false;
		Engine.Step();
	}

	// In Main a tap on the button's place on screen; in the menus the scene's button event.
	static void Press(string name)
	{
		GameObject button = GameObject.Find(name);
		if (button == null || button.GetComponent<ButtonScript>() == null) { Engine.Say("no button " + name); return; }
		if (Application.loadedLevelName == "Main")
		{
			// The button's world position is turned into a screen point through RadarCamera and
			// tapped only if it lies within the screen.
			Vector3 p = GameObject.Find("RadarCamera").GetComponent<Camera>().WorldToScreenPoint(button.transform.position);
			if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) Engine.Say(name + " is not on screen");
			else Tap(p);
			return;
		}
		// The menu is given the button's name directly, and then the engine steps once.
		GameObject.Find("Menu").GetComponent<MainMenuScript>().ButtonPress(button.name);
		Engine.Step();
	}
}
