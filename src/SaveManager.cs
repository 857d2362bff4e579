/*
 * Hands out one lazily created, shared SaveManager and passes each set, get and save call straight
 * to Unity's PlayerPrefs, which keeps the values between runs. Setters change the stored values at
 * once, and save writes them to disk.
 */
using UnityEngine;

/// <summary>
/// Saved values, kept by PlayerPrefs.
/// </summary>
public class SaveManager {
	//--------------------------------------------------------------
	public static SaveManager getInstance() {
		if (mInstance == null) {
			mInstance = new SaveManager();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	public void setString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}

	//--------------------------------------------------------------
	public void setInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	//--------------------------------------------------------------
	public string getString(string key, string defaultValue) {
		// defaultValue comes back when nothing is stored under key, and the same holds for getInt.
		return PlayerPrefs.GetString(key, defaultValue);
	}

	//--------------------------------------------------------------
	public int getInt(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	//--------------------------------------------------------------
	public void save() {
		PlayerPrefs.Save();
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static SaveManager mInstance = null;			// The one instance.
}
