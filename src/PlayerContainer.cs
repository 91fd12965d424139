/*
 * XML-serializable list of players under the root PlayerCollection, written as a Players array of
 * Player elements. Save creates or overwrites the file, and Load and LoadFromText deserialize from
 * a file or a string.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[XmlRoot("PlayerCollection")]
public class PlayerContainer
{
	[XmlArray("Players"), XmlArrayItem("Player")]
	public List<Player> Players;
	
	/// <summary>
	/// This field is public and has no XmlIgnore, so sortedProfileList is also serialized as its
	/// own element.
	/// </summary>
	public List<Player> sortedProfileList;
	
	public void Save(string path)
	{     
		XmlSerializer serializer = new XmlSerializer(typeof(PlayerContainer));
		using(FileStream stream = new FileStream(path, FileMode.Create))
		{ serializer.Serialize(stream, this); }
	}
	
	public static PlayerContainer Load(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(PlayerContainer));
		using(FileStream stream = new FileStream(path, FileMode.Open))
		{
			return serializer.Deserialize(stream) as PlayerContainer;
		}
	}
	
	public static PlayerContainer LoadFromText(string text) 
	{ 
		XmlSerializer serializer = new XmlSerializer(typeof(PlayerContainer));
		return serializer.Deserialize(new StringReader(text)) as PlayerContainer; 
	}
}
