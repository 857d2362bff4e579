using UnityEngine;

/// <summary>
/// Players are not registered: they are looked up among the scene's PlayerControllers by index.
/// Also holds the abilities that every player shares.
/// </summary>
public class PlayerManager {
	public enum AbilityType { Roll, CallKey, Scream }
	public enum PlayerCharacterType { Red, Blue, Green, Yellow }

	//--------------------------------------------------------------
	public static PlayerManager getInstance() {
		if (mInstance == null) {
			mInstance = new PlayerManager();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	// The HUD has a corner for each of the indexes 0 to 3.
	public static int getMaxPlayerCount() {
		return 4;
	}

	//--------------------------------------------------------------
	public PlayerController getPlayerAtIndex(int index) {
		foreach (PlayerController player in Object.FindObjectsOfType<PlayerController>()) {
			if (player.getPlayerIndex() == index) {
				return player;
			}
		} //foreach player
		return null;
	}

	//--------------------------------------------------------------
	// The main player is the one with the lowest index present.
	public PlayerController getMainPlayer() {
		PlayerController main = null;
		foreach (PlayerController player in Object.FindObjectsOfType<PlayerController>()) {
			if (main == null || player.getPlayerIndex() < main.getPlayerIndex()) {
				main = player;
			}
		} //foreach player
		return main;
	}

	//--------------------------------------------------------------
	public void teleportAllToMainPlayer() {
		PlayerController main = getMainPlayer();
		foreach (PlayerController player in Object.FindObjectsOfType<PlayerController>()) {
			if (player != main) {
				player.transform.position = main.transform.position;
			}
		} //foreach player
	}

	//--------------------------------------------------------------
	public void setAbility(AbilityType ability, bool enabled) {
		mAbilities[(int)ability] = enabled;
	}

	//--------------------------------------------------------------
	public bool hasAbility(AbilityType ability) {
		return mAbilities[(int)ability];
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static PlayerManager mInstance = null;			// The one instance.

	private bool[] mAbilities = new bool[3];
}
