// Starts the game on the console with the highscore server's stand-in, and reads the player's
// commands from standard input (see README).
using System;
using UnityEngine;

/// <summary>
/// Runs the game from the console: it reads flags for screen height, Android, offline mode and a
/// server URL, starts a local highscore server if no URL is given, and then sends each input line
/// to GameHost until input ends or "quit", printing any output.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		string server = null;
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
			case "--height":
				UnityEngine.Screen.height = int.Parse(args[++i]);
				// Width keeps a 3:2 ratio; --height 480 gives width 720.
				UnityEngine.Screen.width = UnityEngine.Screen.height * 3 / 2;
				break;
			case "--android":
				Application.platform = RuntimePlatform.Android;
				break;
			case "--offline":
				iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
				break;
			case "--server":
				server = args[++i];
				break;
			}
		}
		HighscoreServer local = null;
		if (server == null) {
			local = new HighscoreServer(HighscoreServer.FreePort());
			local.Start();
			server = local.Url;
		}
		GameHost host = new GameHost(server);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string output = host.Run(line);
			if (output.Length > 0) {
				Console.WriteLine(output);
			}
		}
		// Only a server started here is stopped.
		if (local != null) {
			local.Stop();
		}
	}
}
