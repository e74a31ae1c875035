/*
 * Pause popup: Start marks it shown, wires menu and replay to scene loads and resume to hiding the
 * popup, and centres a half-transparent backdrop on the popup layer; OnDestroy clears both flags.
 */
using UnityEngine;

public class MPause : MonoBehaviour
{
	public tk2dTextMesh label;
	public GameObject back;
	
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;
	public static bool shown = false;
	
	void Start ()
	{
		shown = true;
		menuBtn.onDown = delegate(MButton a) {
		};
		menuBtn.onClick = delegate(MButton a) {
			Application.LoadLevel ("Menu");
		};
		resumeBtn.onDown = delegate(MButton a) {
		};
		resumeBtn.onClick = delegate(MButton a) {
			active = false;
			// Re-enables the pause button's collider so it can be pressed again.
			GameObject.Find("PauseBtn").GetComponent<MButton>().collider2D.enabled = true;
			MApplication.instance.pause = false;
		};
		replayBtn.onDown = delegate(MButton a) {
		};
		replayBtn.onClick = delegate(MButton a) {
			Application.LoadLevel ("Game");
		};
		
		label.text = Localization.getText ("pause");		
		back.renderer.sortingLayerName = "popup";
		menuBtn.renderer.sortingLayerName = "popup";
		resumeBtn.renderer.sortingLayerName = "popup";
		replayBtn.renderer.sortingLayerName = "popup";
		MSprite s = back.GetComponent<MSprite> ();		
		s.scaleX = s.scaleY = 1f;
		Vector3 p = transform.position;
		// Zeroes x and y but keeps z, centring the popup on the world origin.
		p.x = 0;
		p.y = 0;
		transform.position = p;
		s.alpha = 0.5f;
		
		
	}
	
	void OnDestroy ()
	{
		shown = false;
		MApplication.instance.pause = false;
	}
}
