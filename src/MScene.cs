using UnityEngine;

public class MScene : MonoBehaviour {
	int screenWidth, screenHeight;

	// Game has its own Start and Update, so the scene is set up in Awake and watched in LateUpdate.
	void Awake() {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		InitGui();
	}

	void LateUpdate() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnBackClick();
		}
		if (Screen.width != screenWidth || Screen.height != screenHeight) {
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			OnResize();
		}
	}

	protected virtual void InitGui() {
	}

	protected virtual void OnBackClick() {
	}

	protected virtual void OnResize() {
	}

	public MButton getButton(string name) {
		return GameObject.Find(name).GetComponent<MButton>();
	}

	public MSound getSound(string name) {
		return GameObject.Find(name).GetComponent<MSound>();
	}
}
