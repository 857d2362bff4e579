using UnityEngine;

/// <summary>
/// An object that the main player owns while it lies in the level. The player who touches it
/// catches it, and it is removed.
/// </summary>
public class PlayerOwnership : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collider) {
        PlayerController player = collider.GetComponent<PlayerController>();
        if (player == null) {
            return;
        }
        player.catchOwnershipObject(this);
        Destroy(gameObject);
    }
}
