/*
 * Gives the game tests a shared base: setup puts the screen, platform and network state back to
 * fixed values, Dispose stops any highscore server StartGame began, and helpers load scenes, feed
 * mouse and touch input a frame at a time, capture console output and advance time in steps of
 * 1/30 s. Because all of this is static state, the assembly attribute turns off parallel test
 * runs.
 */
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
		// Static values carry over from the previous test, so each one is set back here, with the
		// network reachable unless a test or PlainScene changes it.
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
		// Each entry is posted to the server's save.php as a level 3 score before the game starts,
		// so the game's ranking download can find it.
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

	// A plain scene: a camera and the profile manager, offline, with the current profile made.
	protected static void PlainScene(string view)
	{
		iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
		// The camera at z -20 with orthographicSize 2.7 fixes the screen mapping that Click and
		// Touch rely on; one frame lets this scene start before the profile is created through
		// GameProfile.profileManager.
		EngineHost.LoadScene("Camera Camera pos=0,0,-20 orthographicSize=2.7\nProfileManager CProfilePlayersManager");
		Frames(1);
		GameProfile.profileManager.CreateProfileName("Player");
		EngineHost.LoadScene(view);
		Frames(1);
	}

	protected static void Click(Transform target)
	{
		// The target's world position goes through Camera.main to screen coordinates; up, down, up
		// over three frames gives the game a press followed by a release.
		Vector3 point = Camera.main.WorldToScreenPoint(target.position);
		foreach (bool held in new[] { false, true, false }) {
			EngineHost.SetMouse(point, held);
			Frames(1);
		}
	}

	protected static void Touch(Vector3 world, params TouchPhase[] phases)
	{
		foreach (TouchPhase phase in phases) {
			EngineHost.SetTouches(new Touch { position = Camera.main.WorldToScreenPoint(world), phase = phase });
			Frames(1);
		}
		// Touches are cleared afterwards so no touch lingers into later frames.
		EngineHost.SetTouches();
	}

	protected static string Output(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			run();
		} finally {
			// Restored in finally so a run that throws does not leave the console captured.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			// Each frame advances the host by 1/30 s, so Frames(30) is one second of game time.
			EngineHost.Step(1.0f / 30);
		}
	}
}
