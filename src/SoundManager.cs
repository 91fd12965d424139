using UnityEngine;

/// <summary>
/// Loops one music track at a time, the clip named after the track in Resources/Sounds.
/// </summary>
public static class SoundManager {

	private static AudioSource music = null;

	public static void PlayMusic( EMusicTrack track ) {
		if (music == null) {
			music = new GameObject("SoundManager").AddComponent<AudioSource>();
		}
		music.clip = (AudioClip)Resources.Load("Sounds/" + track, typeof(AudioClip));
		music.loop = true;
		music.Play();
	}

	public static void StopAll() {
		foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource))) {
			source.Stop();
		}
	}
}
