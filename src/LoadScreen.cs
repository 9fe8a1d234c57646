/*
 * LoadLevel fades the audio to silence and the loading screen to full alpha, both over one second,
 * then loads the level whose name it stored.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour {

	public GameObject loadingScreen;

	public GameObject audio;

	string level;

	// Use this for initialization
	void Start () {
		

	}

	public void LoadLevel(string _level) {

		level = _level;

		iTween.AudioTo (audio, iTween.Hash ("volume", 0, "time", 1, "easetype", iTween.EaseType.linear));

		var tweenLoaded = TweenAlpha.Begin(loadingScreen, 1, 1);
		tweenLoaded.eventReceiver = gameObject;
		tweenLoaded.callWhenFinished = "OnFadeComplete";

	}

	void OnFadeComplete() {

		Application.LoadLevel (level);

	}
}
