/*
 * Rebuilds a four-vertex quad on the object's MeshFilter, with its left edge fixed at the local
 * origin. Its width and right-hand U both scale by ratio, so a lower ratio crops the texture from
 * the right instead of squashing it. Setting color or ratio, or calling setSize, rebuilds the
 * whole mesh.
 */
using UnityEngine;

/// <summary>
/// A quad, anchored at its left edge, whose width and UVs follow the ratio.
/// </summary>
public class ScalableTexture : MonoBehaviour {

    private Vector2 mSize;
    private Vector2 mMinUv;
    private Vector2 mMaxUv = Vector2.one;
    private Color mColor = Color.white;
    private float mRatio = 1f;

    public Color color {
        get { return mColor; }
        set { mColor = value; updateMesh(); }
    }

    public float ratio {
        get { return mRatio; }
        set { mRatio = value; updateMesh(); }
    }

    public void setSize(Vector2 size, Vector2 minUv, Vector2 maxUv) {
        mSize = size;
        mMinUv = minUv;
        mMaxUv = maxUv;
        updateMesh();
    }

    void updateMesh() {
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter.mesh == null) {
            filter.mesh = new Mesh();
        }
        float width = mSize.x * mRatio;
        // For size.x 4, U from 0.2 to 0.6 and ratio 0.5, width is 2 and maxU is 0.4, so half the
        // quad shows half the texture span.
        float maxU = mMinUv.x + (mMaxUv.x - mMinUv.x) * mRatio;
        Mesh mesh = filter.mesh;
        mesh.vertices = new Vector3[] { new Vector3(0f, 0f), new Vector3(0f, mSize.y), new Vector3(width, mSize.y), new Vector3(width, 0f) };
        mesh.uv = new Vector2[] { mMinUv, new Vector2(mMinUv.x, mMaxUv.y), new Vector2(maxU, mMaxUv.y), new Vector2(maxU, mMinUv.y) };
        mesh.colors = new Color[] { mColor, mColor, mColor, mColor };
        mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
    }
}
