using UnityEngine;

/// <summary>
/// Game events sent to analytics.
/// </summary>
public class LogManager {
	//--------------------------------------------------------------
	public static LogManager getInstance() {
		if (mInstance == null) {
			mInstance = new LogManager();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	public void onPlayerJoined() {
		AnalyticsManager.getInstance().logEvent("Player", "Joined");
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static LogManager mInstance = null;			// The one instance.
}
