using UnityEngine;

/// <summary>
/// One weapon slot of the HUD. The ratio moves toward 1 when shown and 0 when hidden, and places
/// the display between its hidden and visible position and scale.
/// </summary>
public class WeaponDisplay : MonoBehaviour {

    public float _speed = 4f;

    [HideInInspector]
    public Vector3 VisiblePosition;
    [HideInInspector]
    public float VisibleScale = 1f;
    [HideInInspector]
    public Vector3 HiddenPosition;
    [HideInInspector]
    public float HiddenScale;

    private Weapon mWeapon;
    private float mRatio;
    private bool mShown;

    public void setWeapon(Weapon weapon) {
        mWeapon = weapon;
    }

    public Weapon getWeapon() {
        return mWeapon;
    }

    public void setRatio(float ratio) {
        mRatio = ratio;
        mShown = ratio >= 1f;
    }

    public void show() {
        mShown = true;
    }

    public void hide() {
        mShown = false;
    }

    public void update() {
        mRatio = Mathf.MoveTowards(mRatio, mShown ? 1f : 0f, _speed * Time.deltaTime);
        transform.localPosition = Vector3.Lerp(HiddenPosition, VisiblePosition, mRatio);
        float scale = Mathf.Lerp(HiddenScale, VisibleScale, mRatio);
        transform.localScale = new Vector3(scale, scale, 1f);
    }
}
