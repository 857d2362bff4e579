/*
 * Forwards enter and stay trigger events from this collider to the Coin assigned as _parent.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour {

    public Coin _parent;

    void OnTriggerEnter2D(Collider2D collider) {
        _parent.onTriggerEnter2D(collider);
    }

    void OnTriggerStay2D(Collider2D collider) {
        _parent.onTriggerStay2D(collider);
    }
}
