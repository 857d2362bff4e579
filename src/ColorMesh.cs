using UnityEngine;

/// <summary>
/// Tints every vertex of the object's mesh with _color.
/// </summary>
public class ColorMesh : MonoBehaviour {

    public Color _color = Color.white;

    public void updateColors() {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Color[] colors = new Color[mesh.vertices.Length];
        for (int i = colors.Length - 1; i >= 0; i--) {
            colors[i] = _color;
        }
        mesh.colors = colors;
    }

    public void setAlpha(float alpha) {
        _color.a = alpha;
        updateColors();
    }
}
