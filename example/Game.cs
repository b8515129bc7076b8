// The example host: does Unity's part for the game's scripts. It starts a scene, runs frames, and
// reads commands on standard input, one a line; after each it prints what the last frame showed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Game
{
	public const string Help = "commands: key KEY | hold KEY FRAMES | tap X Y | click OBJECT METHOD | aim OBJECT | wait FRAMES | load SCENE";

	/// <summary>The scene's panels and buttons, printed with the frame.</summary>
	public static readonly List<GameObject> ui = new List<GameObject>();

	/// <summary>Arguments, both optional: the first scene (0) and the platform (WindowsEditor or Android).</summary>
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? args[1] : "WindowsEditor");
		Console.WriteLine(Help);
		Console.WriteLine(Report());
		for (string line; (line = Console.ReadLine()) != null;) {
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine($"cannot run '{line}': {(e.InnerException ?? e).Message}\n{Help}");
			}
			Console.WriteLine(Report());
		}
	}

	public static void Start(int scene, string platform)
	{
		Application.platform = Enum.Parse<RuntimePlatform>(platform);
		Host.LoadScene = Scenes.Build;
		Run("load " + scene);
	}

	/// <summary>
	/// key: pressed for a frame, released the next; hold: held for FRAMES frames, then released; tap:
	/// a touch and a GUI click at a screen point (y downward); click: a UI button, calling the method
	/// on the object; aim: the camera turns to the object, as the touch pad does on a phone.
	/// </summary>
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ');
		switch (w[0]) {
		case "key":
			Hold(Enum.Parse<KeyCode>(w[1]), 1);
			break;
		case "hold":
			Hold(Enum.Parse<KeyCode>(w[1]), int.Parse(w[2]));
			break;
		case "tap":
			Host.click = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
			Input.touches.Add(new Touch { position = new Vector2(float.Parse(w[1]), Screen.height - float.Parse(w[2])) });
			Host.Frame();
			Input.touches.Clear();
			break;
		case "click":
			GameObject.Find(string.Join(" ", w[1..^1])).SendMessage(w[^1]);
			Host.Frame();
			break;
		case "aim":
			var target = GameObject.Find(string.Join(" ", w[1..]));
			var collider = target.GetComponent<Collider>();
			Camera.main.transform.LookAt(target.transform.position + (collider ? collider.center : default(Vector3)));
			Host.Frame();
			break;
		case "wait":
			Frames(int.Parse(w[1]));
			break;
		case "load":
			Application.LoadLevel(int.Parse(w[1]));
			Frames(2);
			break;
		default:
			throw new ArgumentException("no such command");
		}
	}

	static void Hold(KeyCode key, int frames)
	{
		Input.held.Add(key);
		Frames(frames);
		Input.held.Remove(key);
		Host.Frame();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame();
	}

	public static string Report() =>
		$"frame {Host.frame}, scene {Application.loadedLevel}, timeScale {Time.timeScale:0.##}\n" + string.Concat(GUI.drawn.Select(d => d + "\n"))
		+ "active: " + string.Join(", ", ui.Where(g => g && g.activeInHierarchy).Select(g => g.name));
}
