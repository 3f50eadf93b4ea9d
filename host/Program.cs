// The start: plays the engine's part. Reads commands from standard input (or the file given as
// the first argument), one a line, and prints what they show.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string input = null, prefs = null, services = null, link = null, scene = Scene.Loading;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--services") services = args[++i];
			else if (args[i] == "--scene") scene = args[++i];
			else if (args[i] == "--link") link = args[++i];
			else input = args[i];
		}
		Scene.Start(prefs, services, scene);
		if (link != null)
		{
			// The app opened through a link: the device hands its URL to the game.
			new UnityEngine.AndroidJavaClass("com.zennenix.urlscheme.URLScheme").CallStatic("setURLScheme", link);
		}
		var reader = input == null ? Console.In : new StreamReader(input);
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			string output;
			try
			{
				output = Commands.Run(line);
			}
			catch (Exception e)
			{
				// A line the host cannot read: say so and go on.
				output = "cannot read '" + line.Trim() + "': " + e.Message;
			}
			if (output.Length > 0) Console.WriteLine(output);
			if (line.Trim() == "quit") break;
		}
		return 0;
	}
}
