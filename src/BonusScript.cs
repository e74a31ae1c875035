/*
 * Pickup with a random value that is flung on spawn and, when the player touches it, adds that
 * value to the profile score and destroys itself.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {
	int index;
	public bool column;
	public MLabel countLabel;
	private int count;

	void Start () {
		Camera.main.GetComponent<Game>().maxScore++; 
		// The integer upper bound is exclusive, so count is 1 to 5.
		count  = UnityEngine.Random.RandomRange(1,6);
		countLabel.text = count.ToString();
		rigidbody2D.AddForce(new Vector2(Random.RandomRange(0,500),Random.RandomRange(0,500)));
	}

	void Update () {
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
			Camera.main.GetComponent<Game>().recountScore(count);
			Destroy(this.gameObject);
		}

	}
}
