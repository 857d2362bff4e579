using UnityEngine;

public class Utils {
	//--------------------------------------------------------------
	// The bounds of every renderer under root, in space's local coordinates.
	public static Bounds GetRendererBoundsInChildren(Transform root, Transform space) {
		Renderer[] renderers = root.GetComponentsInChildren<Renderer>();
		if (renderers.Length == 0) {
			return new Bounds(Vector3.zero, Vector3.zero);
		} //if no renderer
		// Starts from the first renderer's corner rather than the origin, so an unused point at
		// zero never widens the box.
		Bounds bounds = new Bounds(space.InverseTransformPoint(renderers[0].bounds.min), Vector3.zero);
		foreach (Renderer r in renderers) {
			bounds.Encapsulate(space.InverseTransformPoint(r.bounds.min));
			bounds.Encapsulate(space.InverseTransformPoint(r.bounds.max));
		} //foreach renderer
		return bounds;
	}
}
