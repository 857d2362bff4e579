using UnityEngine;

/// <summary>
/// Camera Area Trigger
/// When a player enters the trigger, this script will check the trigger area defined 
/// by a collider object and use it as a visible zone for the main camera.
/// </summary>
public class CameraAreaTrigger : MonoBehaviour {

    // UI
    public GameObject _area;

    public bool _destroyOnTrigger = false;

    public bool TeleportSecondPlayer = false;

    // Controls zoom and move speed
    public bool _directMoveSpeed = false;
    public bool _useMoveSpeed = false;
    public float _moveSpeed;
    public bool _useZoomSpeed = false;
    public float _zoomSpeed;

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "editor_ui_camara.png", true);
    }

    void Start()
    {
        // The area object is hidden. Only its collider's size and centre are read when the trigger
        // fires.
        _area.SetActive(false);
    }

    public void forceTrigger()
    {
        trigger();
    }

    public void OnTriggerEnter2D(Collider2D collider) {
        PlayerController player = collider.GetComponent<PlayerController>();
        // Secondary players are ignored, but any non-player collider still fires the trigger.
        if (player != null && !player.isMainPlayer()) {
            return;
        }
        
        trigger();
    }

    void trigger() {
        CameraFollow cam = GameController.getInstance()._gameCamera.GetComponent<CameraFollow>();
        tk2dCamera cam_control = cam.GetComponent<tk2dCamera>();

        // Get screen size in pixel
        Rect screen = cam_control.ScreenExtents;
        // Multiplying by ZoomFactor gives the screen size at zoom 1, which is independent of the
        // current zoom.
        Vector2 screenPixelSize = new Vector2(screen.width, screen.height) * cam_control.ZoomFactor;

        // Get screen zoom
        BoxCollider2D area = (BoxCollider2D)_area.collider2D;
        // Min makes the whole area fit on screen. Example: a 20x10 screen and a 40x10 area give
        // min(0.5, 1) = 0.5.
        float newZoom = Mathf.Min(screenPixelSize.x / area.size.x, screenPixelSize.y / area.size.y);

        // Set Zoom
        cam.setTargetZoom(newZoom);

        // Set target point
        cam.setFixedCenter(area.transform.TransformPoint(area.center));

        //// Extra properties
        if (_useMoveSpeed) {
            cam.setMoveSpeed(_moveSpeed, _directMoveSpeed);
        }
        if (_useZoomSpeed) {
            cam.setZoomSpeed(_zoomSpeed);
        }

        //// Teleport Secondary Player
        if (TeleportSecondPlayer) {
            PlayerManager.getInstance().teleportAllToMainPlayer();
        }

        if (_destroyOnTrigger) {
            // Destroyed only after all effects have been applied.
            Destroy(gameObject);
        }

        
    }

}
