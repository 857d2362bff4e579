// Stand-in for the 2D sprite/UI toolkit (tk2d*): cameras with zoom and screen extents, corner
// anchors, sprites with blank placeholder art, text meshes, UI items and scrollbars. Only what the
// scripts call, plus SimulateHover for the host.
using System;
using UnityEngine;

public class tk2dCamera : MonoBehaviour {
    // The scene's tk2dCamera whose camera draws that layer.
    public static tk2dCamera CameraForLayer(int layer) {
        foreach (tk2dCamera c in FindObjectsOfType<tk2dCamera>()) {
            if ((c.camera.cullingMask & (1 << layer)) != 0) {
                return c;
            }
        }
        return null;
    }

    public float ZoomFactor {
        get { return camera.zoom; }
        set { camera.zoom = value; }
    }

    // The world rect seen at the current zoom, centred on the camera.
    public Rect ScreenExtents {
        get { return camera.view; }
    }
}

public class tk2dCameraAnchor : MonoBehaviour {
    public tk2dBaseSprite.Anchor AnchorPoint;
    // Screen pixels from the corner: x to the right, y downward.
    public Vector2 AnchorOffsetPixels;
    public Camera AnchorCamera;

    public void ForceUpdateTransform() {
        Rect view = AnchorCamera.view;
        float unitsPerPixel = view.height / AnchorCamera.pixelHeight;
        bool right = AnchorPoint == tk2dBaseSprite.Anchor.LowerRight || AnchorPoint == tk2dBaseSprite.Anchor.UpperRight;
        bool upper = AnchorPoint == tk2dBaseSprite.Anchor.UpperLeft || AnchorPoint == tk2dBaseSprite.Anchor.UpperRight;
        Vector3 position = transform.position;
        position.x = (right ? view.xMax : view.xMin) + AnchorOffsetPixels.x * unitsPerPixel;
        position.y = (upper ? view.yMax : view.yMin) - AnchorOffsetPixels.y * unitsPerPixel;
        transform.position = position;
    }
}

// Blank placeholder art: every sprite covers the whole texture.
public class tk2dSpriteDefinition {
    public string name;
    public Vector2[] uvs = { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) };
    public Vector2 texelSize = new Vector2(0.01f, 0.01f);
}

public class tk2dBaseSprite : MonoBehaviour {
    public enum Anchor { LowerLeft, LowerRight, UpperLeft, UpperRight }

    public Color color = Color.white;
    string mSpriteName = "blank";

    public tk2dSpriteDefinition GetCurrentSpriteDef() {
        return new tk2dSpriteDefinition { name = mSpriteName };
    }

    public void SetSprite(string spriteName) {
        mSpriteName = spriteName;
    }
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dClippedSprite : tk2dBaseSprite {
    public Vector2 clipTopRight = Vector2.one;
}

public class tk2dSlicedSprite : tk2dBaseSprite {
    // Size in texels.
    public Vector2 dimensions = new Vector2(100f, 20f);
}

public class tk2dTextMesh : MonoBehaviour {
    const float CharWidth = 0.1f;
    const float LineHeight = 0.2f;

    public string text = string.Empty;
    public Color color = Color.white;

    // Sizes the object's renderer to the text.
    public void Commit() {
        Renderer r = GetComponent<Renderer>();
        if (r != null) {
            r.mSize = new Vector3(text.Length * CharWidth, LineHeight, 0f);
        }
    }
}

public class tk2dUIItem : MonoBehaviour {
    public event Action OnClick;
    public event Action<tk2dUIItem> OnClickUIItem;
    public event Action OnHoverOver;

    // A disabled item takes no clicks.
    public void SimulateClick() {
        if (!enabled) {
            return;
        }
        if (OnClick != null) {
            OnClick();
        }
        if (OnClickUIItem != null) {
            OnClickUIItem(this);
        }
    }

    // Stand-in only: the pointer moving over the item.
    public void SimulateHover() {
        if (OnHoverOver != null) {
            OnHoverOver();
        }
    }
}

public class tk2dUIScrollbar : MonoBehaviour {
    float mValue;

    public float Value {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public static class tk2dUITime {
    public static float deltaTime {
        get { return Time.deltaTime; }
    }
}
