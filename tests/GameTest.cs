using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using General;
using PlatformPackage;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh host with the example's scenes and prefabs registered, fresh game
/// state, and collects the errors and exceptions the game logs.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> errors = new List<string> ();
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		Host.Reset ();
		foreach (Type t in new[] { typeof(StaticVariables), typeof(TestConfig), typeof(PlatformEvent) }) {
			typeof(Singleton<>).MakeGenericType (t).GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		}
		Scenes.Register ();
		Application.logMessageReceived += OnLog;
		Console.SetOut (output);
	}

	public void Dispose ()
	{
		Application.logMessageReceived -= OnLog;
		Console.SetOut (console);
	}

	void OnLog (string condition, string stackTrace, LogType type)
	{
		if (type == LogType.Error || type == LogType.Exception) {
			errors.Add (condition);
		}
	}

	protected static StaticVariables Game { get { return StaticVariables.Instance; } }

	/// <summary>What the game printed (URLs opened, platform requests, log lines).</summary>
	protected string Output { get { return output.ToString (); } }

	/// <summary>Loads the scene and steps one frame, so every Start has run.</summary>
	protected static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		Host.Step ();
	}

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	protected static void Click (string name)
	{
		GameObject.Find (name).SendMessage ("OnClick");
	}

	protected static string Scene { get { return SceneManager.GetActiveScene ().name; } }
}
