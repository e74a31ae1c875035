/*
 * Builds the level-select grid: the tile template is cloned cols × raws times, laid out row by row
 * below a strip kept for the back button, and the template is then destroyed. Tiles whose index is
 * below the profile's open-level count show their stars and load Game with that index as
 * currentLevel; the rest are disabled. OnResize moves the same tiles with the same layout formula.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels:MScene {
	
	public GameObject tile;
	public int cols = 4;
	public int raws = 4;
	private List<GameObject> btns;
	
	protected override void InitGui() {
		base.InitGui();
		getButton("BackBtn").onClick = delegate(MButton a) {
			Application.LoadLevel("Menu");
		};
		getButton("BackBtn").onDown = delegate(MButton a) {
		};
		showBtns();
		Game.screenShoote();
	}
	
	private void showBtns() {
		btns = new List<GameObject>();
		float topStrip = getButton("BackBtn").height * 1.1f;
		float w = MApplication.instance.worldViewArea.width / cols;
		// A view 8 units wide with 4 cols gives 2-unit cells; centres sit at j + 0.5 cells, so the
		// first column is 1 unit in from the left edge.
		float h = (MApplication.instance.worldViewArea.height - topStrip) / raws;
		for (int i = 0; i < raws; i++){ 
			for (int j = 0; j < cols; j++){
				float x = MApplication.instance.worldViewArea.x + w * (j + 0.5f);
				float y = MApplication.instance.worldViewArea.yMax - topStrip - h * (i + 0.5f)+0.1f;
				GameObject obj = (GameObject)GameObject.Instantiate(tile, new Vector3(x, y, 0), Quaternion.identity);
				MLevelButton btn = obj.GetComponent<MLevelButton>();
				btn.scaleX = btn.scaleX*GameObject.Find("Back").GetComponent<MSprite>().scaleX*0.8f;
				btn.scaleY = btn.scaleY*GameObject.Find("Back").GetComponent<MSprite>().scaleY*0.8f;
				int stars = MApplication.instance.profile.getStars(i * cols + j);
				int openLevels = MApplication.instance.profile.levels;
				if (i * cols + j < openLevels){
					btn.SetStars(stars);
					btn.onClick = delegate(MButton target) {
						getSound("UpSnd").play();
						// The position in btns equals i * cols + j because tiles are added in the
						// same row-major order.
						MApplication.instance.currentLevel = btns.IndexOf(target.gameObject);
						Application.LoadLevel("Game");
					};
					btn.onDown = delegate(MButton a) {
						getSound("DownSnd").play();
					};
				} else {
					btn.enable = false;
				}
				tk2dTextMesh txt = obj.GetComponentInChildren<tk2dTextMesh>();
				txt.text = (i*cols + j + 1).ToString();
				btns.Add(obj);
			}
		}
		// The template is removed only after every clone is made from it.
		GameObject.Destroy(tile);
	}
	
	protected override void OnResize() {
		base.OnResize();
		float topStrip = getButton("BackBtn").height * 1.1f;
		float w = MApplication.instance.worldViewArea.width / cols;
		float h = (MApplication.instance.worldViewArea.height - topStrip) / raws;
		for (int i = 0; i < raws; i++) {
			for (int j = 0; j < cols; j++) {
				// Relies on btns from showBtns holding raws × cols tiles in row-major order.
				GameObject obj = btns[i * cols + j];
				MButton btn = obj.GetComponent<MButton>();
				btn.x = MApplication.instance.worldViewArea.x + w * (j + 0.5f);
				btn.y = MApplication.instance.worldViewArea.yMax - topStrip - h * (i + 0.5f)+0.1f;
			}
		}
	}
	
	protected override void OnBackClick() {
		base.OnBackClick();
		Application.LoadLevel("Menu");
	}
	
}
