using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's scenes with its own PlayerPrefs file and a fixed Random seed.
public abstract class PlayTest : IDisposable
{
	readonly StringWriter said = new StringWriter();

	protected PlayTest()
	{
		PlayerPrefs.file = Path.GetTempFileName();
		UnityEngine.Random.InitState(1);
		Time.timeScale = 1;
		AudioListener.pause = false;
		Input.mouseHeld = false;
		Scenes.Register();
		Console.SetOut(said);
	}

	protected static void Open(string scene)
	{
		Engine.Load(scene);
		Engine.Step();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Play.Command(command);
	}

	protected string Said { get { return said.ToString(); } }
	protected static string Level { get { return Application.loadedLevelName; } }
	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<TextMesh>(name).text; }
	protected static float PauseMenuX { get { return GameObject.Find("PauseMenu").transform.localPosition.x; } }

	public void Dispose()
	{
		File.Delete(PlayerPrefs.file);
	}
}
