/*
 * Drives an enemy rightward until a Player-tagged object hits it, then freezes it, plays its death
 * effects, scatters bonus coins and removes it after three seconds.
 */
using UnityEngine;

public class AlianScript : MonoBehaviour {
	public GameObject boom;
	public GameObject bonus;
	bool flagDie = false;

	void Start () {
	}
	
	void OnCollisionEnter2D (Collision2D coll) {
				if (coll.gameObject.tag == "Player") {
						GetComponent<SpriteRenderer> ().sprite = null;
						GetComponent<Animator> ().SetBool ("die", true);
						boom.GetComponent<CFX_MyScript> ().play ();
						collider2D.enabled = false;
						GetComponent<SpriteRenderer> ().sprite = null;
						rigidbody2D.velocity = Vector2.zero;
						rigidbody2D.gravityScale = 0;
						rigidbody2D.angularVelocity = 0;
						GetComponent<SpriteRenderer> ().sprite = null;
						flagDie = true;
						rigidbody2D.velocity=Vector2.zero;
						createCoins ();
						Destroy (gameObject, 3.0f);
						Camera.main.GetComponent<Game> ().recountAlian (1);
				}
		}

	void createCoins(){
		Vector3 position = transform.position;
		// Coins spawn one unit up and one unit right of the enemy.
		position.y++;
		position.x++;
		// Random.Range is drawn again on each check, so the coin count is not one fixed pick from
		// 2 to 6.
		for (int i=0; i<Random.Range (2, 7); i++) {
			GameObject coin = Instantiate (bonus, position, new Quaternion (0, 0, 0, 0)) as GameObject;
			coin.rigidbody2D.AddForce (new Vector2 (Random.Range (0, 100), Random.Range (50, 100)));
		}
	}
	
	// Update is called once per frame
	void Update () {
				// Once dead, this keeps Update from overwriting the zeroed velocity.
				if (!flagDie) {
						rigidbody2D.velocity = new Vector2 (3, rigidbody2D.velocity.y);
				}
		}
}
