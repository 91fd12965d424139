/*
 * Serializable player record holding a name, level, score, pause value and ranking flag, with
 * setters. SetScore adds to the score, while SetLastScore and SetScoreLevel replace it; each
 * raises Level by one when levelUp is true.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


public class Player
{
	// "name" attribute of Player
	[XmlAttribute("name")]
	public string Name;
	
	public int Level;
	public int Score;
	public int Pause;
	public bool ShowRanking;
	
	public Player() 
	{
		// New players start at level 1 with zero score; XmlSerializer needs this parameterless
		// constructor.
		Level = 1;
		Score = 0;
		Pause = 0;
		ShowRanking = false;
	}
	
	public void SetScore(int score, bool levelUp)
	{
		Debug.Log("Score: " + Score + " " + score);
		Score += score;
		if (levelUp) Level ++;
	}
	
	public void SetLastScore(int score, bool levelUp)
	{
		Debug.Log("Score: " + Score + " " + score);
		Score = score;
		if (levelUp) Level ++;
	}

	public void SetScoreLevel(int score, bool levelUp)
	{
		Debug.Log("Score: " + Score + " " + score);
		Score = score;
		if (levelUp) Level ++;
	}	
	
	public void SetName(string name)
	{
		Name = name;
	}
	
	public void SetPause(int pause)
	{
		Pause = pause;
	}
	
	public void SetRanking(bool ranking)
	{
		ShowRanking = ranking;
	}
}
