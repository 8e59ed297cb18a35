// Starts the game: builds the scene, prints the screen, then runs one command a line from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		var host = new Host();
		Console.WriteLine(Host.Help);
		Console.Write(host.Screen() + "> ");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			bool running = host.Run(line);
			Console.Write(host.Screen() + (running ? "> " : ""));
			if (!running) break;
		}
	}
}
