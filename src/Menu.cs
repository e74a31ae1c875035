/*
 * Main menu: Play opens level select, Settings opens settings, and back quits the app. It starts
 * the shared Music object if it exists and is silent, and moves it to the camera.
 */
using UnityEngine;

public class Menu:MScene {
	
	protected override void InitGui() {
		base.InitGui();
		getButton("PlayBtn").onClick = delegate(MButton a) {
			PlayClick();		
		};
		getButton("SettingsBtn").onClick = delegate(MButton a) {
			SettingClick();		
		};
		
		if (GameObject.Find("Music")!=null){
			if (!GameObject.Find("Music").GetComponent<MMusic>().audio.isPlaying){
				GameObject.Find("Music").GetComponent<MMusic>().play();
			}
		}
		if (GameObject.Find("Music")!=null){
			GameObject.Find("Music").transform.position = Camera.main.transform.position;
		}
	}
	
	public void PlayClick() {
		Application.LoadLevel("Levels");
	}
	
	public void SettingClick() {
		Application.LoadLevel("Settings");
	}
	
	protected override void OnBackClick() {
		base.OnBackClick();
		Application.Quit();
	}
}
