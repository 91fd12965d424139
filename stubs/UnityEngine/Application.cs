// Stand-in for the Unity engine: scene loading, resources, player preferences, time, the log,
// sound sources and web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
	}

	public static class Application
	{
		/// <summary>
		/// The system temp folder, unlike Unity's folder of the app's own.
		/// </summary>
		public static string persistentDataPath = Path.GetTempPath();
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		internal static string levelToLoad;

		public static void LoadLevel(string name) { levelToLoad = name; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		/// <summary>
		/// No sound is heard: this only logs, and isPlaying stays set until Stop, where Unity
		/// clears it once a clip that does not loop ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Debug.Log("Sound: " + clip + (loop ? " (loop)" : string.Empty));
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			// Overwrites the source's clip and loop, which a one-shot in Unity leaves as they
			// were.
			clip = oneShot;
			loop = false;
			Play();
		}

		public void Stop() { isPlaying = false; }
	}

	// Reads the Resources folder beside the program: a "name.view" file is a prefab (a view, see
	// ViewLoader), any other "name.*" file a text asset or a sound clip.
	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(folder, Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			string view = files.FirstOrDefault(f => f.EndsWith(".view"));
			string other = files.FirstOrDefault(f => !f.EndsWith(".view"));
			if (systemTypeInstance == typeof(TextAsset)) {
				return other == null ? null : new TextAsset { name = path, text = File.ReadAllText(other) };
			}
			if (systemTypeInstance == typeof(AudioClip)) {
				return other == null ? null : new AudioClip { name = Path.GetFileName(path) };
			}
			if (view == null) {
				return null;
			}
			GameObject prefab;
			if (!prefabs.TryGetValue(path, out prefab)) {
				prefab = ViewLoader.Build(File.ReadAllText(view), false)[0];
				prefabs[path] = prefab;
			}
			return systemTypeInstance == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(systemTypeInstance);
		}

		/// <summary>
		/// Frees nothing, unlike Unity.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints, kept as key=value lines in a text file, unlike Unity's platform store.
		/// </summary>
		static string FilePath() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(FilePath())) {
				foreach (string line in File.ReadAllLines(FilePath())) {
					string[] pair = line.Split('=');
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
			return values;
		}

		public static int GetInt(string key)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Read();
			values[key] = value;
			File.WriteAllLines(FilePath(), values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// The request is made at once over a real HTTP client, so the object is done when built.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public string text = string.Empty;
		public string error;
		public bool isDone;

		public WWW(string url) : this(new HttpRequestMessage(HttpMethod.Get, url)) { }

		public WWW(string url, WWWForm form) : this(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) }) { }

		WWW(HttpRequestMessage request)
		{
			try {
				HttpResponseMessage response = client.Send(request);
				text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
			isDone = true;
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
