using System;
using System.IO;
using UnityEngine;

/// <summary>
/// One player's block of the player config: a character type name line, then a line of weapon
/// prefab paths separated by commas.
/// </summary>
public class PlayerInputConfig {
	public PlayerManager.PlayerCharacterType playerCharacterType;
	public GameObject[] weaponPrefabs;

	//--------------------------------------------------------------
	public void load(TextReader reader) {
		playerCharacterType = (PlayerManager.PlayerCharacterType)Enum.Parse(typeof(PlayerManager.PlayerCharacterType), reader.ReadLine());
		string[] paths = reader.ReadLine().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		weaponPrefabs = new GameObject[paths.Length];
		for (int i = 0; i < paths.Length; ++i) {
			weaponPrefabs[i] = (GameObject)Resources.Load(paths[i].Trim());
		} //for i
	}
}
