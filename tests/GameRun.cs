// One start of the game as the player runs it: the scene that player/ builds, its command
// interpreter, a persistent data folder of its own (kept for a second start with Restart).
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
	public readonly string DataPath;
	readonly StringWriter output = new StringWriter();
	readonly Player player;

	/// <summary>
	/// culture: the device's culture for the scripts, e.g. "es-ES", where the engine's own is invariant.
	/// </summary>
	public GameRun(string dataPath = null, string lang = "en_US.UTF-8", string ads = "", int tapjoyBalance = 0, string culture = null)
	{
		DataPath = dataPath ?? Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"))).FullName;
		Environment.SetEnvironmentVariable("STUB_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("LANG", lang);
		Environment.SetEnvironmentVariable("STUB_ADS", ads);
		Environment.SetEnvironmentVariable("STUB_TAPJOY_BALANCE", tapjoyBalance.ToString());
		Engine.Reset();
		StubSettings.Reset();
		player = new Player(output);
		Scene.Build();
		if (culture != null)
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
		player.Frames(30);
	}

	/// <summary>
	/// Runs the commands and gives what the game printed meanwhile.
	/// </summary>
	public string Do(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands)
			player.Run(command);
		return output.ToString().Substring(start);
	}

	public string Printed
	{
		get { return output.ToString(); }
	}

	/// <summary>
	/// The active object at this name or path, or null.
	/// </summary>
	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	public static int Coins
	{
		get { return MyPlayerPrefsManager.loadCoin(); }
	}

	public GameRun Restart()
	{
		Dispose();
		return new GameRun(DataPath);
	}

	public void Dispose()
	{
		Engine.Reset();
	}
}
