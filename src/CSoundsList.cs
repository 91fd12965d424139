using UnityEngine;

/// <summary>
/// Plays the event sounds once each, the clip named after the event in Resources/Sounds.
/// </summary>
public class CSoundsList : MonoBehaviour {

	private static CSoundsList instance = null;

	public static CSoundsList Instance() {
		if (instance == null) {
			GameObject soundsObject = new GameObject("CSoundsList");
			soundsObject.AddComponent<AudioSource>();
			instance = soundsObject.AddComponent<CSoundsList>();
		}
		return instance;
	}

	public void PlayEvent( ESoundType sound ) {
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Sounds/" + sound, typeof(AudioClip)));
	}
}
