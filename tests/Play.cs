using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game the host's way, with fresh saved data, and plays it with the player's commands.
/// </summary>
public abstract class Play : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "lanebattle-test-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", data + "-server");
		Engine.Reset();
		foreach (Type type in new[] { typeof(Victory), typeof(EvolutionScreen) })
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(null, null);
		UnityEngine.Random.InitState(7);
		Host.Boot();
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Host.Do(line);
	}

	protected static T Active<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>()[0];
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(data, true);
	}
}
