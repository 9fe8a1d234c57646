using UnityEngine;

/// <summary>
/// A one-shot trap: springs on the first wolf, sinks after 3 s, then destroys itself.
/// </summary>
public class Trap : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	void OnTriggerEnter(Collider other) {

		//Spring on wolf contact

		if (other.name.Contains("Wolf")) {
			GetComponent<Animation>().Play();
			GetComponent<AudioSource>().Play();
			
			//If you don't disable this collider, then multiple wolves colliding can cause multiple plays further down
			GetComponent<SphereCollider>().enabled = false;
			
			// Sinks 5 units over 1 s after a 3 s delay, then DestroyTrap runs.
			iTween.MoveTo(gameObject, iTween.Hash("position", transform.position - Vector3.up * 5,
			                                      "time", 1, "delay", 3,
			                                      "easetype", iTween.EaseType.linear,
			                                      "oncomplete", "DestroyTrap"));

		}
	}

	void DestroyTrap() {
		Destroy(gameObject);
	}

}
