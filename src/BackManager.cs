using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back key (Escape) calls the target added last. Created on demand on a GameObject kept
/// across levels.
/// </summary>
public class BackManager : MonoBehaviour {
	//--------------------------------------------------------------
	public static void AddTarget(Action target) {
		if (mInstance == null) {
			GameObject gameObject = new GameObject("BackManager");
			DontDestroyOnLoad(gameObject);
			mInstance = gameObject.AddComponent<BackManager>();
		}
		mTargets.Add(target);
	}

	//--------------------------------------------------------------
	public static void RemoveTarget(Action target) {
		mTargets.Remove(target);
	}

	//--------------------------------------------------------------
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && mTargets.Count > 0) {
			mTargets[mTargets.Count - 1]();
		}
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static BackManager mInstance = null;
	private static readonly List<Action> mTargets = new List<Action>();
}
