/*
 * Every frame, sets the child label to the signed-in user's first name and the sprite to "Scroll",
 * or to "Sign In" and a red button when not authenticated.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class ChangeWhenSignedIn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Social.localUser.authenticated) {
			GetComponentInChildren<UILabel>().text = Social.localUser.userName.Split(' ')[0];
			GetComponentInChildren<UISprite>().spriteName = "Scroll";
		} else {
			GetComponentInChildren<UILabel>().text = "Sign In";
			GetComponentInChildren<UISprite>().spriteName = "Button Red A";
		}
	}
}
