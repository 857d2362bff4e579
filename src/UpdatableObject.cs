using UnityEngine;

/// <summary>
/// Calls update() each frame and destroys the object once shouldDestroy() says so.
/// </summary>
public abstract class UpdatableObject : MonoBehaviour {

    protected virtual void Start() {
    }

    void Update() {
        update();
        if (shouldDestroy()) {
            Destroy(gameObject);
        }
    }

    public abstract void update();

    public abstract bool shouldDestroy();
}
