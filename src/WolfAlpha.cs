/*
 * Runs the single alpha wolf's entrance: it walks forward until its z reaches 25, stops to howl
 * for 2.867 seconds, then walks on with its collider enabled. Touching the player or a trap kills
 * it once and stops the howl routine so that movement cannot resume. The body then sinks and is
 * handed back through CreaturePool.RequeueAlpha. Reaching Respawn only reports a miss.
 */
using UnityEngine;
using System.Collections;

public class WolfAlpha : MonoBehaviour {

	public GameObject bloodPuddle;
	
	public GameObject bloodSplash;

	public GameObject eventReceiver;

	public GameObject mesh;
	
	public float speed;
	
	bool bDead;
	
	Animation animator;
	
	public float animationSpeed;

	bool bAutoMove;

	public AudioClip Sound_Howl;
	public AudioClip Sound_Blood;

	// Use this for initialization
	void Start () {

	}

	void FixedUpdate () {
		if (bAutoMove) {
			transform.Translate (new Vector3 (0, 0, -speed));
		}
	}
	
	
	//Must call on initialization!
	public void ResetParams() {
		
		collider.enabled = true;
		bDead = false;
		animator = GetComponentInChildren<Animation>();
		mesh.renderer.enabled = true;
		animator["run"].speed = animationSpeed;
		animator.Play("run");
		bAutoMove = false;
		// A fixed speed, not scaled by the emitter's difficulty.
		speed = 0.2f;
	}

	public void StartEntrance() {
		StartCoroutine ("MoveThenHowl");
	}

	void DoHowl() {
		bAutoMove = false;
		StartCoroutine ("HowlAndMove");
	}

	IEnumerator MoveThenHowl() {
		bAutoMove = true;
		// Polls every 0.05 seconds while auto-move carries it forward; at z 25 or below, DoHowl
		// takes over.
		while (transform.position.z > 25) {
			yield return new WaitForSeconds(.05f);
		}

		DoHowl ();
	}

	IEnumerator HowlAndMove() {
		GetComponent<AudioSource>().clip = Sound_Howl;
		GetComponent<AudioSource>().Play();
		animator.CrossFade ("howl",.1f);

		yield return new WaitForSeconds (2.867f);

		animator.CrossFade ("run",.1f);
		bAutoMove = true;
		collider.enabled = true;
	}

	void Die() {
		if (!bDead) {
			// Without this, a death during the howl would set bAutoMove back to true and re-enable
			// the collider once the wait ends.
			StopCoroutine ("HowlAndMove");
			collider.enabled = false;
			
			animator.CrossFade ("death", .5f);
			GetComponent<AudioSource>().clip = Sound_Blood;
			GetComponent<AudioSource>().Play();
			bloodPuddle.particleSystem.Play();
			bloodSplash.particleSystem.Play();
			// Speed drops straight to zero here, with no easing tween.
			speed = 0;
			
			HideMesh();
			
			eventReceiver.SendMessage("SlayWolfAlpha");
			bDead = true;
		}
	}
	
	void Free() {

		eventReceiver.SendMessage("MissWolf");

	}
	
	void HideMesh() {
		
		iTween.MoveTo(gameObject,
		              iTween.Hash("position", transform.position - Vector3.up * 5,
		            "time", 1, "delay", 4,
		            "easetype", iTween.EaseType.linear,
		            "oncomplete", "Requeue"));

	}

	void Requeue() {
		GameObject.Find("Pig Emitter").GetComponent<CreaturePool>().RequeueAlpha();
	}
	
	void OnTriggerEnter(Collider other) {
		
		if (other.tag == "Player" || other.tag == "Trap"){
			
			Die ();
			
		} else if (other.tag == "Respawn") {
			
			Free();
			
		}
		
	}
}
