/*
 * Replaces a sliced sprite with a ScalableTexture covering the same UV rectangle and size, then
 * eases the shown fill toward a target value. setValue stores the target, and update, called by
 * the owner each frame, moves the shown value by at most _speed per second.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {

    public tk2dSlicedSprite _sprite;
    public ScalableTexture _scalableTexture;
    public float _speed;

    private float mValue;
    private float mShownValue;



    // Use this for initialization
    void Start() {
        // Starts from extreme values so the first UV narrows the bounding box.
        Vector2 minUv = new Vector2(float.MaxValue, float.MaxValue);
        Vector2 maxUv = new Vector2(float.MinValue, float.MinValue);
        tk2dSpriteDefinition spriteDef = _sprite.GetCurrentSpriteDef();
        foreach (Vector2 uv in spriteDef.uvs) {
            minUv.x = Mathf.Min(minUv.x, uv.x);
            minUv.y = Mathf.Min(minUv.y, uv.y);
            maxUv.x = Mathf.Max(maxUv.x, uv.x);
            maxUv.y = Mathf.Max(maxUv.y, uv.y);
        }
        // The sprite's dimensions are scaled by the definition's texel size to get the texture's
        // size.
        Vector2 size = _sprite.dimensions;
        size.x *= spriteDef.texelSize.x;
        size.y *= spriteDef.texelSize.y;
        _scalableTexture.setSize(size, minUv, maxUv);
        _scalableTexture.color = _sprite.color;
        // Initial fill until the first update overwrites it with the shown value.
        _scalableTexture.ratio = 0.4f;

        // The sprite is read only for its layout and then removed; from here the ScalableTexture
        // draws the bar.
        Object.Destroy(_sprite);
        _sprite = null;
    }


    public void setValue(float value) {
        setValue(value, false);
    }

    /// <summary>
    /// Without imediate only the target changes and update animates toward it; with it, the shown
    /// value jumps at once.
    /// </summary>
    public void setValue(float value, bool imediate) {
        mValue = value;
        if (imediate) {
            mShownValue = mValue;
        }
    }


    public float getValue() {
        return mValue;
    }


    public void setAlpha(float alpha) {
        Color oldColor = _scalableTexture.color;
        oldColor.a = alpha;
        _scalableTexture.color = oldColor;
    }

    public float getAlpha() {
        return _scalableTexture.color.a;
    }


    /// <summary>
    /// Steps toward the target without overshooting: at _speed 2 and a 0.016 s frame, shown 0.5
    /// with target 0.4 becomes max(0.4, 0.468) = 0.468.
    /// </summary>
    public void update() {
        if (_scalableTexture == null) {
            return;
        }

        if (mShownValue < mValue) {
            mShownValue = Mathf.Min(mValue, mShownValue + _speed * Time.deltaTime);
        } else {
            mShownValue = Mathf.Max(mValue, mShownValue - _speed * Time.deltaTime);
        }
        _scalableTexture.ratio = mShownValue;
    }
}
