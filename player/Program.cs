// The player: does Unity's part for the game and reads commands from standard input, one a line.
using System;

public static class Program {
	public static int Main(string[] args) {
		Commands.Start(Array.IndexOf(args, "--android") >= 0);
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Execute(line)) {
		}
		return 0;
	}
}
