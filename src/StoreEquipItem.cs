/*
 * Store slot with an item sprite and a highlight whose alpha fades in and out through tweens that
 * ignore time scale. Awake remembers the sprite name present at load so setBlank can restore it.
 * setAlpha fades the whole slot and scales the highlight by the stored highlight alpha without
 * changing that stored value.
 */
using UnityEngine;

public class StoreEquipItem : MonoBehaviour {

    public tk2dSprite _sprite;
    public tk2dSprite _highlight;
    public float FadeInSpeed = 8f;
    public float FadeOutSpeed = 6f;

    private float mHighlightAlpha;
    private string mBlankSpriteId;


    // Use this for initialization
    void Awake() {
        mBlankSpriteId = _sprite.GetCurrentSpriteDef().name;
    }


    // Use this for initialization
    void Start () {
    }


    void OnDestroy() {
        iTween.Stop(gameObject);
    }


    public void showSelection(bool immediate = false) {
        iTween.Stop(gameObject);
        // Immediate shows the highlight at once, as StoreItem does.
        if (immediate) {
            setHighlightAlpha(1f);
        } else {
            // Uses a speed instead of a time, so the fade length depends on the distance left, and
            // starts from the current alpha so an interrupted fade continues.
            iTween.ValueTo(gameObject, iTween.Hash("speed", FadeInSpeed, "from", _highlight.color.a, "to", 1f, "onupdate", "setHighlightAlpha",
            "easetype", iTween.EaseType.easeOutSine, "ignoretimescale", true));
        }
    }


    public void hideSelection(bool immediate = false) {
        iTween.Stop(gameObject);
        if (immediate) {
            setHighlightAlpha(0f);
        } else {
            iTween.ValueTo(gameObject, iTween.Hash("speed", FadeOutSpeed, "from", _highlight.color.a, "to", 0f,
                "onupdate", "setHighlightAlpha", "easetype", iTween.EaseType.easeInSine, "ignoretimescale", true));            
        }
    }


    void setHighlightAlpha(float alpha) {
        Color color = _highlight.color;
        color.a = alpha;
        _highlight.color = color;
        mHighlightAlpha = alpha;
    }


    public void setAlpha(float alpha) {
        Color color = _sprite.color;
        color.a = alpha;
        _sprite.color = color;
        // Saved and restored because setHighlightAlpha overwrites it. For example, highlight 1 at
        // alpha 0.5 draws 0.5 but keeps 1 for the next fade.
        float highlight = mHighlightAlpha;
        setHighlightAlpha(alpha * mHighlightAlpha);
        mHighlightAlpha = highlight;
    }


    public void setBlank() {
        _sprite.SetSprite(mBlankSpriteId);
    }
}
