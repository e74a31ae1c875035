using UnityEngine;

public class EnemyScript : MonoBehaviour
{
	GameObject player;		//プレイヤー
	bool flagReload;		//攻撃のリロード
	Vector3 distanceVec3;	//プレイヤーとの距離
	public float hp = 50;	//HP
	Vector3 createPos = new Vector3();	//バレットの発射位置
	
	public GameObject enemyBullet;		//エネミーのバレット
	bool attacked;		//アタッキングフラグ
	float angle;		//プレイヤーに打つ近道
	bool flagFire;
	float randomAngular;	//ザコが死んだ時にくるくる回すランダム角度
	public ParticleSystem boom;	//ザコ合体時に出るパーティクル
	public GameObject alian;	//ザコが合体したエイリアン
	bool fireflag;
	bool flagDie;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");//プレイヤーを取得
		flagReload = true;	//リロードフラグ初期化
		attacked = false;	//アタックフラグ初期化
		randomAngular = Random.RandomRange (5, 15);	//ランダム角度
	}

	//攻撃
	void attack ()
	{
		if (flagReload && hp >0) {	//リロード時間が過ぎていたら
			GetComponent<Animator>().SetInteger("state", 1);	//アニメーションを切り替える
			// distanceVec3 points from the player to this enemy, so it is negated to aim at the
			// player. The aim is fixed here, and the shot fires 0.5 s later along that same angle.
			angle = Mathf.Atan2 (-distanceVec3.y, -distanceVec3.x);	//プレイヤーに向かう角度
			flagReload = false;		//リロードフラグをfalse
			// While flagReload is false, further calls do nothing, so the enemy fires at most one
			// shot every 5 seconds.
			Invoke ("reload", 5f);	//５秒後にリロードを可能にする。
			createPos = transform.position;		//自分のポジションを取得
			// The shot starts 1.5 units toward the player. For example, angle 0 gives x + 1.5.
			createPos.x += 1.5f * Mathf.Cos (angle);	//発射位置を設定
			createPos.y += 1.5f * Mathf.Sin (angle);	//発射位置を設定
			Invoke ("createBullet", 0.5f);	//0.5秒後にバレットクリエイトメソッドを実行
		}
	}

	//バレット作成
	void createBullet ()
	{
		GameObject go;	//ゲームオブジェクトを作る
		go = Instantiate (enemyBullet, createPos, new Quaternion (0, 0, 0, 0))as GameObject;	//ゲームオブジェクトを作成
		// Radians to degrees, so an angle of π/2 gives a rotation of 90.
		go.transform.rotation = Quaternion.Euler (0f, 0f, angle * 180 / Mathf.PI);//発射位置変更
		go.rigidbody2D.AddForce (new Vector2 (600 * Mathf.Cos (angle), 600 * Mathf.Sin (angle)));//AddForceメソッドで発射
		GetComponent<Animator>().SetInteger("state", 0);    //元のアニメーションに戻す	
	}

	//リロード
	void reload ()
	{
		flagReload = true;		//リロードを可能にする
	}

	//ダメージメソッド
	public void damage (float dmg)
	{
		hp -= dmg;	//HPを減らす
	}

	//コリジョン判定
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.tag == "Terrain" || coll.gameObject.tag == "Player") { //インスペクターで指定いたタグネームだったら
			// Turning off the collider stops later contacts from creating another zombie during
			// the 2-second delay before removal.
			collider2D.enabled = false;		//コライダーを無効にする
			CancelInvoke ("createBullet");	// A shot still pending would reset the death animation.
			GetComponent<Animator>().SetInteger("state", 2);  //アニメーションを消すアニメーションに移行
			GetComponent<SpriteRenderer>().sprite =null;//エネミーのスプライトを消す
			rigidbody2D.velocity = Vector2.zero;		//速度を0に
			rigidbody2D.gravityScale = 0;					//自由落下を防ぐ
			rigidbody2D.angularVelocity = 0;				//回転速度を防ぐ
			Instantiate (Resources.Load ("Components/zombi"), transform.position, new Quaternion (0, 0, 0, 0));//ゾンビを生成


			// Blocks falling, attacking and facing in FixedUpdate until the object is destroyed.
			flagDie = true;
			Destroy (gameObject, 2);//自分を削除
			
		}
	}

	void FixedUpdate ()
	{
		if (!flagDie) {
			// Any hp below 1, such as 0.5, counts as dead.
			if (hp < 1) {	//HPが０以下になったら
				rigidbody2D.gravityScale = 0.4f;	//重力を当てる
				rigidbody2D.angularVelocity = randomAngular;	//ランダムの角度でまわせる
			}

			//↓アタッキング
			distanceVec3 = transform.position - player.transform.position;	//プレイヤーとの距離を取得
			float distance = distanceVec3.magnitude;	//距離の大きさを取得
			if (renderer.IsVisibleFrom (Camera.main) && !attacked) {	//カメラに移っているかつアタックしていなかったら
				attacked = true;	//アタックフラグをtrue
			}
			if (attacked) {	//アタックフラグがtrueなら
				attack ();	//アタック
			}
			// Once the enemy has been on screen, it keeps attacking until the player is more than
			// 15 units away.
			if (distance > 15) {	//プレイヤーとの距離が15以上なら
				attacked = false; //アタックフラグをfalse
			}
			//↑
	
			//↓アニメーションの向き変更
		if (distanceVec3.x < 0) {	//ｘ方向が0以下なら
				GetComponent<MSprite> ().scaleX = -1;	//x方向を-1
				Debug.Log ("aaa");
		} else {
				GetComponent<MSprite> ().scaleX = 1;
		}
	}
	//↑
}
}
