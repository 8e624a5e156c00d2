// The example host, doing the engine's part: it loads the scene named (the game's first, EA, by
// default) and runs one frame a line of standard input. README.md lists the input words.
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

// Last text printed for each label. Report prints a label only when its text differs. A label it
// has not seen counts as empty, so one that starts empty stays silent until its text changes.
Dictionary<Text, string> shown = new Dictionary<Text, string>();
string screen = Mode();
// Set before the first load, so every later load a script asks for through SceneManager also
// builds the scene and prints its name.
Engine.build = scene => {
	Scenes.Build(scene);
	Console.WriteLine("scene " + scene);
};
Engine.Load(args.Length > 0 ? args[0] : "EA");
Report();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words[0] == "wait") {
		// The count is parsed again on each pass. "wait 3" runs three frames, or fewer if a script
		// quits along the way.
		for (int i = 0; i < int.Parse(words[1]) && !Engine.quit; i++) {
			Frame();
		}
	} else if (words.Length == 1 && words[0] == "show") {
		foreach (GameObject go in Engine.Objects()) {
			Console.WriteLine(go.name + " [" + go.tag + "] " + go.transform.position);
		}
	} else if (words.Length == 2 && words[0] == "button") {
		Scenes.buttons[words[1]]();
		Frame();
	} else {
		// Any other line is the set of keys held for one frame. An empty line runs a frame with no
		// keys.
		Frame(words);
	}
}
Console.WriteLine("achievements stored: " + string.Join(" ", SteamUserStats.stored.OrderBy(name => name)));

void Frame(params string[] keys) {
	Engine.Frame(keys);
	Report();
}

void Report() {
	foreach (Text text in Engine.Objects().Select(go => go.GetComponent<Text>()).Where(text => text != null)) {
		if (shown.GetValueOrDefault(text, "") != text.text) {
			Console.WriteLine(text.gameObject.name + ": " + text.text);
		}
		shown[text] = text.text;
	}
	if (Mode() != screen) {
		Console.WriteLine("screen " + (screen = Mode()));
	}
	if (Engine.quit) {
		Console.WriteLine("quit");
	}
}

string Mode() {
	return Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " window");
}
