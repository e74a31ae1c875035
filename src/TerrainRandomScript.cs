/*
 * Generates the level's random terrain, with length and hill count growing by level, places it
 * after the start terrain with the finish terrain at its right end, then walks the collider
 * outline placing an enemy above evenly spaced points.
 */
using UnityEngine;

public class TerrainRandomScript : MonoBehaviour {
	public GameObject dicorate;
	private int dicorateRange;
	public Sprite[] frames;
	public GameObject finish;
	public GameObject enemy;
	public GameObject bonus;
	public GameObject house;
	public GameObject trap;
	public GameObject finishTerrain;
	void Start () {
		TerrainEditor2D t = GetComponent<TerrainEditor2D>();
		// Level 0 is 100 wide with 10 hills; level 2 is 200 wide with 20 hills.
		t.Width = 100 + MApplication.instance.currentLevel*50;
		t.Height = 50;
		t.RndAmplitude = 3.5f;
		t.RndHeight = 25f;
		t.RndHillsCount = 10+  MApplication.instance.currentLevel*5;        
		t.TextureSize =  t.Width/2;
		t.MainMaterial = (Material)Resources.Load("MyMaterial/Terrain",typeof(Material));
		t.FixSides = true;
		t.LeftFixedPoint = 25f; 
		t.RightFixedPoint = 25f;
		t.CapTextureTiling = t.Width;
		t.CreateTerrain();
		t.RandomizeTerrain();
		gameObject.transform.position = new Vector3(10f,-25f, GameObject.Find("startTerrain").transform.position.z);
		// Enemies get denser with level: every 41st point at level 0, every 37th at level 2.
		dicorateRange = 41 - MApplication.instance.currentLevel*2;
		t.UpdateCollider();
		// The finish terrain sits at the right end, at height 25 - 50, so y is -25.
		finishTerrain.transform.position = new Vector3(transform.position.x+t.Width,t.RightFixedPoint-t.Height, transform.position.z);
		Vector2[] currentcurvature = GetComponent<EdgeCollider2D>().points; 

		for (int i = 1; i < currentcurvature.Length; i += 1) {

			// With spacing 41, points 41, 82 and so on each get an enemy 6 units above them at z
			// 1.
			if (i%dicorateRange==0){
				Vector2 vec = currentcurvature[Random.Range(i - dicorateRange, i + 1)];
				Vector3 newVec =  new Vector3(vec.x+transform.position.x,vec.y+transform.position.y,Random.Range(0,2));
				if (newVec.z==0){newVec.z = -1;}
				// An integer range of width one always returns i.
				Vector2 point = currentcurvature[Random.Range(i,i+1)];
				Vector3 enemyPos =  new Vector3(point.x+transform.position.x,point.y+transform.position.y+6,1);
				Instantiate(enemy,enemyPos,new Quaternion(0,0,0,0));
			}
		}
		// Refreshes the score label without changing the total.
		Camera.main.GetComponent<Game>().recountScore(0);
	
	}

	void Update(){
	}

	void OnCollisionStay2D(Collision2D coll){
	}
	void OnCollisionExit2D(Collision2D coll){

	}
}
