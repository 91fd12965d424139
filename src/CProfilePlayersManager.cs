/*
 * Keeps the player list: Start loads it from a local XML file or starts empty, swaps in a
 * downloaded copy when on WiFi, and registers the first instance as the lasting
 * GameProfile.profileManager. CreateProfileName adds and selects a profile, Save writes the list
 * locally, and SaveWeb posts the current profile's scores.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

public class CProfilePlayersManager : MonoBehaviour 
{
	public PlayerContainer	playerCollection;
	public Player currentProfile;

	private CInternet internetConnection;
	
	private string rootPathToSaveFile = "kopnijsobie.xml";
	private string pathToSaveFile = string.Empty;
	public string serverPath = "http://highscores.example/game/";
	public static CProfilePlayersManager instance = null;

	private int currentProfileAct = 0;

#region Unity
	
	public void Start () 
	{
		pathToSaveFile = Application.persistentDataPath + "/" + rootPathToSaveFile;
		
		internetConnection = new CInternet ();
		Load ();

		if(internetConnection.TestConnection())
		{
			StartCoroutine("WaitForDownload");
		}
		
		// Only the first instance registers and survives scene loads; a later one still loads and
		// may start a download.
		if(GameProfile.profileManager == null)
		{
			currentProfile = null;
			DontDestroyOnLoad(this);
			GameProfile.profileManager = this;
		}
	}

	/// <summary>
	/// Returns null until CreateProfileName runs, so callers reading Level or Pause need a profile
	/// chosen first.
	/// </summary>
	public Player CurrentProfile()
	{
		return currentProfile;
	}
	
	void Update () 
	{
	
	}

#endregion //Unity
	
	public int GetCnt()
	{
		return playerCollection.Players.Count;
	}

	public void Save()
	{	
		playerCollection.Save (Path.Combine (Application.persistentDataPath + "/", "kopnijsobie.xml"));
		Debug.Log ("Save: " + Path.Combine (Application.persistentDataPath + "/", "kopnijsobie.xml"));
		PlayerPrefs.SetInt ("CurrentProfileNumber", currentProfileAct);
		Debug.Log ("Save File");
	}

	/// <summary>
	/// No sorting happens here; it only starts the download again when WiFi is available.
	/// </summary>
	public void SortProfileList()
	{
		if(internetConnection.TestConnection())
		{
			StartCoroutine("WaitForDownload");
		}
	}

	/// <summary>
	/// Must run through StartCoroutine. A null name is sent as empty; e.g. name A, level 2, score
	/// 50 gives name=A&amp;level=2&amp;score=50.
	/// </summary>
	public IEnumerator SaveWeb()
	{
		string dataSend = string.Empty;

		dataSend += "name=" + WWW.EscapeURL(GameProfile.profileManager.CurrentProfile().Name ?? string.Empty) + "&level=" + GameProfile.profileManager.CurrentProfile().Level + "&score=" + GameProfile.profileManager.CurrentProfile().Score;
		Debug.Log ("data: " + dataSend);
		// Create a form object for sending high score data to the server

		WWWForm form = new WWWForm();
		form.AddField("action", "save");
		form.AddField("data", dataSend);


		WWW w = new WWW(serverPath + "save.php", form);
	        yield return w;	
	}

	private IEnumerator WaitForDownload()
	{
		WWW www = new WWW (serverPath + "kopnijsobie.xml");
       		yield return www;
		if (www.error == null)
		{
			// Replaces the whole collection, including profiles added before the download
			// finished; on error the local list stays.
			playerCollection = PlayerContainer.LoadFromText(www.text);
		}
	}
	
	private void Load()
	{
		currentProfileAct = PlayerPrefs.GetInt ("CurrentProfileNumber");
		if (File.Exists(Application.persistentDataPath + "/" + rootPathToSaveFile))
		{
			playerCollection = PlayerContainer.Load(Application.persistentDataPath + "/" + rootPathToSaveFile);
		}
		else
		{
			playerCollection = new PlayerContainer ();
			playerCollection.Players = new List<Player>();
		}
	}

	public void CreateProfileName(string name)
	{
		Player profile = new Player();
		// Only an exact empty string gets the default name; null is stored as is.
		if (name != string.Empty) 
		{
			profile.Name = name;
		} else 
		{
			profile.Name = "Player";
		}
		playerCollection.Players.Add (profile);
		currentProfile = playerCollection.Players [playerCollection.Players.Count - 1];
	}

}
