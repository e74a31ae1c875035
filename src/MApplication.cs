using UnityEngine;

public class MApplication : MonoBehaviour {
	public static MApplication instance;
	public int currentLevel;
	public MProfile profile = new MProfile();
	bool paused;

	void Awake() {
		instance = this;
	}

	// A paused game stands still: time scale 0.
	public bool pause {
		get { return paused; }
		set {
			paused = value;
			Time.timeScale = value ? 0 : 1;
		}
	}

	// The world rectangle that the main camera shows.
	public Rect worldViewArea {
		get {
			Camera cam = Camera.main;
			float h = cam.orthographicSize;
			float w = h * cam.aspect;
			Vector3 p = cam.transform.position;
			return new Rect(p.x - w, p.y - h, 2 * w, 2 * h);
		}
	}
}
