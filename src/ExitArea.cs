using UnityEngine;

/// <summary>
/// Exit area
/// </summary>
public class ExitArea : MonoBehaviour {

    // Exit destination
    public string _levelToLoad;
    // id for the spawn point from the target scene
    public string _levelSpawnId;

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "editor_ui_exit.png", true);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        PlayerController player = collider.GetComponent<PlayerController>();
        // Unlike the camera triggers, only the main player can use an exit.
        if (player == null || !player.isMainPlayer()) {
            // Ignore all collisions beside players
            return;
        }

        // The destination comes from ExitsManager's entry for this exit. Spawn id, player state
        // and key state are stored before the fade object is created.
        ExitsManager.ExitInfo info = ExitsManager.getInstance().getExitInfoFor(this);

		//Save spawnpoint id for the next room based on the destination exit's id
		SpawnManager.getInstance().setSpawnPointId(info.spawnId);

        // Save position and inventory
        SpawnManager.getInstance().savePlayersState();

		// send key door information to Keymanager before loading next level
		KeyManager.getInstance().onExitingLevel(info.levelName,info.spawnId);

        // Fade out all
        GameObject fade_obj = new GameObject();
        // A new standalone object hosts the fade that loads the destination level.
        SceneFadeTransition fade = fade_obj.AddComponent<SceneFadeTransition>();
        fade.LevelToLoad = info.levelName;

        // Save current level state
        SpawnManager.getInstance().saveCurrentState(info.levelName);
    }
}
