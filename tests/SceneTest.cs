using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, as Unity does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the example host does, on a fresh run's settings.</summary>
public abstract class SceneTest
{
	protected SceneTest(int scene, string platform = "WindowsEditor")
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Game.Start(scene, platform);
	}

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines) Game.Run(line);
	}

	protected static bool Active(string name) => GameObject.Find(name);

	protected static bool Drawn(string line) => GUI.drawn.Any(d => d.StartsWith(line));

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static StringWriter Console()
	{
		var console = new StringWriter();
		System.Console.SetOut(console);
		return console;
	}
}
