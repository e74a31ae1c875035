/*
 * Sizes the attached 2D terrain to 50 by 50 with random height 25, moves it to x -40, y -25 unless
 * flagged as finish terrain, then rebuilds its collider.
 */
using UnityEngine;

public class MyTerrainScript : MonoBehaviour {
	public GameObject dicorate;
	private int dicorateRange;
	public Sprite[] frames;
	public bool flagFinishTerrain;

	void Start () {
		TerrainEditor2D t = GetComponent<TerrainEditor2D>();
		t.Width = 50;
		t.Height = 50;
		t.RndHeight = 25f;
		if (!flagFinishTerrain){
			gameObject.transform.position = new Vector3(-40f,-t.Height+t.RndHeight,0);
		}
		dicorateRange = 20;
		t.UpdateCollider();
	}

	void Update(){
	}

	void OnCollisionStay2D(Collision2D coll){
	}
	void OnCollisionExit2D(Collision2D coll){

	}
}
