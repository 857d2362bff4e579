/*
 * Builds a unit quad for its MeshFilter and animates two parameters on its material: a horizontal
 * offset that grows linearly and a vertical phase angle that wraps at 2π. Start picks random
 * starting values for both, and Update pushes the new values every frame.
 */
using UnityEngine;

public class SmokeDisplacer : MonoBehaviour {

    public Vector2 DisplaceVelocity = new Vector2(0.01f, 3f);
    public float MaxVerticalDisplacement = 0.007f;

    private float mXOffset;
    private float mAngle;
    private Mesh mMesh;



    // Use this for initialization
    void Start () {
        createMesh();
        // The displacement limit is set once; only the offset and the angle change afterwards.
        renderer.material.SetFloat("maxYDisplacement", MaxVerticalDisplacement);
        mAngle = Random.Range(0f, Mathf.PI * 2f);
        // Picks a start between 0 and 100 × the x speed, so 0.01 gives 0..1; Min and Max keep the
        // range valid for a negative speed.
        mXOffset = DisplaceVelocity.x * 100f;
        mXOffset = Random.Range(Mathf.Min(0f, mXOffset), Mathf.Max(0f, mXOffset));
    }
	


	// Update is called once per frame
	void Update () {
        mXOffset = mXOffset + Time.deltaTime * DisplaceVelocity.x;
        renderer.material.SetFloat("xOffset", mXOffset);

        // Wraps the angle: 6.2 + 0.1 = 6.3 becomes 6.3 - 6.283 ≈ 0.017.
        mAngle = (mAngle + Time.deltaTime * DisplaceVelocity.y) % (Mathf.PI * 2f);
        renderer.material.SetFloat("yAngle", mAngle);
	}


    void createMesh() {
        mMesh = new Mesh();

        Vector3[] verts = new Vector3[4];
        verts[0] = new Vector3(-0.5f, -0.5f, 0f);
        verts[1] = new Vector3(-0.5f, 0.5f, 0f);
        verts[2] = new Vector3(0.5f, 0.5f, 0f);
        verts[3] = new Vector3(0.5f, -0.5f, 0f);

        Vector2[] uv = new Vector2[4];
        uv[0] = new Vector2(0f, 0f);
        uv[1] = new Vector2(0f, 1f);
        uv[2] = new Vector2(1f, 1f);
        uv[3] = new Vector2(1f, 0f);

        Color[] colors = new Color[4];
        for (int i = 3; i >= 0; i--) {
            colors[i] = Color.white;
        }

        // Two triangles, 0-3-2 and 2-1-0, cover the quad with the same winding.
        int[] tris = new int[6] { 0, 3, 2, 2, 1, 0};

        mMesh.vertices = verts;
        mMesh.triangles = tris;
        mMesh.colors = colors;
        mMesh.uv = uv;

        GetComponent<MeshFilter>().mesh = mMesh;
    }
}
