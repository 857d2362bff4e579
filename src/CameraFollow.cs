using UnityEngine;

/// <summary>
/// On the game camera: follows the main player, or a fixed centre, plus an offset, and moves the
/// zoom toward a target. The camera triggers change these targets.
/// </summary>
public class CameraFollow : MonoBehaviour {

    public float _moveSpeed = 5f;
    public float _zoomSpeed = 1f;
    public Vector2 _offset = Vector2.zero;

    // The values it started with, for the triggers' resets.
    public float originalZoomFactor { get; private set; }
    public Vector2 originalOffset { get; private set; }

    private tk2dCamera mCamera;
    private float mTargetZoom;
    private bool mHasFixedCenter;
    private Vector3 mFixedCenter;
    private Vector2 mOffset;
    private float mMoveSpeed;
    private bool mDirectMove;
    private float mZoomSpeed;

    void Start() {
        mCamera = GetComponent<tk2dCamera>();
        originalZoomFactor = mTargetZoom = mCamera.ZoomFactor;
        originalOffset = mOffset = _offset;
        mMoveSpeed = _moveSpeed;
        mZoomSpeed = _zoomSpeed;
    }

    void Update() {
        mCamera.ZoomFactor = Mathf.MoveTowards(mCamera.ZoomFactor, mTargetZoom, mZoomSpeed * Time.deltaTime);

        Vector3 target;
        if (mHasFixedCenter) {
            target = mFixedCenter;
        } else {
            PlayerController player = PlayerManager.getInstance().getMainPlayer();
            if (player == null) {
                return;
            }
            target = player.transform.position;
        }
        target = target + (Vector3)mOffset;
        target.z = transform.position.z;
        transform.position = mDirectMove ? target : Vector3.MoveTowards(transform.position, target, mMoveSpeed * Time.deltaTime);
    }

    public void setTargetZoom(float zoom) {
        mTargetZoom = zoom;
    }

    public void setFixedCenter(Vector3 center) {
        mFixedCenter = center;
        mHasFixedCenter = true;
    }

    public void unsetFixedCenter() {
        mHasFixedCenter = false;
    }

    public void setOffset(Vector2 offset) {
        mOffset = offset;
    }

    // A direct move puts the camera on its target at once.
    public void setMoveSpeed(float speed, bool direct) {
        mMoveSpeed = speed;
        mDirectMove = direct;
    }

    public void setZoomSpeed(float speed) {
        mZoomSpeed = speed;
    }
}
