// The start: plays the engine's part. Reads commands from standard input (or the file given as
// the first argument), one a line, and prints what they show.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string input = null, prefs = null, services = null, scene = Scene.Loading;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--services") services = args[++i];
			else if (args[i] == "--scene") scene = args[++i];
			else input = args[i];
		}
		Scene.Start(prefs, services, scene);
		var reader = input == null ? Console.In : new StreamReader(input);
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			var output = Commands.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
			if (line.Trim() == "quit") break;
		}
		return 0;
	}
}
