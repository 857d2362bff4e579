using System.IO;
using UnityEngine;

/// <summary>
/// Single instance that carries each player's life, weapon slot and in-use flag between scenes, and
/// places players at the level's spawn point.
/// </summary>
public class SpawnManager {
	//--------------------------------------------------------------
	private SpawnManager() {
		int maxPlayerCount = PlayerManager.getMaxPlayerCount();
		mInUse = new bool[maxPlayerCount];
		for (int i = 0; i < maxPlayerCount; ++i) {
			// Only the first player starts in use. Others join through insertNewPlayer or by being
			// present when savePlayersState runs.
			mInUse [i] = (i == 0);
		} //for i

		readConfig ();
	}

	//--------------------------------------------------------------
	// Reads the players' settings from the player config resource.
	private void readConfig() {
		// The config is read line by line, so its lines must follow this order: spawn id, player
		// prefab path, initial life, each player's input block, four ability flags, min spawn
		// life. A missing resource or a malformed number or bool throws here.
		TextAsset textAsset = (TextAsset)Resources.Load("config/player_config");
		StringReader reader = new StringReader(textAsset.text);

		mPlayerInput = new PlayerInputConfig[PlayerManager.getMaxPlayerCount()];
		int playerCount = mPlayerInput.Length;
		for (int i = 0; i < playerCount; ++i) {
			mPlayerInput[i] = new PlayerInputConfig();
		} //for i

		mInitialSpawnPointId = mSpawnPointId = reader.ReadLine();
		mPlayerPrefab = (GameObject)Resources.Load(reader.ReadLine());
		mInitialPlayerLife = int.Parse(reader.ReadLine());

		for (int i = 0; i < playerCount; ++i) {
			mPlayerInput[i].load(reader);
		} //for i

		mOverrideAbilities = bool.Parse(reader.ReadLine());
		mEnableRoll = bool.Parse(reader.ReadLine());
		mEnableCallKey = bool.Parse(reader.ReadLine());
		mEnableScream = bool.Parse(reader.ReadLine());
		mMinPlayerSpawnLife = int.Parse(reader.ReadLine());

		// One entry per player, all starting at the initial life and weapon slot 0.
		mPlayerLife = new int[playerCount];
		mPlayerUsedWeapon = new int[playerCount];
		for (int i = mPlayerLife.Length - 1; i >= 0; --i) {
			mPlayerLife[i] = mInitialPlayerLife;
			mPlayerUsedWeapon[i] = 0;
		} //for i
	}

	//--------------------------------------------------------------
	public static SpawnManager getInstance() {
		if (mInstance == null) {
			mInstance = new SpawnManager();
		}
		return mInstance;
	}

	//--------------------------------------------------------------
	public static void release() {
		// The next getInstance rereads the config, which resets lives, weapons, in-use flags and
		// the spawn id.
		mInstance = null;
	}


	// Private Attributes
	//--------------------------------------------------------------
	private static SpawnManager mInstance = null;			// The one instance.

	private string mInitialSpawnPointId = string.Empty;		// The level initial spawn point id (read from the player config).
	private string mSpawnPointId = string.Empty;			// The current spawn point's id.

	private GameObject mPlayerPrefab;						// The player's prefab.
	private PlayerInputConfig[] mPlayerInput;				// The player's input config.
	private int mInitialPlayerLife;							// The player's default and max life value.
	private int mMinPlayerSpawnLife;						// The player's min spawn life value.


	//--------------------------------------------------------------
	private int[] mPlayerLife;					// Array of current players' life values.
	private int[] mPlayerUsedWeapon;			// The player's current weapon.
	private bool[] mInUse;

	private bool mOverrideAbilities;
	private bool mEnableRoll;
	private bool mEnableCallKey;
	private bool mEnableScream;


	// Methods
	// Public Methods
	//--------------------------------------------------------------
	// Update the player's abilities according to new config file.
	public void updateAbilities() {
		PlayerManager playerManager = PlayerManager.getInstance();

		// When overriding is off, PlayerManager keeps whatever abilities it already has.
		if (mOverrideAbilities) {
			playerManager.setAbility (PlayerManager.AbilityType.Roll, mEnableRoll);
			playerManager.setAbility (PlayerManager.AbilityType.CallKey, mEnableCallKey);
			playerManager.setAbility (PlayerManager.AbilityType.Scream, mEnableScream);
		} //if mOverrideAbilities
	}


	//--------------------------------------------------------------
	// Set method for mSpawnPointId property.
	public void setSpawnPointId(string spawnId) {
		mSpawnPointId = spawnId;
	}

	//--------------------------------------------------------------
	// Read-only, get method for mInitialSpawnPointId property.
	public string getInitialSpawnPointId() {
		return mInitialSpawnPointId;
	}

	//--------------------------------------------------------------
	// Read-only, get method for mSpawnPointId property.
	public string getSpawnPointId() {
		return mSpawnPointId;
	}

	//--------------------------------------------------------------
	// Returns the weapon prefabs of the player at provided index.
	public GameObject[] getWeaponPrefabs(int playerIndex) {
		return mPlayerInput[playerIndex].weaponPrefabs;
	}

	//--------------------------------------------------------------
	// Returns the character type of the player at provided index.
	public PlayerManager.PlayerCharacterType getPlayerCharacterType(int playerIndex) {
		return mPlayerInput[playerIndex].playerCharacterType;
	}

	//--------------------------------------------------------------
	// Set's used life value for the player at provided index.
	public void setPlayerLife(int playerIndex, int life) {
		mPlayerLife[playerIndex] = life;
	}

	//--------------------------------------------------------------
	// Set method for mPlayerUsedWeapon[playerIndex] property.
	public void setPlayerUsedWeapon(int playerIndex, int weaponIndex) {
		mPlayerUsedWeapon[playerIndex] = weaponIndex;
	}

	//--------------------------------------------------------------
	// Save the players' states of current scene.
	public void savePlayersState() {
		PlayerManager playerManager = PlayerManager.getInstance();

		// Save life and weapon state for current players.
		for (int i = PlayerManager.getMaxPlayerCount() - 1; i >= 0; --i) {
			PlayerController player = playerManager.getPlayerAtIndex(i);
			// A player absent from the scene is marked not in use, so the next spawnPlayer skips
			// that slot.
			if(player != null) {
				setPlayerLife(i, player.getLife());
				setPlayerUsedWeapon(i, player.getUsedWeaponSlot());
				mInUse[i] = true;
			} //if player
			else {
				mInUse[i] = false;
			} //else 
		} //for i
	}

	//--------------------------------------------------------------
	// Reset life value for the player at provided index to its initial one.
	public void resetPlayersLives() {
		for (int i = mPlayerLife.Length - 1; i >= 0; --i) {
			setPlayerLife(i, mInitialPlayerLife);
		} //for i
	}

	//--------------------------------------------------------------
	// Returns PlayerSpawn with provided spawn id, if found; null, otherwise.
	public PlayerSpawn getPlayerSpawn(string spawnId) {
		// If several spawns share the id, the first one found wins.
		PlayerSpawn[] spawns = GameObject.FindObjectsOfType<PlayerSpawn>();
		foreach (PlayerSpawn spawn in spawns) {
			if (spawn._spawnId.Equals(spawnId)) {
				return spawn;
			}
		}

		return null;
	}

	//--------------------------------------------------------------
	// Spawns next player.
	public void spawnPlayer() {
		PlayerSpawn[] spawns = GameObject.FindObjectsOfType<PlayerSpawn>();

		PlayerSpawn cSpawn = null;
		// An empty id skips the search and falls through to the first spawn found.
		if (mSpawnPointId.Length > 0) {
			foreach (PlayerSpawn spawn in spawns) {
				if (spawn._spawnId.Equals(mSpawnPointId)) {
					cSpawn = spawn;
					break;
				} //if id matches 
			} //for spawns
		} //if spawn id valid
		
		if (cSpawn == null && spawns.Length > 0) {
			cSpawn = spawns [0];
		} //if found default

		// With no PlayerSpawn in the scene, nothing is spawned and the spawn id is kept.
		if (cSpawn != null) {
			// Stored so that saves refer to the spawn actually used, including the fallback.
			mSpawnPointId = cSpawn._spawnId;
			int maxPlayerCount = PlayerManager.getMaxPlayerCount ();
			const float offset = 0.75f;
			float mult = 0.0f;
			
			int inUseCount = 0;
			for (int i = 0; i < maxPlayerCount; ++i) {
				if (mInUse [i]) {
					++inUseCount;
				} //if in use
			} //for i

			// Make sure first player is in use in any way.
			if (inUseCount <= 0) {
				// At least one player is always spawned.
				mInUse [0] = true;
			} //if no player in use.

			for (int i = 0; i < maxPlayerCount; ++i) {
				if (!mInUse [i]) {
					continue;
				} //if not in use

				Vector3 pos = cSpawn.transform.position;
				// Players line up behind the entry side, and only players in use advance the
				// offset. Example: spawn x = 10, _enterSide = 1, players 0 and 2 in use gives x =
				// 10 and 9.25.
				pos.x += -cSpawn._enterSide * mult;
				spawnPlayer (mPlayerPrefab, mPlayerInput [i], mPlayerLife [i], mPlayerUsedWeapon [i]
						, cSpawn._playerEnterAnim, cSpawn._playerEnterKeyAnim, cSpawn._enterSide, pos
						, i);
				mult += offset;
			} //for i
		} //if spawn valid
	}

	//--------------------------------------------------------------
	public void insertNewPlayer(int index) {
		// The new player appears on the main player, facing side 1. A main player must exist.
		PlayerController player = PlayerManager.getInstance ().getMainPlayer ();
		spawnPlayer (mPlayerPrefab, mPlayerInput [index], mPlayerLife [index], mPlayerUsedWeapon [index]
			, PlayerController.AnimationType.Respawn, PlayerController.AnimationType.Respawn
			, 1.0f, player.transform.position
			, index);
		mInUse [index] = true;
	}

	//--------------------------------------------------------------
	// Spawns player from given prefab, with given settings.
	private void spawnPlayer(GameObject playerPrefab, PlayerInputConfig inputConfig, int life, int usedWeaponSlot, PlayerController.AnimationType animation
									, PlayerController.AnimationType keyAnimation, float side, Vector3 pos, int playerIndex) {
		// Instantiate.
		GameObject playerInstance = (GameObject)GameObject.Instantiate(playerPrefab, pos, Quaternion.identity);
		PlayerController player = playerInstance.GetComponent<PlayerController> ();
		// Lets a logout clear this player's in-use flag.
		player.OnPlayerLoggedOut += onPlayerLoggedOut;


		// Set values.
		player.setEnterAnimation (animation, keyAnimation);
		player.setFacingSide (side);
		player.setWeapons (getWeaponPrefabs(playerIndex));
		player.setUsedWeaponSlot (usedWeaponSlot);
		// Start life is always the configured initial life. Current life is raised to at least the
		// min spawn life, so saved life 1 with a min of 3 spawns at 3.
		player.setStartLife (mInitialPlayerLife);
		player.setLife (Mathf.Max(life, mMinPlayerSpawnLife));
		player.setPlayerIndex(playerIndex);
		player.setPlayerCharacterType (inputConfig.playerCharacterType);
	}

	private void onPlayerLoggedOut(PlayerController player) {
		mInUse[player.getPlayerIndex()] = false;
	}

	/// <summary>
	/// Values are stored under per-index keys, then written once by save() after all keys are set.
	/// </summary>
	public void saveCurrentState(string levelName) {
		SaveManager saveManager = SaveManager.getInstance();
		saveManager.setString("saved_last_levelname", levelName);
		saveManager.setString("saved_spawnid", mSpawnPointId);

		for (int i = mPlayerLife.Length - 1; i >= 0; --i) {
			saveManager.setInt("saved_player_life_"+i, mPlayerLife[i]);
			saveManager.setInt("saved_player_weapon_"+i, mPlayerUsedWeapon[i]);
		} //for i
		saveManager.save();
	}

	public string getSavedLevel() {
		// An empty string means no level has been saved.
		return SaveManager.getInstance().getString ("saved_last_levelname", string.Empty);
	}

	public string getSavedSpawnPointId() {
		// Falls back to the config's initial spawn when nothing is saved.
		return SaveManager.getInstance().getString ("saved_spawnid", mInitialSpawnPointId);
	}

	public int getSavedPlayerLife(int playerIndex) {
		return SaveManager.getInstance().getInt ("saved_player_life_"+playerIndex, mInitialPlayerLife);
	}

	public int getSavedPlayerWeapon(int playerIndex) {
		return SaveManager.getInstance().getInt ("saved_player_weapon_"+playerIndex, 0);
	}
}
