// The start: the console host that Unity's player would be. Loads MainScene, then reads
// commands from standard input: click NAME, wait SECONDS, back, look, quit.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		PlayerPrefs.Open(args.Length > 0 ? args[0] : "prefs.txt");
		Scenes.Register();
		Player.LoadScene("MainScene");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			var words = line.Trim().Split(' ', 2);
			try {
				if (words[0] == "click") Player.Click(words[1]);
				else if (words[0] == "wait") Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				else if (words[0] == "back") {
					Player.Press(KeyCode.Escape);
					Player.Step();
				}
				else if (words[0] == "look") Look();
				else if (words[0] != "") Console.WriteLine("error: commands are click NAME, wait SECONDS, back, look, quit");
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// Each active object that shows something, by its path from its root.
	static void Look() {
		foreach (var o in Player.objects) {
			var text = o.GetComponent<Text>();
			var image = o.GetComponent<Image>();
			var sprite = o.GetComponent<SpriteRenderer>();
			if (!o.activeInHierarchy || text == null && image == null && sprite == null) continue;
			var line = o.name;
			for (var t = o.transform.parent; t != null; t = t.parent) line = t.gameObject.name + "/" + line;
			if (text != null) line += " \"" + text.text + "\"";
			var shown = image != null ? image.sprite : sprite?.sprite;
			if (shown != null) line += " [" + shown.name + "]";
			if (o.GetComponent<Button>() is Button b && !b.enabled) line += " (off)";
			if (sprite != null) line += string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##})", o.transform.position.x, o.transform.position.y);
			Console.WriteLine(line);
		}
	}
}
