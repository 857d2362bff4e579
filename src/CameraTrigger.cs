/*
 * Retunes the shared CameraFollow on the game camera when the main player, or any collider without
 * a PlayerController, enters this trigger. Each group of settings is applied only when its flag is
 * set. The reset group runs after the set group, so a reset flag wins over the matching set flag
 * on the same trigger.
 */
using UnityEngine;

/// <summary>
/// Change the target parameters (Offset, Follow Target and etc).
/// </summary>
public class CameraTrigger : MonoBehaviour {

    public bool _destroyOnTrigger = false;

    public Transform _target;

    public bool _useZoom = false;
    public float _zoomFactor;

    public bool _useOffset = false;
    public Vector2 _offset = Vector2.zero;

    public bool _directMoveSpeed = false;
    public bool _useMoveSpeed = false;
    public float _moveSpeed;
    public bool _useZoomSpeed = false;
    public float _zoomSpeed;

    public bool _resetZoom = false;
    public bool _resetTarget = false;
    public bool _resetOffset = false;
    public bool _resetMoveSpeed = false;
    public bool _resetZoomSpeed = false;

    public bool TeleportSecondPlayer = false;

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "editor_ui_camara.png", true);
    }

    /// <summary>
    /// Colliders whose PlayerController is not the main player are ignored, while colliders with no
    /// PlayerController at all still fire the trigger.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider) {
        PlayerController player = collider.GetComponent<PlayerController>();
        if (player != null && !player.isMainPlayer()) {
            return;
        }
        
        CameraFollow cam = GameController.getInstance()._gameCamera.GetComponent<CameraFollow>();

        //// Zoom
        if (_useZoom) {
            cam.setTargetZoom(_zoomFactor);
        }

        //// Target
        if (_target != null) {
            cam.setFixedCenter(_target.position);
        }

        //// Offset
        if (_useOffset) {
            cam.setOffset(_offset);
        }

        //// Extra properties
        if (_useMoveSpeed) {
            cam.setMoveSpeed(_moveSpeed, _directMoveSpeed);
        }
        if (_useZoomSpeed) {
            cam.setZoomSpeed(_zoomSpeed);
        }
        

        //// Reset original
        if (_resetZoom) {
            // Resets take their values from the camera's own original fields and override any
            // zoom, offset or speed set above.
            cam.setTargetZoom(cam.originalZoomFactor);
        }
        if (_resetTarget) {
            cam.unsetFixedCenter();
        }
        if (_resetOffset) {
            cam.setOffset(cam.originalOffset);
        }
        if (_resetMoveSpeed) {
            // The move speed is restored from the camera's own _moveSpeed, but with this trigger's
            // _directMoveSpeed flag.
            cam.setMoveSpeed(cam._moveSpeed, _directMoveSpeed);
        }
        if (_resetZoomSpeed) {
            cam.setZoomSpeed(cam._zoomSpeed);
        }

        //// Teleport Secondary Player
        if (TeleportSecondPlayer) {
            PlayerManager.getInstance().teleportAllToMainPlayer();
        }
        //// Self destruction
        if (_destroyOnTrigger) {
            // Removing the object after all changes keeps later entries from applying them again.
            Destroy(gameObject);
        }
    }
}
