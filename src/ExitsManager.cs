/*
 * Maps an exit area to the level and spawn id it leads to, through one instance created on first
 * use. Each lookup copies the exit's _levelToLoad and _levelSpawnId into a fresh ExitInfo.
 */
using UnityEngine;

/// <summary>
/// Where each exit leads.
/// </summary>
public class ExitsManager {
	public class ExitInfo {
		public string levelName;
		public string spawnId;
	}

	//--------------------------------------------------------------
	public static ExitsManager getInstance() {
		if (mInstance == null) {
			mInstance = new ExitsManager();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	public ExitInfo getExitInfoFor(ExitArea exit) {
		// A new object on each call, so changing the returned info leaves the exit's own fields as
		// they were.
		ExitInfo info = new ExitInfo();
		info.levelName = exit._levelToLoad;
		info.spawnId = exit._levelSpawnId;
		return info;
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static ExitsManager mInstance = null;			// The one instance.
}
