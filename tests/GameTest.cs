using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the game on the stand-in engine with the example's scenes, in its own data
/// folders, with the statics it touches reset, and reads the log.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Log = new List<string>();
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		UnityHost.Reset();
		Application.persistentDataPath = Path.Combine(Dir, "persistent");
		Application.temporaryCachePath = Path.Combine(Dir, "cache");
		Screen.width = 640;
		Screen.height = 1136;
		TopSceneController.TopAwakeFlg = false;
		BtnActController.ButtonPushFlag(false);
		Application.logMessageReceived += OnLog;
		Scenes.Register();
	}

	void OnLog(string condition, string stackTrace, LogType type) { Log.Add(condition); }

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		UnityHost.Reset();
	}

	/// <summary>Loads a scene and lets it run, as the player does.</summary>
	protected void Load(string scene, float seconds = 1f)
	{
		Application.LoadLevel(scene);
		UnityHost.Run(seconds);
	}

	/// <summary>Builds and loads a scene "T" for a piece alone, as a scene file would, and lets it run.</summary>
	protected void Scene(Action build, float seconds = 0f)
	{
		UnityHost.RegisterScene("T", build);
		Load("T", seconds);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static void Click(string name, float seconds = 0.1f)
	{
		Find(name).SendMessage("OnClick");
		UnityHost.Run(seconds);
	}

	protected int Count(string text) { return Log.Count(l => l.Contains(text)); }

	/// <summary>Reads a private field, as the tests read what the code computed.</summary>
	protected static T Field<T>(object target, string name)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(target);
		}
		throw new MissingFieldException(target.GetType().Name, name);
	}
}
