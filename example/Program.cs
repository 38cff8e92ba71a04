using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game at SceneTop and turns typed lines into the input that Unity and NGUI deliver:
/// click NAME, press NAME, release NAME, touch X Y, wait SECONDS, pause, resume, screen, quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("SceneTop");
		UnityHost.Run(0.5f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
			case "click": Send(words, "OnClick", null); break;
			case "press": Send(words, "OnPress", true); break;
			case "release": Send(words, "OnPress", false); break;
			case "touch": UnityHost.Touch(float.Parse(words[1]), float.Parse(words[2])); break;
			case "wait": UnityHost.Run(float.Parse(words[1])); break;
			case "pause": UnityHost.Pause(true); break;
			case "resume": UnityHost.Pause(false); break;
			case "screen": PrintScreen(); break;
			case "quit": UnityHost.Quit(); return;
			default: Console.WriteLine("unknown command: " + words[0]); break;
			}
			UnityHost.Run(0.1f);
		}
		UnityHost.Quit();
	}

	static void Send(string[] words, string message, object value)
	{
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if (target == null) Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : "?"));
		else if (value == null) target.SendMessage(message);
		else target.SendMessage(message, value);
	}

	/// <summary>No renderer: prints what the loaded scene shows.</summary>
	static void PrintScreen()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()) Console.WriteLine("  label " + label.name + ": " + label.text);
		foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>().Where(s => !string.IsNullOrEmpty(s.spriteName))) Console.WriteLine("  sprite " + sprite.name + ": " + sprite.spriteName);
		foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType<UISlider>()) Console.WriteLine("  slider " + slider.name + ": " + slider.value);
		GameObject[] shown = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();
		Console.WriteLine("  pages: " + string.Join(", ", shown.Where(g => g.name.StartsWith("Page")).Select(g => g.name)));
		Console.WriteLine("  buttons: " + string.Join(", ", shown.Where(g => g.GetComponent<AppButtonManager>() != null || g.GetComponent<GameButtonManager>() != null).Select(g => g.name)));
	}
}
