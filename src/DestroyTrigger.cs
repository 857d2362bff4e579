/*
 * Destroys every listed target once when the main player, or any collider without a
 * PlayerController, enters or stays in the trigger. It can then teleport secondary players, and it
 * always destroys itself.
 */
using UnityEngine;

/// <summary>
/// Destruct specific objects
/// </summary>
public class DestroyTrigger : MonoBehaviour {

    // Whats to destroy
    public GameObject[] _targets;

    public bool TeleportSecondPlayer = false;

    /// <summary>
    /// Set on the first run so that stay events arriving before the deferred self-destroy do
    /// nothing.
    /// </summary>
    bool mTriggered;

    void OnTriggerEnter2D(Collider2D collider) {
        onTrigger(collider);
    }

    void OnTriggerStay2D(Collider2D collider) {
        onTrigger(collider);
    }

    void onTrigger(Collider2D collider) {
        PlayerController player = collider.GetComponent<PlayerController>();
        if (player != null && !player.isMainPlayer()) {
            return;
        }

        if (mTriggered) {
            return;
        }

        foreach (GameObject go in _targets) {
            Destroy(go);
        }
        _targets = null;

        mTriggered = true;

        //// Teleport Secondary Player
        if (TeleportSecondPlayer) {
            PlayerManager.getInstance().teleportAllToMainPlayer();
        }

        Destroy(gameObject);
    }

}
