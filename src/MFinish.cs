/*
 * End-of-level popup: InitGui wires its buttons to scene loads and dims a full-scale backdrop on
 * the popup layer, and showStar(count) lights one star per second, then freezes time. Each reveal
 * uses fillStars and flashs at the same indexStar.
 */
using UnityEngine;

public class MFinish : MPopup
{
	public GameObject[] fillStars;
	public CFX_MyScript[] flashs;
	int indexStar;
	public tk2dTextMesh label;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;

	protected override void InitGui ()
	{
		base.InitGui ();

		menuBtn.onClick = delegate(MButton a) {
		};
		menuBtn.onClick = delegate(MButton a) {
			Application.LoadLevel ("Menu");
		};
		resumeBtn.onDown = delegate(MButton a) {
		};
		resumeBtn.onClick = delegate(MButton a) {
			MApplication.instance.pause = false;
			Application.LoadLevel ("Levels");
		};
		replayBtn.onDown = delegate(MButton a) {
		};
		replayBtn.onClick = delegate(MButton a) {
			Application.LoadLevel ("Game");
		};
		back.renderer.sortingLayerName = "popup";
		menuBtn.renderer.sortingLayerName = "popup";
		resumeBtn.renderer.sortingLayerName = "popup";
		replayBtn.renderer.sortingLayerName = "popup";
		MSprite s = back.GetComponent<MSprite> ();		
		s.scaleX = s.scaleY = 1f;
		Vector3 p = transform.position;
		p.x = 0;
		p.y = 0;
		transform.position = p;
		s.alpha = 0.5f;
		
		
	}
	public void showStar(int count){
		// For count 3, stars show at 1, 2 and 3 s and time stops at 4 s; Invoke runs on scaled
		// time, so the freeze must come last.
		Invoke ("timeStop", count+1);
		for (int i=0; i<count; i++) {	
			
			Invoke ("showStar", i+1);
			}

	}
	void timeStop(){
		Time.timeScale = 0;
	}
	void showStar(){
		fillStars[indexStar].SetActive(true);
		flashs [indexStar].play ();
		indexStar++;
	}

	void OnDestroy ()
	{
		MApplication.instance.pause = false;
	}
}
