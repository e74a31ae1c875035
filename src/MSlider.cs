using UnityEngine;

public class MSlider : MonoBehaviour {
	public Transform bar;

	// From 0 to 1: the bar's width.
	public float value {
		get { return bar.localScale.x; }
		set { bar.localScale = new Vector3(value, 1, 1); }
	}
}
