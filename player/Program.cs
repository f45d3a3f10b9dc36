// Starts the game: builds the scene, runs a second of frames, then reads the player's commands from
// standard input until its end, `quit` or Application.Quit.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Player player = new Player(Console.Out);
		Scene.Build();
		player.Frames(30);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				if (!player.Run(line))
					break;
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}
	}
}
