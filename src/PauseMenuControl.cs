/*
 * Escape shows the pause menu and freezes time, and Resume hides the menu again. Restart and Exit
 * fade in the loading screen and load a scene from the fade's completion callback.
 */
using UnityEngine;

public class PauseMenuControl : MonoBehaviour {

	public GameObject PauseMenu;

	public GameObject LoadingScreen;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Pause ();
		}
	}

	void Pause() {
		PauseMenu.SetActive (true);
		Time.timeScale = 0;
	}

	void Restart() {
		//Restart current scene
		var tweenLoaded = TweenAlpha.Begin(LoadingScreen, 1, 1);
		tweenLoaded.eventReceiver = gameObject;
		tweenLoaded.callWhenFinished = "CompleteRestart";

	}

	void CompleteRestart() {
		// Time scale is restored before loading because it would otherwise stay at zero across the
		// scene load.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}

	void Resume() {
		PauseMenu.SetActive (false);
		Time.timeScale = 1;
	}

	void Exit() {
		//Return to menu
		var tweenLoaded = TweenAlpha.Begin(LoadingScreen, 1, 1);
		tweenLoaded.eventReceiver = gameObject;
		tweenLoaded.callWhenFinished = "CompleteExit";
	}

	void CompleteExit() {
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}

}
