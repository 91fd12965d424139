using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, a fresh profile manager slot and its own data folder.
public abstract class GameTest : IDisposable
{
	protected HighscoreServer server;

	protected GameTest()
	{
		EngineHost.Reset();
		GameProfile.profileManager = null;
		UnityEngine.Screen.height = 640;
		UnityEngine.Screen.width = 960;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}

	public void Dispose()
	{
		if (server != null) {
			server.Stop();
		}
	}

	// The game from the host, with a highscore server stand-in holding the given (name, score)
	// entries.
	protected GameHost StartGame(params (string, int)[] entries)
	{
		server = new HighscoreServer(HighscoreServer.FreePort());
		server.Start();
		foreach ((string name, int score) in entries) {
			WWWForm form = new WWWForm();
			form.AddField("action", "save");
			form.AddField("data", "name=" + name + "&level=3&score=" + score);
			new WWW(server.Url + "save.php", form);
		}
		return new GameHost(server.Url);
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	protected static BaseGUIElement TopDialog()
	{
		return InGameDialogsManager.Instance().listOfDialogs.LastOrDefault();
	}

	protected static Player Profile()
	{
		return GameProfile.profileManager.CurrentProfile();
	}

	protected static string Text(Component parent, string child)
	{
		return parent.transform.FindChild(child).GetComponent<TextMesh>().text;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			EngineHost.Step(1.0f / 30);
		}
	}
}
