// The start of the game: builds the scene, runs frames at 60 per second of game time and reads
// typed commands from standard input (see README).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const float frame = 1f / 60f;

	public static void Main ()
	{
		Scene.build();
		Console.WriteLine("commands: wait N | key NAME | pointer X Y | release | tap TARGET METHOD [ARG] | focus on|off | screen | quit");
		float x = 0, y = 0;
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null) {
			var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try {
				switch (w[0]) {
					case "wait": Host.run(num(w[1])); break;
					case "key": Host.pressKey(Enum.Parse<KeyCode>(w[1], true)); Host.frame(frame); break;
					case "pointer": x = num(w[1]); y = num(w[2]); Host.setPointer(true, x, y); Host.frame(frame); break;
					case "release": Host.setPointer(false, x, y); Host.frame(frame); break;
					case "tap": Console.WriteLine(Scene.tap(w[1], w[2], w.Length > 3 ? w[3] : null)); Host.frame(frame); break;
					case "focus": Host.focus(w[1] == "on"); Host.frame(frame); break;
					case "screen": Console.Write(Scene.screen()); break;
					case "quit": Application.Quit(); break;
					default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
				Console.WriteLine("cannot read: " + line);
			}
		}
		// Preferences are written when the application ends, as the engine does.
		PlayerPrefs.Save();
		Console.WriteLine("the game has ended");
	}

	static float num (string _s)
	{
		return float.Parse(_s, CultureInfo.InvariantCulture);
	}
}
