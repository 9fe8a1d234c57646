// The start: does the Unity player's part. Registers the scenes by level name, loads Menu, and
// reads commands, one a line, from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Host.Frame runs the builder stored under a pending level's name, so these keys must match the
// names given to Application.LoadLevel.
Host.levels["Menu"] = Scenes.Menu;
Host.levels["Level1"] = Scenes.Level1;
Host.levels["Tutorial"] = Scenes.Tutorial;
Application.LoadLevel("Menu");
Host.Frame();

string line;
while (!Host.quit && (line = Console.ReadLine()) != null) {
	// Words split on single spaces, and rest rejoins everything after the command, so "click Play
	// Again" looks for the object named Play Again.
	string[] words = line.Trim().Split(' ');
	string rest = string.Join(" ", words.Skip(1));
	// A missing or unparsable word throws and ends the program. The invariant culture makes "0.5"
	// read as a half on any system.
	float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
	switch (words[0]) {
	case "click":
		Named(rest)?.SendMessage("OnClick");
		Host.Frame();
		break;
	case "slide":
		// All words between the command and the last one form the name, and the last is the value.
		// So "slide Volume 0.5" sets Volume to 0.5, which UISlider clamps to 0..1.
		string name = string.Join(" ", words.Skip(1).SkipLast(1));
		UISlider slider = Named(name)?.GetComponent<UISlider>();
		if (slider != null)
			slider.sliderValue = Number(words.Length - 1);
		Host.Frame();
		break;
	case "press":
		Host.Press(Number(1), Number(2));
		Host.Frame();
		break;
	case "release":
		Host.Release();
		Host.Frame();
		break;
	case "tap":
		Host.Press(Number(1), Number(2));
		Host.Frame();
		Host.Release();
		Host.Frame();
		break;
	case "key":
		Host.Key(Enum.Parse<KeyCode>(rest));
		Host.Frame();
		break;
	case "wait":
		// At 0.02 s a frame, "wait 1.5" runs 75 frames.
		Host.Run(Number(1));
		break;
	case "show":
		Show();
		break;
	case "quit":
		Host.quit = true;
		break;
	default:
		Console.WriteLine("commands: click NAME, slide NAME VALUE, press X Y, release, tap X Y, key NAME, wait SECONDS, show, quit");
		break;
	}
}

static GameObject Named(string name)
{
	GameObject found = GameObject.Find(name);
	if (found == null)
		Console.WriteLine("no " + name);
	return found;
}

static void Show()
{
	Console.WriteLine("level " + Application.loadedLevelName);
	Camera camera = Camera.main;
	foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>()) {
		if (g.GetComponent<UILabel>() != null)
			Console.WriteLine("label " + g.name + ": " + g.GetComponent<UILabel>().text);
		if (g.GetComponent<UISprite>() != null)
			Console.WriteLine("sprite " + g.name + ": " + g.GetComponent<UISprite>().spriteName);
		if (g.GetComponent<UISlider>() != null)
			Console.WriteLine("slider " + g.name + ": " + g.GetComponent<UISlider>().sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
		if (g.GetComponent<UIButtonMessage>() != null)
			Console.WriteLine("button " + g.name);
		if (g.GetComponent<Collider>() == null || camera == null)
			continue;
		Vector3 p = g.transform.position, s = camera.WorldToScreenPoint(p);
		// With the arena camera at x 100, z 16 and size 24 there are 10 pixels a unit, so Lane 0
		// at x 95 lands at screen x 350, y 240.
		if (s.x >= 0 && s.x <= 800 && s.y >= 0 && s.y <= 480)
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "seen {0} at {1:0.##} {2:0.##}", g.name, p.x, p.z));
	}
}
