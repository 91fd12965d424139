// The host: plays the engine's part for the game. It builds the scenes that the scripts load,
// feeds a player's input frame by frame and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class GameHost
{
	const float FrameTime = 1.0f / 30;

	// Frames stepped after each input, enough for a dialog to fade in or out.
	const int SettleFrames = 30;

	readonly string serverPath;
	public string Scene { get; private set; }

	public GameHost(string serverPath)
	{
		this.serverPath = serverPath;
		EngineHost.SceneLoader = Load;
		Load("menu_main");
		Frames(SettleFrames);
	}

	// menu_main holds the profile manager before DialogStart, so that it registers first; a level
	// scene is the common game objects and the level's targets.
	void Load(string name)
	{
		Scene = name;
		string folder = Path.Combine(AppContext.BaseDirectory, "Scenes");
		string view = File.ReadAllText(Path.Combine(folder, name + ".view"));
		if (name != "menu_main") {
			view = File.ReadAllText(Path.Combine(folder, "game_common.view")) + "\n" + view;
		}
		EngineHost.LoadScene(view);
		if (name == "menu_main") {
			UnityEngine.Object.Instantiate(Resources.Load("DialogStart", typeof(DialogStart)));
		}
		foreach (CProfilePlayersManager manager in UnityEngine.Object.FindObjectsOfType(typeof(CProfilePlayersManager))) {
			manager.serverPath = serverPath;
		}
	}

	public string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		switch (words.Length > 0 ? words[0] : string.Empty) {
		case "click":
			Vector3 point = Point(arg);
			Mouse(point, false);
			Mouse(point, true);
			Mouse(point, false);
			break;
		case "touch":
			point = Point(arg);
			Touch(point, TouchPhase.Began);
			Touch(point, TouchPhase.Stationary);
			Touch(point, TouchPhase.Ended);
			break;
		case "press":
		case "hold":
			Mouse(Point(arg), true);
			break;
		case "release":
			Mouse(Point(arg), false);
			break;
		case "type":
			EngineHost.TypeText(arg);
			break;
		case "back":
			EngineHost.SetKey(KeyCode.Escape, true);
			Frames(1);
			EngineHost.SetKey(KeyCode.Escape, false);
			break;
		case "frames":
			Frames(int.Parse(arg));
			return string.Empty;
		case "screen":
			return Screen();
		case "":
			return string.Empty;
		default:
			return "unknown command: " + line;
		}
		Frames(SettleFrames);
		return string.Empty;
	}

	void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			EngineHost.Step(FrameTime);
		}
	}

	void Mouse(Vector3 screenPoint, bool held)
	{
		EngineHost.SetMouse(screenPoint, held);
		Frames(1);
	}

	void Touch(Vector3 screenPoint, TouchPhase phase)
	{
		EngineHost.SetTouches(new Touch { fingerId = 0, position = screenPoint, phase = phase });
		Frames(1);
		EngineHost.SetTouches();
	}

	// "x y" is a world point on the game's plane; a name is the last shown object so named.
	Vector3 Point(string arg)
	{
		string[] xy = arg.Split(' ');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		}
		GameObject target = EngineHost.Objects().Last(go => go.name == arg && go.activeInHierarchy);
		return Camera.main.WorldToScreenPoint(target.transform.position);
	}

	// The scene, the profile, then every shown object that is a script's root or has a text or a
	// collider, indented under its parent.
	string Screen()
	{
		StringBuilder screen = new StringBuilder("scene " + Scene);
		Player profile = GameProfile.profileManager != null ? GameProfile.profileManager.CurrentProfile() : null;
		if (profile != null) {
			screen.Append(", profile " + profile.Name + " level " + profile.Level + " score " + profile.Score);
		}
		foreach (GameObject go in EngineHost.Objects().Where(go => go.transform.parent == null)) {
			Print(go.transform, 0, screen);
		}
		return screen.ToString();
	}

	void Print(Transform t, int depth, StringBuilder screen)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy || (go.renderer != null && !go.renderer.enabled)) {
			return;
		}
		TextMesh text = go.GetComponent<TextMesh>();
		Collider collider = go.GetComponent<Collider>();
		if ((depth == 0 && go.GetComponent<MonoBehaviour>() != null) || (text != null && text.text.Length > 0) || (collider != null && collider.enabled)) {
			screen.Append("\n" + new string(' ', depth * 2) + go.name + (text != null && text.text.Length > 0 ? ": " + text.text : string.Empty));
		}
		foreach (Transform child in t) {
			Print(child, depth + 1, screen);
		}
	}
}
