// Starts a scene the way the player does (its scene builders, its commands), in a fresh
// persistent-data folder, and keeps what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	public readonly string DataFolder;

	public Play(string dataFolder = null)
	{
		DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "soli-check-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataFolder);
		Console.SetOut(output);
		Engine.Reset();
	}

	/// <summary>Builds the scene as `dotnet run --project player -- scene [old]` does.</summary>
	public Play Start(string scene, bool old = false)
	{
		Scenes.Register(old);
		Engine.LoadScene(scene);
		return this;
	}

	/// <summary>Makes the random numbers from here on (the deal) repeatable.</summary>
	public Play Seed(int seed)
	{
		UnityEngine.Random.InitState(seed);
		return this;
	}

	/// <summary>Runs player commands, one a line.</summary>
	public Play Do(params string[] commands)
	{
		foreach (string command in commands) Commands.Run(command);
		return this;
	}

	public string Printed { get { return output.ToString(); } }

	public T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Engine.Errors);
	}
}
