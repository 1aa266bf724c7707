// The start: boots the game on the stand-in engine and reads commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program {
	public static void Main() {
		Host.Boot();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			string output = Host.Run(line);
			if (output.Length > 0) Console.WriteLine(output.TrimEnd());
		}
		// Going away pauses the game, which saves it.
		Host.Quit();
	}
}
