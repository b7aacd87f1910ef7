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
		UnityEngine.Random.InitState(7);
		Start();
	}

	/// <summary>
	/// Starts the game again on the same saved data, as a new run of the program: after a quit (OnApplicationQuit),
	/// or after the run was cut short when quit is false.
	/// </summary>
	protected static void Restart(bool quit = true)
	{
		if (quit)
			Do("quit");
		Start();
	}

	// A new run: no subscribers left on static events or on the ad singleton by the scripts of an earlier boot, and no
	// match upgrades bought.
	static void Start()
	{
		Engine.Reset();
		foreach (Type type in new[] { typeof(Victory), typeof(EvolutionScreen) })
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(null, null);
		foreach (FieldInfo f in typeof(Upgrades).GetFields())
			if (f.Name.StartsWith("Marsh_"))
				f.SetValue(null, Activator.CreateInstance(f.FieldType));
		typeof(GoogleMobileAds.Api.RewardBasedVideoAd).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Host.Boot();
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Host.Do(line);
	}

	/// <summary>
	/// A new player who owns the Marsh race, in a quick match on the first game's map.
	/// </summary>
	protected static void StartQuickMatch()
	{
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase", "call MainMenu.QuickMatch", "call InitiateGame.StartBlackheartsPearl");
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
