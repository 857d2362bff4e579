using UnityEngine;

/// <summary>
/// The level start: sets up analytics, spawns the players and creates a HUD for every player
/// index. One per level.
/// </summary>
public class GameController : MonoBehaviour {

    public Camera _gameCamera;
    public Camera _UICamera;
    public string _trackingId = string.Empty;

    private static GameController mInstance;

    public static GameController getInstance() {
        return mInstance;
    }

    void Awake() {
        mInstance = this;
    }

    void Start() {
        AnalyticsManager.getInstance().setup(_trackingId);

        SpawnManager spawnManager = SpawnManager.getInstance();
        spawnManager.updateAbilities();
        spawnManager.spawnPlayer();

        tk2dCamera uiCamera = _UICamera.GetComponent<tk2dCamera>();
        for (int i = 0; i < PlayerManager.getMaxPlayerCount(); i++) {
            PlayerHud.createHud(uiCamera, i);
        }
    }
}
