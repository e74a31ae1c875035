/*
 * Checks the game by sending text commands to Program and reading what it writes to the console
 * and what it leaves in the scene. run calls Program.start before its commands, while more
 * continues the running session, so a test can assert on one step's output alone and then inspect
 * objects with find, count and heading. round and kills only build command lists for them. Program
 * and Host keep static state, and the console writer is swapped on every call, so test
 * parallelization is turned off below.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh and drives it with the example's commands.
public class GameTests {
	// Screenshots go to a folder of the tests' own, emptied before each check.
	static GameTests() {
		// On Unix, .NET takes LocalApplicationData from XDG_DATA_HOME, so setting it here, before
		// anything reads persistentDataPath, puts that path inside a fresh temporary directory.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
	}

	/// <summary>
	/// Returns how many files act left directly in the data folder, or 0 if it never created that
	/// folder; subfolders are not counted.
	/// </summary>
	static int screenshots(Action act) {
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
		act();
		return Directory.Exists(Application.persistentDataPath) ? Directory.GetFiles(Application.persistentDataPath).Length : 0;
	}

	/// <summary>
	/// The console is redirected before Program.start, so the returned text also holds whatever
	/// start itself prints.
	/// </summary>
	static string run(params string[] commands) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.start();
		foreach (string c in commands) Program.run(c);
		return output.ToString();
	}

	/// <summary>
	/// Returns only what these commands print, which lets DoesNotContain checks ignore output from
	/// earlier steps.
	/// </summary>
	static string more(params string[] commands) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string c in commands) Program.run(c);
		return output.ToString();
	}

	/// <summary>
	/// For example, round(0, "show") gives "click PlayBtn", "click tile(Clone):0", "wait 0.2",
	/// "show".
	/// </summary>
	static string[] round(int level, params string[] commands) {
		return new[] { "click PlayBtn", "click tile(Clone):" + level, "wait 0.2" }.Concat(commands).ToArray();
	}

	/// <summary>
	/// For example, kills(2) gives "hit enemy(Clone):0 terrain", "hit car zombi(Clone):0", "hit
	/// enemy(Clone):1 terrain", "hit car zombi(Clone):1".
	/// </summary>
	static string[] kills(int count) {
		return Enumerable.Range(0, count).SelectMany(i => new[] { "hit enemy(Clone):" + i + " terrain", "hit car zombi(Clone):" + i }).ToArray();
	}

	/// <summary>
	/// Throws NullReferenceException when no active object has that name, because GameObject.Find
	/// then returns null.
	/// </summary>
	static T find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Only active objects are counted, and names must match exactly, including any "(Clone)"
	/// suffix.
	/// </summary>
	static int count(string name) {
		return Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name);
	}

	/// <summary>
	/// Velocity angle in degrees, from -180 to 180; a velocity of (1, 1) gives 45.
	/// </summary>
	static float heading(string name) {
		Vector2 v = GameObject.Find(name).rigidbody2D.velocity;
		return Mathf.Atan2(v.y, v.x) * 180 / Mathf.PI;
	}

	/// <summary>
	/// Read through MApplication.instance on every access instead of being kept, so it always
	/// follows the current instance.
	/// </summary>
	static MProfile profile {
		get { return MApplication.instance.profile; }
	}

	[Fact]
	public void mainMenu() {
		Assert.Contains("play: Music", run());
		Assert.Equal(new Vector3(0, 0, -10), GameObject.Find("Music").transform.position);
		// Returning to the menu must not start the music a second time.
		Assert.DoesNotContain("play: Music", more("click PlayBtn", "click BackBtn"));
		Assert.Contains("load: Settings", more("click SettingsBtn"));
		// The stub's Quit writes "quit" last, and it also sets Host.quit, which the next line
		// checks.
		Assert.EndsWith("quit\n", run("key Escape"));
		Assert.True(Host.quit);
	}

	[Fact]
	public void levelGrid() {
		string output = null;
		// The lambda fills output, and the return value checks that "show" saved exactly one
		// screenshot.
		Assert.Equal(1, screenshots(() => output = run("click PlayBtn", "show")));
		// The trailing "\n" keeps "label: 1" from matching inside "label: 10" through "label: 16".
		for (int i = 1; i <= 16; i++) Assert.Contains("label: " + i + "\n", output);
		Rect view = MApplication.instance.worldViewArea;
		float top = GameObject.Find("BackBtn").transform.position.y;
		// FindObjectsOfType returns Object[], so the cast is needed before reading transforms;
		// each tile must lie inside the view's width and below the back button.
		foreach (GameObject tile in Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name == "tile(Clone)")) {
			Assert.InRange(tile.transform.position.x, view.x, view.x + view.width);
			Assert.InRange(tile.transform.position.y, view.y, top);
			Assert.Equal(1.6f, tile.transform.localScale.x, 3);
		}
		Assert.Contains("play: DownSnd", more("down tile(Clone):0"));
		Assert.Contains("play: UpSnd\nload: Game", more("up tile(Clone):0"));
		// Escape and the back button are each checked from a fresh start, so neither depends on
		// the other.
		Assert.Contains("load: Menu", run("click PlayBtn", "key Escape"));
		Assert.Contains("load: Menu", run("click PlayBtn", "click BackBtn"));
	}

	[Fact]
	public void lockedTileIgnoresClicksAndTilePlaceGivesLevel() {
		// Index [1] keeps only what was printed after the Levels screen loaded, which is the
		// response to the locked tile; it throws if that marker is absent.
		Assert.DoesNotContain("play", run("click PlayBtn", "click tile(Clone):1").Split("load: Levels")[1]);
		profile.levels = 16;
		profile.setStars(6, 2);
		// Leaving and reopening the Levels screen makes the tiles show the new profile values, so
		// level 6 displays its two stars.
		more("click BackBtn", "click PlayBtn");
		Assert.Equal(2, count("star"));
		more("click tile(Clone):6");
		Assert.Equal(6, MApplication.instance.currentLevel);
	}

	[Fact]
	public void resizeLaysTilesOut() {
		run("click PlayBtn", "resize 720 720");
		// After a 720 by 720 resize, the first tile sits 1.25 units to the right of the view's
		// left edge.
		Assert.Equal(MApplication.instance.worldViewArea.x + 1.25f, GameObject.Find("tile(Clone)").transform.position.x, 3);
	}

	[Fact]
	public void roundSetup() {
		run();
		profile.levels = 2;
		string output = more(round(1, "show"));
		Assert.Equal(new Vector3(-40, -25, 0), GameObject.Find("startTerrain").transform.position);
		Assert.Equal(new Vector3(10, -25, 0), GameObject.Find("terrain").transform.position);
		Assert.Equal(new Vector3(160, -25, 0), GameObject.Find("finishTerrain").transform.position);
		Vector2[] edge = find<EdgeCollider2D>("terrain").points;
		// 601 points make 600 segments, and 600 / 39 is 15 by integer division, which matches both
		// the enemy count and the "0/15" label below.
		Assert.Equal(601, edge.Length);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(600 / 39, enemies.Length);
		// The terrain object sits at y = -25, so the first enemy is expected 6 units above the
		// edge point at index 39, in world space.
		Assert.Equal(edge[39].y - 25 + 6, enemies[0].transform.position.y, 3);
		Assert.Contains("LabelAlian: 0/15\n", output);
		Assert.Contains("LabelScore: x0\n", output);
		Assert.Contains("LabelTimer: Time Left:99:", output);
		Assert.Equal(new Color(1, 0, 0), find<tk2dTextMesh>("LabelAlian").color);
	}

	[Fact]
	public void clockAndCamera() {
		string output = run(round(0, "move car 5 2", "wait 1", "show"));
		Assert.Equal(new Vector3(5, 2, -10), Camera.main.transform.position);
		Assert.Equal(Camera.main.transform.position, GameObject.Find("Music").transform.position);
		Assert.Contains("LabelTimer: Time Left:48:", output);
		// Pressing Space during a round must save exactly one screenshot.
		Assert.Equal(1, screenshots(() => more("key Space")));
		Assert.Contains("FinishLabel: You lose\n", more(kills(4).Concat(new[] { "wait 50", "show" }).ToArray()));
	}

	[Fact]
	public void pause() {
		// The timer text is taken while paused, so the check after "wait 2" shows that the clock
		// stands still with timeScale at 0.
		string output = run(round(0, "click PauseBtn", "show")), timer = find<tk2dTextMesh>("LabelTimer").text;
		Assert.Contains("timeScale: 0\npause: true", output);
		Assert.Contains("PauseLabel: Pause", output);
		more("wait 2");
		Assert.Equal(timer, find<tk2dTextMesh>("LabelTimer").text);
		Assert.Equal(0.5f, find<MSprite>("PauseBack").alpha);
		Assert.Contains("timeScale: 1\npause: false", more("click ResumeBtn", "show"));
		// GameObject.Find skips inactive objects, so this passes whether the pause popup was
		// destroyed or only hidden.
		Assert.Null(GameObject.Find("Pause"));
		// Escape toggles pause: the first press pauses and the second resumes.
		Assert.Contains("pause: true", more("key Escape", "show"));
		Assert.Contains("pause: false", more("key Escape", "show"));
		Assert.Contains("load: Game", more("click PauseBtn", "click ReplayBtn"));
		Assert.Contains("load: Menu", more("click PauseBtn", "click MenuBtn"));
	}

	[Fact]
	public void finish() {
		string output = run(round(0, kills(4).Concat(new[] { "wait 26", "hit car finish", "hit car finish", "show" }).ToArray()));
		// Splitting on the marker and skipping the first piece leaves one piece per occurrence, so
		// Single asserts that the ad showed exactly once.
		Assert.Single(output.Split("ad: interstitial shows").Skip(1));
		Assert.Contains("FinishLabel: You win!", output);
		Assert.Contains("profile: levels=2 score=", output);
		Assert.Contains("stars=2,0", output);
		// The star objects appear only after a delay: none at first, one after another 1.1 s.
		Assert.Equal(0, count("star"));
		more("wait 1.1");
		Assert.Equal(1, count("star"));
		Assert.Contains("play: flash", more("wait 1"));
		Assert.Contains("timeScale: 0", more("wait 1", "show"));
		Assert.Contains("timeScale: 1", more("click ResumeBtn", "show"));
		Assert.Contains("scene: Levels", more("show"));
	}

	[Fact]
	public void finishRules() {
		// Too few kills: red lose text, no ad before 15 s, nothing saved or unlocked.
		string output = run(round(0, "hit car finish", "show"));
		Assert.DoesNotContain("ad: interstitial", output);
		// "\\n" in this literal is a backslash followed by n, so the label must hold those two
		// characters, not a line break.
		Assert.Contains("FinishLabel: You lose \\n Kill More Enemy!!", output);
		Assert.Equal(new Color(1, 0, 0), find<tk2dTextMesh>("FinishLabel").color);
		Assert.Contains("profile: levels=1 score=0 stars=0,0", output);
		// Finishing an earlier level keeps later ones open; the popup's menu opens Menu.
		profile.levels = 5;
		more("key Escape");
		more(round(0, kills(4).Concat(new[] { "wait 45", "hit car finish" }).ToArray()));
		Assert.Equal(5, profile.levels);
		Assert.Equal(0, profile.getStars(0));
		Assert.Contains("load: Menu", more("click MenuBtn"));
	}

	[Fact]
	public void weapons() {
		run(round(0, "down GunBtn", "wait 0.35"));
		Assert.Equal(3, count("bullet(Clone)"));
		// The 3 is the number of decimal places used for the comparison.
		Assert.Equal(10, GameObject.Find("bullet(Clone)").transform.rotation.eulerAngles.z, 3);
		more("cancel GunBtn", "wait 0.3");
		Assert.Equal(3, count("bullet(Clone)"));
		more("click RocketBtn");
		Assert.Equal(2, find<Animator>("gunsController").GetInteger("state"));
		Assert.Equal(45, GameObject.Find("rocket(Clone)").transform.rotation.eulerAngles.z, 3);
		more("wait 3.1", "click RocketBtn");
		Assert.Equal(0, count("rocket(Clone)"));
		// On a tilted car shots fly where they point, and a quick release and press keeps one chain.
		find<MSprite>("car").rotation = 20;
		more("wait 7", "click RocketBtn");
		Assert.Equal(1, count("rocket(Clone)"));
		Assert.Equal(65, heading("rocket(Clone)"), 1);
		Assert.Equal(7.2f, Camera.main.orthographicSize, 1);
		// Quick release and press: still three bullets after 0.35 s, which shows the first chain
		// of shots was not restarted.
		more("down GunBtn", "up GunBtn", "down GunBtn", "wait 0.35");
		Assert.Equal(3, count("bullet(Clone)"));
		Assert.Equal(30, heading("bullet(Clone)"), 1);
	}

	[Fact]
	public void gunStaysWithinBounds() {
		run(round(0, "down GunUpBtn", "wait 1"));
		Assert.Equal(28.3f, find<MSprite>("gun").rotation, 2);
		more("up GunUpBtn", "down GunDownBtn", "wait 2");
		// The gun angle must stop at 0 when turned down and at 90 when turned up, even when the
		// button is held longer than needed.
		Assert.InRange(find<MSprite>("gun").rotation, 0, 1);
		more("up GunDownBtn", "down GunUpBtn", "wait 6");
		Assert.InRange(find<MSprite>("gun").rotation, 89, 90);
	}

	[Fact]
	public void damageAndLosing() {
		run(round(0, "move car 8 3", "move car 15 4", "wait 1", "hit enemyBullet(Clone) car"));
		Assert.Equal(0.75f, GameObject.Find("bar").transform.localScale.x);
		Assert.Null(GameObject.Find("enemyBullet(Clone)"));
		// The hits are 5 s apart, and two more here do not yet end the round.
		Assert.DoesNotContain("FinishLabel", more("wait 5", "hit car enemyBullet(Clone)", "wait 5", "hit car enemyBullet(Clone)", "show"));
		Assert.Contains("FinishLabel", more("wait 5", "hit car enemyBullet(Clone)", "show"));
		Assert.Equal(0.25f, GameObject.Find("bar").transform.localScale.x);
		Assert.Contains("FinishLabel", run(round(0, "move backWheel 3 0", "show")));
		Assert.Contains("FinishLabel", run(round(0, "move car 40 1", "show")));
		Assert.DoesNotContain("FinishLabel", run(round(0, "move car 8 1", "show")));
	}

	[Fact]
	public void enemies() {
		run(round(0, "move car 8 3", "move car 15 4", "wait 0.05"));
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal(1, enemy.GetComponent<Animator>().GetInteger("state"));
		more("wait 0.5");
		Transform shot = GameObject.Find("enemyBullet(Clone)").transform;
		Vector3 aim = new Vector3(15, 4, 1) - enemy.transform.position;
		Assert.InRange((shot.position - enemy.transform.position).magnitude, 1.5f, 2);
		// The +360 expects Atan2 to give a negative angle for this aim, while the shot's
		// eulerAngles.z lies between 0 and 360.
		Assert.Equal(Mathf.Atan2(aim.y, aim.x) * 180 / Mathf.PI + 360, shot.rotation.eulerAngles.z, 1);
		more("wait 4");
		Assert.Equal(1, count("enemyBullet(Clone)"));
		more("wait 1.2", "move car 5 0", "wait 6");
		Assert.Equal(2, count("enemyBullet(Clone)"));
		more("move car 12 4", "move car 22 4");
		// Once the car has moved past the enemy, the enemy flips to face it through a negative x
		// scale.
		Assert.Equal(-1, enemy.transform.localScale.x);
		more("click RocketBtn", "hit rocket(Clone) enemy(Clone)", "wait 1");
		Assert.Equal(0.4f, enemy.rigidbody2D.gravityScale);
		Assert.NotEqual(0, enemy.transform.rotation.eulerAngles.z);
		more("hit enemy(Clone) terrain", "hit enemy(Clone) car");
		Assert.Equal(1, count("zombi(Clone)"));
		more("wait 2.1");
		Assert.Equal(8, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void aliens() {
		string output = run(round(0, "hit enemy(Clone) terrain", "wait 1"));
		GameObject alien = GameObject.Find("zombi(Clone)");
		Assert.Equal(3, alien.rigidbody2D.velocity.x);
		output = more("hit car zombi(Clone)", "hit car zombi(Clone)", "show");
		Assert.Contains("play: boom", output);
		Assert.Equal("popup", alien.transform.GetChild(0).renderer.sortingLayerName);
		Assert.Equal(Vector2.zero, alien.rigidbody2D.velocity);
		// The number of coins dropped by one kill varies, so only a range is checked.
		Assert.InRange(count("coin(Clone)"), 2, 6);
		Assert.Contains("LabelAlian: 1/9", output);
		Assert.Equal(new Color(0.75f, 0.25f, 0), find<tk2dTextMesh>("LabelAlian").color);
		more("wait 3");
		Assert.Null(GameObject.Find("zombi(Clone)"));
	}

	[Fact]
	public void coins() {
		run(round(0, kills(1)));
		int value = int.Parse(find<tk2dTextMesh>("value").text), coins = count("coin(Clone)");
		Assert.InRange(value, 1, 5);
		// maxScore must equal the number of coins spawned by the one kill.
		Assert.Equal(coins, Camera.main.GetComponent<Game>().maxScore);
		Assert.Contains("LabelScore: x" + value + "\n", more("hit car coin(Clone)", "show"));
		Assert.Equal(value, profile.score);
		// Picking up a coin removes just that coin.
		Assert.Equal(coins - 1, count("coin(Clone)"));
	}
}
