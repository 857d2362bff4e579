using UnityEngine;

/// <summary>
/// Keeps where the players left to, for the key doors of the next level.
/// </summary>
public class KeyManager {
	//--------------------------------------------------------------
	public static KeyManager getInstance() {
		if (mInstance == null) {
			mInstance = new KeyManager();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	public void onExitingLevel(string levelName, string spawnId) {
		mLevelName = levelName;
		mSpawnId = spawnId;
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static KeyManager mInstance = null;			// The one instance.

	private string mLevelName = string.Empty;			// The level the players left to.
	private string mSpawnId = string.Empty;				// The spawn id they enter it at.
}
