using UnityEngine;

/// <summary>
/// Plays sound effects on an AudioSource kept across levels.
/// </summary>
public class AudioManager {
	//--------------------------------------------------------------
	// ignorePause lets the sound play while the game is paused.
	public static void playOneShot(AudioClip clip, bool ignorePause) {
		if (mSource == null) {
			GameObject gameObject = new GameObject("AudioManager");
			Object.DontDestroyOnLoad(gameObject);
			mSource = gameObject.AddComponent<AudioSource>();
		}
		mSource.ignoreListenerPause = ignorePause;
		mSource.PlayOneShot(clip);
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static AudioSource mSource = null;			// Plays the sounds.
}
