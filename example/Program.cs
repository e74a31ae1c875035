// The host's part and the program's start. It builds the scenes in code, as the Unity editor would have
// laid them out: the objects, names, tags and prefabs that the scripts look up, their public fields wired as
// the inspector would. Then it reads commands, one a line, from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Sets up the engine and the menu, then runs one command per input line until Host.quit is set
	/// or input ends.
	/// </summary>
	public static void Main() {
		start();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			run(line);
		}
	}

	public static void start() {
		// With the invariant culture, float.Parse on commands and the printed numbers always use a
		// dot as the decimal point, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The reset comes first because it clears the object list, so anything made before it
		// would be lost.
		Host.reset();
		GameObject app = make("MApplication");
		app.AddComponent<MApplication>();
		// DontDestroyOnLoad keeps this object through scene loads, and Host.frame destroys only
		// root objects that are not kept.
		Object.DontDestroyOnLoad(app);
		GameObject music = make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MMusic>();
		Object.DontDestroyOnLoad(music);
		// Each builder runs when its scene loads, after the old root objects are destroyed and
		// before the new objects are woken.
		Host.scene("Menu", menu);
		Host.scene("Levels", levels);
		Host.scene("Game", game);
		Application.LoadLevel("Menu");
		// One frame lets the requested scene load before the first command runs.
		Host.frame();
	}

	public static void run(string line) {
		// Words are split on spaces with empty entries dropped, so extra spaces do no harm and a
		// blank line does nothing.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w[0]) {
				case "": break;
				// A click is a press and then a release, each followed by one frame, so it takes
				// two frames.
				case "click": pointer(w[1], "OnMouseDown", "OnMouseUpAsButton"); break;
				case "down": pointer(w[1], "OnMouseDown"); break;
				case "up": pointer(w[1], "OnMouseUpAsButton"); break;
				case "cancel": pointer(w[1], "OnMouseExit"); break;
				// Enum.Parse takes a KeyCode name such as Escape; an unknown name throws
				// ArgumentException, which is reported as a bad command.
				case "key": Host.press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
				case "wait":
					// Seconds become frames at 60 per second, rounded: wait 0.5 runs 30 frames,
					// wait 0.01 runs 1, and a zero or negative time runs none; the loop stops
					// early once quit is set.
					for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0 && !Host.quit; i--) Host.frame();
					break;
				case "hit":
					GameObject a = find(w[1]), b = find(w[2]);
					// The contact is reported only when both objects exist, but the frame runs
					// either way.
					if (a != null && b != null) Host.hit(a, b);
					Host.frame();
					break;
				case "move":
					GameObject g = find(w[1]);
					// Sets the world position and keeps the object's z.
					if (g != null) g.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), g.transform.position.z);
					Host.frame();
					break;
				case "resize":
					Host.resize(int.Parse(w[1]), int.Parse(w[2]));
					Host.frame();
					break;
				case "show": show(); break;
				case "find":
					foreach (GameObject o in named(w[1])) {
						Vector3 p = o.transform.position, s = o.transform.localScale;
						Animator anim = o.GetComponent<Animator>();
						// Prints every match; when the object has an animator, its state parameter
						// is added, and an unset state reads 0.
						Console.WriteLine($"{o.name}: position ({p.x:0.##}, {p.y:0.##}, {p.z:0.##}) scale ({s.x:0.##}, {s.y:0.##}) rotation {o.transform.rotation.eulerAngles.z:0.##}"
							+ (anim != null ? " state " + anim.GetInteger("state") : ""));
					}
					break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine("bad command: " + line);
		}
	}

	static void show() {
		MApplication app = MApplication.instance;
		Console.WriteLine("scene: " + Application.loadedLevelName);
		Console.WriteLine("timeScale: " + Time.timeScale);
		Console.WriteLine("pause: " + app.pause.ToString().ToLower());
		Console.WriteLine("level: " + app.currentLevel);
		// Stars are listed for levels 0 to 15 in order; a level with nothing recorded shows 0.
		Console.WriteLine($"profile: levels={app.profile.levels} score={app.profile.score} stars={string.Join(",", Enumerable.Range(0, 16).Select(app.profile.getStars))}");
		foreach (tk2dTextMesh t in Object.FindObjectsOfType(typeof(tk2dTextMesh))) {
			// Newlines are escaped so each text stays on one output line.
			Console.WriteLine(t.gameObject.name + ": " + t.text.Replace("\n", "\\n"));
		}
	}

	// NAME, or NAME:N for the N-th (from 0) active object of that name.
	static IEnumerable<GameObject> named(string name) {
		// LastIndexOf lets a name contain colons. colon > 0 keeps a leading colon as part of the
		// name, and a suffix that is not a number leaves the whole string as the name. Example:
		// star:2 gives the third object named star, or nothing when there are fewer than three.
		int colon = name.LastIndexOf(':'), n;
		IEnumerable<GameObject> all = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>();
		if (colon > 0 && int.TryParse(name.Substring(colon + 1), out n)) {
			return all.Where(o => o.name == name.Substring(0, colon)).Skip(n).Take(1);
		}
		return all.Where(o => o.name == name);
	}

	static GameObject find(string name) {
		// Returns the first match, or null after printing the missing name; callers skip their
		// action on null.
		GameObject g = named(name).FirstOrDefault();
		if (g == null) Console.WriteLine("no object: " + name);
		return g;
	}

	static void pointer(string name, params string[] messages) {
		GameObject g = find(name);
		foreach (string message in messages) {
			if (g != null) Host.send(g, message);
			// A frame runs after each message even when the object is missing, so a command takes
			// the same number of frames either way.
			Host.frame();
		}
	}

	// Building blocks. Positions are local to the parent; a sprite is one unit before its scale.
	static GameObject make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		// The parent is set before the local position, so x and y are relative to it; a null
		// parent leaves a root object.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static GameObject sprite(string name, float x, float y, GameObject parent = null, float scaleX = 1, float scaleY = 1) {
		GameObject g = make(name, x, y, parent);
		g.AddComponent<SpriteRenderer>();
		g.transform.localScale = new Vector3(scaleX, scaleY, 1);
		return g;
	}

	static T button<T>(string name, float x, float y, GameObject parent = null, float scaleX = 1, float scaleY = 1) where T : MButton, new() {
		GameObject g = sprite(name, x, y, parent, scaleX, scaleY);
		g.AddComponent<BoxCollider2D>();
		// Returns the added button script so that callers can wire its fields directly.
		return g.AddComponent<T>();
	}

	static MButton button(string name, float x, float y, GameObject parent = null) {
		return button<MButton>(name, x, y, parent);
	}

	static tk2dTextMesh text(string name, float x, float y, GameObject parent = null) {
		return make(name, x, y, parent).AddComponent<tk2dTextMesh>();
	}

	static GameObject camera() {
		// Camera.main finds the camera by this MainCamera tag.
		GameObject g = make("Camera", 0, 0, null, "MainCamera");
		g.transform.position = new Vector3(0, 0, -10);
		g.AddComponent<Camera>();
		return g;
	}

	// The car, aliens and coins would rest on the ground, which holds nothing up here: no gravity for them.
	static GameObject body(string name, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject g = sprite(name, x, y);
		// The tag is set here because sprite goes through make with its default tag.
		g.tag = tag;
		g.AddComponent<BoxCollider2D>();
		g.AddComponent<Rigidbody2D>().gravityScale = 0;
		return g;
	}

	static void sound(string name) {
		GameObject g = make(name);
		// Scenes find the sound by its object's name, through GameObject.Find.
		g.AddComponent<AudioSource>();
		g.AddComponent<MSound>();
	}

	static GameObject effect(string name, float x, float y, GameObject parent) {
		GameObject g = make(name, x, y, parent);
		g.AddComponent<Renderer>();
		g.AddComponent<ParticleSystem>();
		g.AddComponent<CFX_MyScript>();
		// Each effect gets a child named spark with its own particle system.
		GameObject spark = make("spark", 0, 0, g);
		spark.AddComponent<Renderer>();
		spark.AddComponent<ParticleSystem>();
		return g;
	}

	static GameObject projectile(string name, float damage) {
		GameObject g = body(name);
		g.AddComponent<MSprite>();
		g.AddComponent<BulletScript>().damage = damage;
		// As a prefab, the projectile leaves the scene's object list and is only cloned, carrying
		// the damage each caller gives it.
		Host.prefab(g);
		return g;
	}

	// The pause and finish popups share their parts.
	static GameObject popup<T>(string name) where T : MonoBehaviour, new() {
		GameObject g = make(name);
		// dynamic lets MPause and MFinish share this setup through their field names; a missing
		// field fails only at run time.
		dynamic p = g.AddComponent<T>();
		p.back = sprite(name + "Back", 0, 0, g, 8, 5);
		p.back.AddComponent<MSprite>();
		p.label = text(name + "Label", 0, 1, g);
		p.menuBtn = button("MenuBtn", -2, -1, g);
		p.resumeBtn = button("ResumeBtn", 0, -1, g);
		p.replayBtn = button("ReplayBtn", 2, -1, g);
		g.SetActive(false);
		return g;
	}

	static GameObject terrain(string name) {
		GameObject g = make(name, 0, 0, null, "Terrain");
		g.AddComponent<TerrainEditor2D>();
		// TerrainEditor2D hands its edge to this EdgeCollider2D, so a terrain needs both.
		g.AddComponent<EdgeCollider2D>();
		return g;
	}

	static void menu() {
		camera().AddComponent<Menu>();
		button("PlayBtn", 0, 1);
		button("SettingsBtn", 0, -1);
	}

	static void levels() {
		Levels scene = camera().AddComponent<Levels>();
		button<MButton>("BackBtn", -7, 4.4f, null, 1.5f, 0.8f);
		sprite("Back", 0, 0).AddComponent<MSprite>();
		// The tile is the template for the level grid: its three stars sit half a unit apart, at x
		// -0.5, 0 and 0.5, and start hidden.
		MLevelButton tile = button<MLevelButton>("tile", 0, 0, null, 2, 2);
		tile.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			tile.stars[i] = sprite("star", 0.5f * i - 0.5f, -0.6f, tile.gameObject, 0.4f, 0.4f);
			tile.stars[i].SetActive(false);
		}
		text("label", 0, 0, tile.gameObject);
		scene.tile = tile.gameObject;
		sound("UpSnd");
		sound("DownSnd");
	}

	static void game() {
		GameObject coin = body("coin");
		BonusScript bonus = coin.AddComponent<BonusScript>();
		GameObject value = make("value", 0, 0, coin);
		value.AddComponent<tk2dTextMesh>();
		bonus.countLabel = value.AddComponent<MLabel>();
		Host.prefab(coin);
		GameObject zombi = body("zombi");
		zombi.AddComponent<Animator>();
		AlianScript alien = zombi.AddComponent<AlianScript>();
		alien.bonus = coin;
		alien.boom = effect("boom", 0, 0, zombi);
		// The zombi is also registered under a resource path, so it can be looked up by that path
		// as well as cloned.
		Host.prefab(zombi, "Components/zombi");
		GameObject enemy = body("enemy", 0, 0, "Enemy");
		enemy.AddComponent<MSprite>();
		enemy.AddComponent<Animator>();
		// The enemy's bullet deals 0.25 per hit, against 10 and 50 for the car's bullet and rocket
		// below.
		enemy.AddComponent<EnemyScript>().enemyBullet = projectile("enemyBullet", 0.25f);
		Host.prefab(enemy);

		// The car comes first, so that it checks whether it is in view before the camera follows it.
		GameObject car = body("car", 0, 1, "Player");
		car.transform.localScale = new Vector3(2, 1, 1);
		car.AddComponent<MSprite>();
		PlayerScript player = car.AddComponent<PlayerScript>();
		make("backWheel", -1, -0.5f, car);
		make("frontWheel", 1, -0.5f, car);
		player.gun = sprite("gun", 0.5f, 0.7f, car);
		player.gun.AddComponent<MSprite>().rotation = 10;
		player.rpg = sprite("rpg", -0.5f, 0.7f, car);
		player.rpg.AddComponent<MSprite>().rotation = 45;
		player.gunsController = make("gunsController", 0, 0.7f, car);
		player.gunsController.AddComponent<Animator>();
		player.createBulletPos = make("createBulletPos", 1.2f, 0.9f, car);
		player.createRocketPos = make("createRocketPos", -0.2f, 1.2f, car);
		player.avtomatBullet = projectile("bullet", 10);
		player.rocketBullet = projectile("rocket", 50);
		player.avtomatBtn = button("GunBtn", 6, -3);
		player.rkctbtn = button("RocketBtn", 7.5f, -3);
		player.rotateBtn1 = button("GunDownBtn", -7, -3);
		player.rotateBtn2 = button("GunUpBtn", -7, -1.5f);
		player.hpbar = make("HpBar", -6, 4).AddComponent<MSlider>();
		player.hpbar.bar = make("bar", 0, 0, player.hpbar.gameObject).transform;

		Game round = camera().AddComponent<Game>();
		round.player = car;
		round.cars = new[] { car };
		round.labelTimer = text("LabelTimer", 0, 4);
		text("LabelAlian", -3, 4);
		text("LabelScore", 3, 4);
		button("PauseBtn", 7, 4);
		round.pause = popup<MPause>("Pause");
		round.finish = popup<MFinish>("Finish");
		MFinish finish = round.finish.GetComponent<MFinish>();
		finish.fillStars = new GameObject[3];
		finish.flashs = new CFX_MyScript[3];
		for (int i = 0; i < 3; i++) {
			// The three stars sit at x -1, 0 and 1, hidden, each with a flash effect at the same
			// place.
			finish.fillStars[i] = sprite("star", i - 1, 2, round.finish);
			finish.fillStars[i].SetActive(false);
			finish.flashs[i] = effect("flash", i - 1, 2, round.finish).GetComponent<CFX_MyScript>();
		}

		terrain("startTerrain").AddComponent<MyTerrainScript>();
		GameObject end = terrain("finishTerrain");
		// Only the finish terrain is flagged, and it carries the finish flag as a child at 40, 26
		// relative to it.
		end.AddComponent<MyTerrainScript>().flagFinishTerrain = true;
		GameObject flag = make("finish", 40, 26, end);
		flag.AddComponent<BoxCollider2D>();
		flag.AddComponent<FinishScript>();
		// The hill generator gets the enemy and coin prefabs along with the finish objects.
		TerrainRandomScript hills = terrain("terrain").AddComponent<TerrainRandomScript>();
		hills.enemy = enemy;
		hills.bonus = coin;
		hills.finish = flag;
		hills.finishTerrain = end;
		make("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
	}
}
