using UnityEngine;

public class MPopup : MonoBehaviour {
	public GameObject back;

	// A popup is set up when it first shows.
	void Start() {
		InitGui();
	}

	protected virtual void InitGui() {
	}
}
