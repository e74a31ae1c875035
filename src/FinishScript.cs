using UnityEngine;

public class FinishScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only the Player-tagged object ends the run here, and a finish always awards three stars.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			Camera.main.GetComponent<Game>().Complete(true, 3);
		}
	}
}
