/*
 * Keeps a profile's name, level, score and pause flag, and saves or restores them by key through
 * ISerializable.
 */
using System.Runtime.Serialization;
using UnityEngine;

[System.Serializable()]
public class SProfile : ISerializable
{
	public string		Name;
	public int			Level;
	public int			Score;
	public bool			Pause;

	public SProfile ()
	{
		Reset ();
	}

	/// <summary>
	/// The formatter calls this when restoring; each key must match one written in GetObjectData.
	/// </summary>
	public SProfile (SerializationInfo info, StreamingContext ctxt)
	{
		Name = info.GetString("Name");
		Level = info.GetInt32("Level");
		Score = info.GetInt32("Score");
		Pause = info.GetBoolean("Pause");
	}
	
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		info.AddValue("Name", Name);
		info.AddValue("Level", Level);
		info.AddValue("Score", Score);
		info.AddValue("Pause", Pause);
	}

	public void Reset()
	{
		Name = Name;
		Level = 1;
		Score = 0;
		Pause = false;
	}

	/// <summary>
	/// Adds to the running score rather than replacing it; levelUp raises Level by one.
	/// </summary>
	public void	SetScore(int score, bool levelUp)
	{
		Score+=score;
		if (levelUp)
			Level++;
	}

	public void	SetName(string name)
	{
		Name = name;
	}

	public void SetPause(bool pause)
	{
		Pause = pause;
	}
}
