using UnityEngine;

// On the car's bullets and rockets and on the enemies' bullets.
public class BulletScript : MonoBehaviour {
	public float damage;

	void OnCollisionEnter2D(Collision2D coll) {
		EnemyScript enemy = coll.gameObject.GetComponent<EnemyScript>();
		if (enemy != null) {
			enemy.damage(damage);
		}
		PlayerScript player = coll.gameObject.GetComponent<PlayerScript>();
		if (player != null) {
			player.dmg(damage);
		}
		Destroy(gameObject);
	}
}
