using UnityEngine;

/// <summary>
/// Plays the music on its own AudioSource, kept across levels.
/// </summary>
public class MusicManager {
	//--------------------------------------------------------------
	public static MusicManager getInstance() {
		if (mInstance == null || mSource == null) {
			mInstance = new MusicManager();
			GameObject gameObject = new GameObject("MusicManager");
			Object.DontDestroyOnLoad(gameObject);
			mSource = gameObject.AddComponent<AudioSource>();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	// A clip that is already playing goes on unless restart is set.
	public void playMusic(AudioClip clip, bool loop, bool restart, float startTime) {
		mSource.loop = loop;
		if (mSource.clip == clip && mSource.isPlaying && !restart) {
			return;
		} //if already playing
		mSource.clip = clip;
		mSource.time = startTime;
		mSource.Play();
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static MusicManager mInstance = null;			// The one instance.
	private static AudioSource mSource = null;			// Plays the music.
}
