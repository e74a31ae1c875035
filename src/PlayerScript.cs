/*
 * Player vehicle control: Start places it and wires on-screen buttons that set firing and gun-turn
 * state, which Update and timed Invoke chains act on. The automatic gun fires while held and the
 * rocket once per click. The level fails when hp runs out, the vehicle stalls with its wheels
 * reversed, or its renderer is not visible from the main camera.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	public float hp = 1;
	public static float speed = 0;
	float timer;
	public MButton rkctbtn, avtomatBtn;
	public GameObject  avtomatBullet, createBulletPos;
	public GameObject rocketBullet, createRocketPos;
	public MSlider  hpbar;
	public MButton rotateBtn1, rotateBtn2;
	public GameObject gun, rpg, gunsController;
	bool flagAvtomatAttack;
	/// <summary>
	/// Turn direction for the gun: -1, 0 or 1, set while a rotate button is held.
	/// </summary>
	int rotate;
	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (0, 1, 1);
		speed = 0;
		hpbar.value = hp;
		initBtn ();
		}
	void initBtn(){
	avtomatBtn.onClick = delegate(MButton a) {
			flagAvtomatAttack = false;
		};
		avtomatBtn.onDown = delegate(MButton a) {
			flagAvtomatAttack = true;
			// The first shot fires 0.1 s after press. createAvtomatBullet then re-invokes itself
			// every 0.1 s until release or cancel clears the flag. A chain left from a quick
			// release is cancelled, so only one runs.
			CancelInvoke ("createAvtomatBullet");
			Invoke ("createAvtomatBullet", 0.1f);
			
		};
		avtomatBtn.onCancel = delegate(MButton a) {
			flagAvtomatAttack=false;
			
		};
		rkctbtn.onClick = delegate(MButton a) {
			 createRocket ();
			rkctbtn.enableBtnOnSec (10);
		};
		
		
		rotateBtn1.onDown = delegate(MButton a) {
			rotate = -1;
		};
		rotateBtn1.onCancel = delegate(MButton a) {
			rotate = 0;
		};
		rotateBtn1.onClick = delegate(MButton a) {
			rotate = 0;
		};
		rotateBtn2.onDown = delegate(MButton a) {
			rotate = 1;
		};
		rotateBtn2.onCancel = delegate(MButton a) {
			rotate = 0;
		};
		rotateBtn2.onClick = delegate(MButton a) {
			rotate = 0;
		};
	}
	void createRocket(){
		// Animator state 2 for the rocket; returnGunsToIdle sets 0 after the same 3 s the rocket
		// lives.
		gunsController.GetComponent<Animator>().SetInteger("state",2);
		GameObject bull= Instantiate (rocketBullet, createRocketPos.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
		bull.GetComponent<MSprite> ().rotation = GetComponent<MSprite> ().rotation + rpg.GetComponent<MSprite> ().rotation;
		// Degrees to radians, along the rocket's own rotation (car tilt plus launcher): 90° gives
		// angle = π/2 and a force of (0, 500).
		float angle = bull.GetComponent<MSprite> ().rotation/180*Mathf.PI;
		int force = 500;
		bull.rigidbody2D.AddForce (new Vector2 (force*Mathf.Cos (angle),force*Mathf.Sin (angle)));
		Destroy (bull, 3);
		Invoke("returnGunsToIdle",3);
	
	}
	void returnGunsToIdle(){
		gunsController.GetComponent<Animator>().SetInteger("state",0);
	}
	void createAvtomatBullet(){
		// State 1 is set on every tick, including the last; the else branch then returns it to 0
		// and ends the chain.
		gunsController.GetComponent<Animator>().SetInteger("state",1);
	if (flagAvtomatAttack) {
			GameObject bull= Instantiate (avtomatBullet, createBulletPos.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
		bull.GetComponent<MSprite> ().rotation = GetComponent<MSprite> ().rotation + gun.GetComponent<MSprite> ().rotation;
		float angle = bull.GetComponent<MSprite> ().rotation/180*Mathf.PI;
		int force = 1000;
		bull.rigidbody2D.AddForce (new Vector2 (force*Mathf.Cos (angle),force*Mathf.Sin (angle)));
		Invoke ("createAvtomatBullet", 0.1f);
			Destroy (bull, 3);
		}else {
			gunsController.GetComponent<Animator>().SetInteger("state",0);
		}
		
	}
	public void dmg(float damage){
		hp -= damage;
		// At zero or below the level fails and the bar is not updated.
		if (hp <= 0) {
			Camera.main.GetComponent<Game>().Complete (false,0);
			return;
		}
		hpbar.value = hp;
	}
	private void rotateGun(){
		Debug.Log (rpg.transform.localRotation.eulerAngles.z);
		// eulerAngles.z is reported in 0..360, so the gun turns only while its local angle plus
		// rotate stays within 0..90; at 90 with rotate 1 the sum 91 blocks the turn.
		if (gun.transform.localRotation.eulerAngles.z+rotate >=0) {
			if(gun.transform.localRotation.eulerAngles.z+rotate <=90)
			gun.GetComponent<MSprite> ().rotation += rotate*0.3f;
		}

	}
	// Update is called once per frame
	void Update () {

		// Skipped while time is frozen, as after the finish popup's star reveal.
		if (Time.timeScale != 0) {
						if (rotate != 0) {
								rotateGun ();
						}
				if (Camera.main.orthographicSize < 7.2) {
						// Zooms out half a unit per second until the size reaches 7.2.
						Camera.main.orthographicSize += Time.deltaTime / 2;				
				}
						if (Mathf.Abs (rigidbody2D.velocity.x) < 1f) {
								// Moving slower than 1 unit/s with the back wheel right of the
								// front wheel fails the level.
								if (GameObject.Find ("backWheel").transform.position.x >
					GameObject.Find ("frontWheel").transform.position.x) {
										Camera.main.GetComponent<Game> ().Complete (false, 0);
								}
						}
			if(!renderer.IsVisibleFrom( Camera.main )){
				Camera.main.GetComponent<Game> ().Complete (false, 0);
			}
		}
	}
}
