using UnityEngine;

/// <summary>
/// A player touching the coin collects it once, and the coin is removed. CoinTrigger forwards the
/// contacts of its collider.
/// </summary>
public class Coin : MonoBehaviour {

    private bool mCollected;

    public void onTriggerEnter2D(Collider2D collider) {
        onTouch(collider);
    }

    public void onTriggerStay2D(Collider2D collider) {
        onTouch(collider);
    }

    void onTouch(Collider2D collider) {
        if (mCollected || collider.GetComponent<PlayerController>() == null) {
            return;
        }
        mCollected = true;
        Destroy(gameObject);
    }
}
