/*
 * Runs one level from the main camera: the camera follows the first car, a countdown ends the
 * round, and kills and pickups are tallied into on-screen labels. Objects tagged Enemy are counted
 * 0.1 s after start, and half of them must be killed to win. Complete acts only once, guarded by
 * flagComplete: it pauses the app, may show an interstitial, derives stars from the remaining
 * time, and writes stars and unlocked levels to the profile.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game:MScene {
	public GameObject pause;
	public GameObject finish;
	public GameObject player;
	public float speedX;
	public tk2dTextMesh labelTimer;
	public MLabel labelLive;
	private float time;
	private float startTime;
	public float timeToFinish = 40;
	public int maxScore;
	public int score;
	Dictionary<int,string> mapForTouch;
	int fireFingerId;
	public GameObject[] cars;
	private float lastTime;
	private Vector3 cameraVelocity;
	
	protected override void InitGui() {
		base.InitGui();
	}
	
	void Start() {
		startTime = Time.time;
		mapForTouch = new Dictionary<int, string>();
		HidePause();	
		getButton("PauseBtn").onClick = delegate(MButton a) {
			ShowPause();	
		};
		speedX = 0f;
		// Level 0 gets 50 s, level 2 gets 150 s.
		timeToFinish = 50+50*MApplication.instance.currentLevel;
		pause.active = false;
		finish.active = false;
		Invoke("countEnemies",0.1f);
		Invoke("showAdToTrue",15);
		GameObject.Find("LabelAlian").GetComponent<tk2dTextMesh>().color = Color.red;
	}
	bool flagShowAd;
	void showAdToTrue(){
		flagShowAd = true;
	}
	void countEnemies(){
		maxAlien = GameObject.FindGameObjectsWithTag("Enemy").Length;
		// Integer division happens before widening to float, so 7 enemies need 3 kills.
		needAlienToFinish = maxAlien/2;
		recountAlian(0);
	}
	public static void screenShoote(){
		Application.CaptureScreenshot(Application.persistentDataPath+"/screen"+Random.Range(0,11111)+".png");
	}
	public void ShowPause() {
		MApplication.instance.pause = true;
		pause.active = true;
	}
	public void HidePause() {
		MApplication.instance.pause = false;
		pause.active = false;
	}
	public void RetryClick() {
		Application.LoadLevel("Game");
	}
	public void MenuClick() {
		Application.LoadLevel("Menu");
	}
	public void NextClick() {
		Application.LoadLevel("Menu");
	}
	private void ShowFinish(string text) {
		finish.active = true;
		finish.GetComponentInChildren<MFinish>().label.text = text;
	}
	private bool flagComplete;
	public void Complete(bool complete, int stars) {
		if (!flagComplete) {
			MApplication.instance.pause = true;
			// flagShowAd is set 15 s after start, so rounds finished sooner show no ad.
			if (flagShowAd){
				if (GameObject.Find("AdmobVNTISInterstitialObject")!=null){
					GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
				}
			}
			// lastTime holds remaining seconds times ten, so this is 3 minus timeToFinish over
			// twice the remaining seconds: with 100 s total, 60 s left gives 0.83, truncated to 0,
			// so 3 stars; 30 s left gives 1.67, so 2 stars; 10 s left gives 5, so -2, clamped to
			// 0.
			stars = 3 - (int)(timeToFinish/2/(lastTime/10));
			if (stars<0){stars = 0;}
			if (stars>3){stars = 3;}
			Time.timeScale = 1f;
			// Too few kills shows a loss even when complete is true.
			if (score<needAlienToFinish){
				ShowFinish(Localization.getText("You lose \n Kill More Enemy!!"));
				finish.GetComponentInChildren<MFinish>().label.color = Color.red;
			}else{
				if (complete){
					finish.GetComponent<MFinish>().showStar(stars);
					MApplication.instance.profile.setStars(MApplication.instance.currentLevel,stars);
					// levels counts open levels while currentLevel is zero-based, so finishing
					// index 2 opens 4 levels, making index 3 playable.
					MApplication.instance.profile.levels = Mathf.Max(MApplication.instance.profile.levels, MApplication.instance.currentLevel +2);
				}
				ShowFinish(Localization.getText(complete ? "win" : "lose"));
			}
			flagComplete = true;
		}
	}

	private float labelRed =1f;
	private int maxAlien;
	private float needAlienToFinish;
	private float labelGreen ;
	public void recountScore(int count){
		MApplication.instance.profile.score += count;
		// Goes to the saved profile total; the score field here counts kills instead.
		GameObject.Find("LabelScore").GetComponent<tk2dTextMesh>().text = "x"+MApplication.instance.profile.score.ToString();	
	}
	public void recountAlian(int count){
		score += count;
		if (count!=0){
			// Each kill moves the label colour one step from red to green, reaching full green at
			// needAlienToFinish kills; 4 needed gives steps of 0.25.
			labelRed -= 1f/needAlienToFinish;
			if (labelRed<0){labelRed = 0;}
			labelGreen +=1f/needAlienToFinish;
			if (labelGreen>1){labelGreen = 1;}
		}
		GameObject.Find("LabelAlian").GetComponent<tk2dTextMesh>().color = new Color(labelRed,labelGreen,0);
		GameObject.Find("LabelAlian").GetComponent<tk2dTextMesh>().text = score.ToString()+"/"+maxAlien.ToString();	
	}
	void Update() {
		// Skips all work while Time.timeScale is zero.
		if (Time.timeScale!=0){
			if (Input.GetKeyDown(KeyCode.Space)){
				screenShoote();
			}
			if (!flagComplete) {
				Vector3 target = transform.position;
				target.x = cars[0].transform.position.x;
				target.y = cars[0].transform.position.y;
				// With smoothTime 0 the camera effectively snaps to the car's x and y, keeping its
				// own z.
				transform.position = Vector3.SmoothDamp(transform.position,target,ref cameraVelocity, 0);
				if (GameObject.Find("Music")!=null){
					GameObject.Find("Music").transform.position = Camera.main.transform.position;
				}
				lastTime = timeToFinish-(Time.time-startTime);
				// After this call flagComplete is set, so the timer stops updating on later
				// frames.
				if (timeToFinish-(Time.time-startTime)<0){
					Complete(false,0);
				}
				// Scaling to tenths lets the label show seconds and one tenth digit: 12.34 s
				// becomes 123.4, printed as 12:3.
				lastTime *=10;
				labelTimer.text = "Time Left:"+((int)lastTime/10).ToString()+":"+((int)lastTime%10).ToString();
			}
		}
	}

	/// <summary>
	/// After the round ends back goes to the menu; before that it toggles pause.
	/// </summary>
	protected override void OnBackClick() {
		if (flagComplete) {
			Application.LoadLevel("Menu");
		}else if (MApplication.instance.pause) {
			HidePause();
		}else{
			ShowPause();
		}		
	}
	
}
