/*
 * Sends game events to the Google Analytics Measurement Protocol collect endpoint as HTTP form
 * posts. A single instance is created lazily on its own GameObject, which hosts the coroutines
 * that run the requests. setup must give a tracking id before logEvent will send anything.
 */
using UnityEngine;
using System.Collections;

public class AnalyticsManager : MonoBehaviour {
	//--------------------------------------------------------------
	public static AnalyticsManager getInstance() {
		if (mInstance == null) {
			GameObject gameObject = new GameObject("AnalyticsManager");
			// Keeping the object across scene loads keeps the tracking id and any running post
			// coroutines alive.
			DontDestroyOnLoad(gameObject);

			mInstance = gameObject.AddComponent<AnalyticsManager>();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	public void setup(string trackingId) {
		mTrackingId = trackingId;
	}

	//--------------------------------------------------------------
	public void logEvent(string category, string action, string label = "", int value = int.MinValue) {
		// Events are dropped until setup sets a non-empty id, and always in the editor.
		if (mTrackingId.Length <= 0 || Application.isEditor) {
			return;
		} //if mTrackingId empty

		WWWForm form = new WWWForm();
		form.AddField ("v", 1);
		form.AddField ("tid", mTrackingId);
		form.AddField ("cid", SystemInfo.deviceUniqueIdentifier);
		form.AddField ("t", "event");
		form.AddField ("ec", category);
		form.AddField ("ea", action);
		if (label.Length > 0) {
			form.AddField("el", label);
		} //if label not empty
		// The int.MinValue default leaves the value out; any negative value is left out too, while
		// 0 is sent.
		if (value >= 0) {
			form.AddField("ev", value);
		} //if value not default
		
		StartCoroutine (postForm (form));
	}

	//--------------------------------------------------------------
	private IEnumerator postForm(WWWForm form) {
		WWW www = new WWW ("http://www.google-analytics.com/collect", form);
		// Waits for the request to finish; the response is not read.
		yield return www;
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static AnalyticsManager mInstance = null;

	private string mTrackingId = string.Empty;
}
