/*
 * Stores SProfile records by binary serialization in a persistent file, with the current profile's
 * index in PlayerPrefs. The constructor loads at once; CreateProfileName adds, selects and saves,
 * RemoveProfile keeps the index on the same or prior entry, and SortProfileList builds a separate
 * copy ordered by score. The binder maps stored type names onto the running assembly.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

sealed class VersionDeserializationBinder : SerializationBinder
{
	/// <summary>
	/// Any stored assembly name is swapped for the running one, so types resolve by name against
	/// the current assembly; returning null leaves binding to the formatter's default.
	/// </summary>
	public override System.Type BindToType(string assemblyName, string typeName)
	{
		if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
		{
			assemblyName = Assembly.GetExecutingAssembly().FullName;
			return System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
		}
		return null;
	}
}

public class CProfileManager 
{
	public List<SProfile> profileList = new List<SProfile>();
	public List<SProfile> sortedProfileList = new List<SProfile>();
	private string rootPathToSaveFile = "kopnijsobie.xml";
	private string pathToSaveFile = string.Empty;
	public int mnGoGoGo = 0;
	private bool mbFlagCompute = false;

	private int currentProfile;

	public CProfileManager()
	{
		pathToSaveFile = Application.persistentDataPath + "/" + rootPathToSaveFile;
		Debug.Log ("pathToSaveFile: " + pathToSaveFile);
		Load ();
	}

	public SProfile GetProfile(int number)
	{
		return profileList [number];
	}

	public SProfile GetSortedProfile(int number)
	{
		return sortedProfileList [number];
	}
	
	public int GetCurrentProfileNumber()
	{
		return currentProfile;
	}
	
	public void SetCurrentProfileNumber(int number)
	{
		currentProfile = number;
	}
	
	public void RemoveProfile(int number)
	{
		profileList.RemoveAt (number);
		// Keeps the index on the same profile: current 2, remove 1 gives 1; removing the current
		// one selects the previous; current 0, remove 0 clamps back to 0.
		if (number <= currentProfile) 
		{
			currentProfile --;
		}
		if (currentProfile < 0) 
		{
			currentProfile = 0;		
		}
	}

	public void SortProfileList()
	{
		// Bubble sort on a copy, highest score first; swaps only on strictly greater, so equal
		// scores keep their order. Scores [3,7,5] become [7,5,3] in the first pass.
		sortedProfileList = new List<SProfile>(profileList);
		SProfile temp;
		for (int i=0; i<sortedProfileList.Count; i++) 
		{
			for(int ii=0; ii<sortedProfileList.Count-1; ii++)
			{
				if(sortedProfileList [ii+1].Score > sortedProfileList [ii].Score)
				{
					temp = sortedProfileList[1 + ii];
					sortedProfileList[1 + ii] = sortedProfileList[ii];
					sortedProfileList[ii] = temp;
				}
			}
		}	
	}

	public SProfile CurrentProfile()
	{
		// Throws if the stored index is outside the list, as with an empty list.
		return profileList [currentProfile];
	}

	public List<SProfile> ProfilesList()
	{
		return this.profileList;
	}
	
	void Start () 
	{
	
	}
	
	void Update () {
	
	}

	public void Save()
	{	
		Stream stream = File.Open(pathToSaveFile, FileMode.OpenOrCreate);
		BinaryFormatter bformatter = new BinaryFormatter();	
		
		bformatter.Binder = new VersionDeserializationBinder(); 
		bformatter.Serialize(stream, profileList.ToArray());
		stream.Close();
		PlayerPrefs.SetInt ("CurrentProfileNumber", currentProfile);
	}
	
	private void Load()
	{
		// A missing key gives 0, and the index is not checked against the loaded list.
		currentProfile = PlayerPrefs.GetInt ("CurrentProfileNumber");
		if (File.Exists(pathToSaveFile))
		{
			Stream stream = File.Open(pathToSaveFile, FileMode.Open);
			BinaryFormatter bformatter = new BinaryFormatter();
			
			bformatter.Binder = new VersionDeserializationBinder(); 
			SProfile[] nArray = (SProfile[])bformatter.Deserialize(stream);
			profileList = new List<SProfile>(nArray);
			stream.Close();
		}
		else
		{
			profileList = new List<SProfile>();
		}
	}
	
	public int GetProfilesCount()
	{
		return profileList.Count;
	}

	public void CreateProfileName(string name)
	{
		SProfile profile = new SProfile();
		if (name != string.Empty) {
						profile.Name = name;
				} else 
		{
			profile.Name = "Player";
		}
		profileList.Add (profile);
		currentProfile = profileList.Count - 1;
		Save();
	}
}
