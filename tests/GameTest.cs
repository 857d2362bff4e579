using UnityEngine;
using Xunit;

// The tests share the engine's static scene: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine holding the example's assets.
public abstract class GameTest {
    protected const float Frame = 1f / 60f;

    protected GameTest() {
        Host.reset();
        SpawnManager.release();
        Prefabs.addAssets();
    }

    // Loads the example's first level and runs its start.
    protected static void startLevel() {
        Prefabs.addLevels();
        Application.LoadLevel("level1");
        Host.steps(2, Frame);
    }

    protected static PlayerController player(int index) {
        return PlayerManager.getInstance().getPlayerAtIndex(index);
    }

    // A contact, as the engine's physics would report it.
    protected static void touch(Component target, Component other) {
        target.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }
}
