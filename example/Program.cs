// The start: plays the engine's part. It registers the scenes, loads the menu, reads the player's
// input from standard input, a command a line, and runs the frames at 30 a second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Last position of each finger id, kept so that a "lift" can report where that finger was;
	/// lifting an id that was never touched gives (0, 0).
	/// </summary>
	static Dictionary<int, Vector2> mFingers = new Dictionary<int, Vector2>();

	public static void Main()
	{
		// Makes the float formatting in Show and the int.Parse calls that name no culture read and
		// write numbers with a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		// Input ends at end of stream or at "quit"; either way Quit then sends OnApplicationQuit.
		while ((line = Console.ReadLine()) != null && Command(line))
		{
		}
		Application.Quit();
	}

	/// <summary>Launch: the menu scene is loaded and runs its first frame.</summary>
	public static void Start()
	{
		Scenes.Register();
		Application.LoadLevel("SceneMenu1");
		// LoadLevel only queues the scene, so this first frame runs nothing and ends by building
		// it; the second frame runs Main and Start on its active scripts, then their first Update
		// and OnGUI.
		Application.Frame();
		Application.Frame();
	}

	/// <summary>Runs one command; false for quit.</summary>
	public static bool Command(string line)
	{
		// Splits on spaces but keeps a quoted run whole: click "Play Now" gives ["click", "Play
		// Now"].
		var w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		var g = w.Length > 1 ? GameObject.Find(w[1]) : null;
		switch (w.FirstOrDefault())
		{
			case "click" when g:
				Application.Frame(() => g.SendMessage("OnClick"));
				break;
			// With no object of that name, this clicks a GUI button drawn in the last OnGUI pass;
			// GUI.Button answers true for it during this frame's OnGUI, and pressed is cleared
			// afterwards.
			case "click" when GUI.drawn.Contains("[" + w[1] + "]"):
				GUI.pressed = w[1];
				Application.Frame();
				break;
			case "slide" when g:
				var lValue = float.Parse(w[2], CultureInfo.InvariantCulture);
				if (g.GetComponent(typeof(UISlider)) is UISlider s) s.sliderValue = lValue;
				Application.Frame(() => g.SendMessage("OnSliderChange", lValue));
				break;
			case "key":
				// Always Escape, whatever follows. Two "key" lines in a row make the second count
				// as held, not pressed, since the first is in held by then; a "wait" between them
				// clears it.
				Input.keys.Add(KeyCode.Escape);
				Application.Frame();
				break;
			case "touch":
				Finger(w, TouchPhase.Began);
				break;
			case "move":
				Finger(w, TouchPhase.Moved);
				break;
			case "lift":
				Finger(w, TouchPhase.Ended);
				break;
			// Both objects must exist; each gets the other's Collider, or null if it has none.
			case "enter" when g && GameObject.Find(w[2]) is GameObject b && b:
				Application.Frame(() =>
				{
					g.SendMessage("OnTriggerEnter", b.GetComponent(typeof(Collider)));
					b.SendMessage("OnTriggerEnter", g.GetComponent(typeof(Collider)));
				});
				break;
			case "wait":
				// Seconds become frames at 30 a second: "wait 1.5" runs 45 frames, and 0 or less
				// runs none.
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 30); i > 0; i--) Application.Frame();
				break;
			case "show":
				Show(w.Skip(1));
				break;
			case "quit":
				return false;
			// A blank line has no first word.
			case null:
				break;
			default:
				Console.WriteLine("nothing for: " + line);
				break;
		}
		return true;
	}

	static void Finger(string[] w, TouchPhase phase)
	{
		var id = int.Parse(w[1]);
		// A lift reuses the finger's last position; touch and move read x and y from the third and
		// fourth words.
		var p = phase == TouchPhase.Ended ? mFingers.GetValueOrDefault(id)
			: new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
		mFingers[id] = p;
		// The touch lasts one frame: Frame clears Input.touches at its end.
		Input.touches.Add(new Touch { fingerId = id, position = p, phase = phase });
		Application.Frame();
	}

	static void Show(IEnumerable<string> names)
	{
		Console.WriteLine("scene " + Application.loadedLevelName + " at " + Time.timeSinceLevelLoad.ToString("0.0") + " s");
		if (GUI.drawn.Count > 0) Console.WriteLine("gui: " + string.Join(" | ", GUI.drawn));
		foreach (var n in names)
		{
			var g = GameObject.Find(n);
			if (!g)
			{
				Console.WriteLine(n + ": not shown");
				continue;
			}
			var s = n + ": at " + g.transform.position + ", turned " + g.transform.eulerAngles;
			// Each component adds its part; any type not listed adds nothing.
			foreach (var c in g.GetComponents(typeof(Component)))
				s += c switch
				{
					UILabel l => ", label \"" + l.text + "\"",
					UISlider l => ", slider " + l.sliderValue,
					Camera l => ", camera " + (l.enabled ? "on" : "off"),
					Light l => ", light " + l.intensity,
					AudioSource l => ", sound " + l.clip?.name + (l.isPlaying ? " playing" : "") + " at volume " + l.volume,
					_ => ""
				};
			Console.WriteLine(s);
		}
	}
}
