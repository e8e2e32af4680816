// Starts the game: plays the engine's part on the console. It loads scene 0, then runs the typed
// commands, one a line, printing the log as it goes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const string usage = "commands: send OBJECT METHOD [ARG] | click OBJECT | key KEY | wait SECONDS | load N | pause | list | quit";

	public static void Main()
	{
		// Preferences persist in PlayerPrefs.txt in a shooter folder under local application data.
		string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shooter");
		Directory.CreateDirectory(folder);
		PlayerPrefs.UseFile(Path.Combine(folder, "PlayerPrefs.txt"));
		Scenes.Register();
		// Going through Command runs two frames: the first swaps in scene 0 at its end, and the
		// second starts its objects. This needs the scenes registered first.
		Command("load 0");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line);
	}

	/// <summary>Runs one typed command.</summary>
	public static void Command(string line)
	{
		// Dropping empty entries keeps runs of spaces from shifting the words; a blank line yields
		// an empty command that does nothing and runs no frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length == 0 ? "" : words[0];
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		// Find sees only active objects, so an unknown or inactive name only logs. A key is held
		// just for the next frame, since each frame clears Engine.held; wait runs round(seconds /
		// 0.02) frames, e.g. 1 runs 50.
		if ((command == "send" || command == "click") && target == null)
			Debug.Log("no active object " + (words.Length > 1 ? words[1] : ""));
		else if (command == "send" && words.Length > 2)
			target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
		else if (command == "click")
			target.GetComponent<Button>().Press();
		else if (command == "key" && words.Length > 1)
			Engine.held.Add(Enum.Parse<KeyCode>(words[1], true));
		else if (command == "load" && words.Length > 1)
			Application.LoadLevel(int.Parse(words[1]));
		else if (command == "wait" && words.Length > 1)
			Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
		else if (command == "pause")
			Engine.Broadcast("OnApplicationPause", true);
		else if (command == "list")
			Engine.objects.Where(o => o.activeInHierarchy).ToList().ForEach(o => Debug.Log(Describe(o)));
		else if (command != "")
			Debug.Log(usage);
		// The engine handles the event in its next frame; a scene it loads starts in the frame after.
		if (command == "send" || command == "click" || command == "key" || command == "load")
			if (Engine.Frame())
				Engine.Frame();
	}

	/// <summary>
	/// Tries an integer first, then an invariant-culture float, else keeps the word: "3" gives 3
	/// and "0.5" gives 0.5f. Engine.Call converts it to the parameter's type.
	/// </summary>
	static object Argument(string word)
	{
		int i;
		float f;
		if (int.TryParse(word, out i))
			return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return word;
	}

	/// <summary>
	/// Shows the first enabled animation state; "(stopped)" means the Animation component itself is
	/// disabled.
	/// </summary>
	static string Describe(GameObject o)
	{
		string text = o.name + " " + o.transform.position;
		Slider slider = o.GetComponent<Slider>();
		if (slider != null)
			text += " value " + slider.value;
		Animation animation = o.GetComponent<Animation>();
		AnimationState playing = animation == null ? null : animation.Cast<AnimationState>().FirstOrDefault(s => s.enabled);
		if (playing != null)
			text += " plays " + playing.name + (animation.enabled ? "" : " (stopped)");
		return text;
	}
}
