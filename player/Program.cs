// Starts the game: builds the scene, runs a second of frames, then reads the player's commands from
// standard input until its end, `quit` or Application.Quit. A fault in the game's code is printed
// and the run goes on, as the engine logs it.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Console.OutputEncoding = new System.Text.UTF8Encoding(false);
		Player player = new Player(Console.Out);
		Scene.Build();
		Run(player, "wait 1");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Run(player, line))
				break;
		}
	}

	static bool Run(Player player, string line)
	{
		try
		{
			return player.Run(line);
		}
		catch (Exception e)
		{
			Console.WriteLine(e);
			return true;
		}
	}
}
