/*
 * Widens a button's background to fit its text plus _extraOffsetWidth and keeps an optional
 * BoxCollider matching the background. MessageBox reads getWidth from each button, then calls
 * setMinimumWidth with the widest value so all buttons share one width.
 */
using UnityEngine;

/// <summary>
/// Stretchable Button, to be used by the Message Box
/// </summary>
public class StretchableButton : MonoBehaviour {

    // UI
    public GameObject Content;
    public ColorMesh Background;
    public tk2dTextMesh Text;

    // Extras
    public float _extraOffsetWidth = 0.1f;

    public void setText(string text) {
        Text.text = text;
        Text.Commit();

        fit();
    }

    void fit() {

        Bounds size = Utils.GetRendererBoundsInChildren(Content.transform, Content.transform);

        Vector3 scale = Background.transform.localScale;
        scale.x = size.size.x + _extraOffsetWidth;
        Background.transform.localScale = scale;

        fixColliderBounds();
    }

    void fixColliderBounds() {
        if (collider == null) {
            return;
        }
        // The collider takes the background's local scale as its size and the background's local
        // position as its centre, so the click area follows every width change.
        BoxCollider col = collider as BoxCollider;
        col.size = Background.transform.localScale;
        col.center = Background.transform.localPosition;
    }

    public float getWidth() {
        return Background.transform.localScale.x;
    }

    public void setMinimumWidth(float size) {
        Vector3 scale = Background.transform.localScale;
        scale.x = Mathf.Max(size, scale.x);
        Background.transform.localScale = scale;

        fixColliderBounds();
    }
}
