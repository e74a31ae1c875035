using UnityEngine;

public static class RendererExtensions {
	// True when the renderer lies at least partly in what the orthographic camera shows.
	public static bool IsVisibleFrom(this Renderer renderer, Camera camera) {
		float h = camera.orthographicSize * 2;
		Bounds view = new Bounds(camera.transform.position, new Vector3(h * camera.aspect, h, float.PositiveInfinity));
		return view.Intersects(renderer.bounds);
	}
}
