using UnityEngine;

public enum ButtonType { Fire, MenuYes, Logout }
public enum AxisType { Move_Horizontal, Move_Vertical }

/// <summary>
/// Reads the virtual buttons named by type and player index ("Fire_0" for index 0) and the axes
/// named by their type.
/// </summary>
public class InputManager {
	//--------------------------------------------------------------
	public static InputManager getInstance() {
		if (mInstance == null) {
			mInstance = new InputManager();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	// True when any player holds the button.
	public bool getButton(ButtonType button) {
		for (int i = 0; i < PlayerManager.getMaxPlayerCount(); ++i) {
			if (getButton(i, button)) {
				return true;
			}
		} //for i
		return false;
	}

	//--------------------------------------------------------------
	public bool getButton(int playerIndex, ButtonType button) {
		return Input.GetButton(getButtonName(playerIndex, button));
	}

	//--------------------------------------------------------------
	public bool getButtonDown(int playerIndex, ButtonType button) {
		return Input.GetButtonDown(getButtonName(playerIndex, button));
	}

	//--------------------------------------------------------------
	public float getAxisRaw(AxisType axis) {
		return Input.GetAxisRaw(axis.ToString());
	}

	//--------------------------------------------------------------
	private string getButtonName(int playerIndex, ButtonType button) {
		return button.ToString() + "_" + playerIndex;
	}

	// Private Attributes
	//--------------------------------------------------------------
	private static InputManager mInstance = null;			// The one instance.
}
