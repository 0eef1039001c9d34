// The start: the console player that does the engine's part. It registers a builder for each
// scene, builds the named one, then reads commands from standard input, one a line.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.FirstOrDefault(a => a != "old") ?? "home";
		Scenes.Register(oldSolitaire: args.Contains("old"));
		Engine.LoadScene(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			try
			{
				Commands.Run(line);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
			}
		}
		return 0;
	}
}
