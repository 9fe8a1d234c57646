/*
 * Moves the pig along its local negative z each physics step, at a speed set by ResetParams.
 * Touching the player kills it once: sound and blood play, the speed eases to zero over one
 * second, and four seconds later the pig returns to the pool. Reaching a Respawn trigger reports a
 * save and returns the pig at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pig : MonoBehaviour {

	public CharacterController controller;

	public GameObject bloodPuddle;

	public GameObject mesh;

	public float scaredFactor;

	public float speed;

	bool bDead;

	Animator animator;

	public GameObject eventReceiver;

	// Use this for initialization
	void Start () {

	}

	void FixedUpdate () {
		transform.Translate (new Vector3 (0, 0, -speed));
	}


	//Must call on initialization!
	public void ResetParams() {

		bDead = false;
		animator = GetComponentInChildren<Animator>();
		mesh.renderer.enabled = true;
		animator.speed = 1.7f;
		animator.Play("run");
		// With a scared factor of 1.6, this gives 0.192 units per physics step.
		speed = 0.12f * scaredFactor;
	}

	public void SetScaredFactor(float _factor) {

		scaredFactor = _factor;

	}

	void Die() {
		if (!bDead) {
			animator.speed = 1;
			animator.CrossFade("die", .5f);
			GetComponent<AudioSource>().Play();
			bloodPuddle.particleSystem.Play();
			iTween.ValueTo(gameObject, iTween.Hash("from", speed, 
			                                       "to", 0, 
			                                       "time", 1f, 
			                                       "onupdatetarget", gameObject, 
			                                       "onupdate", "TweenOnUpdateCallBack", 
			                                       "easetype", iTween.EaseType.easeOutQuad, 
			                                       "onComplete", "HideMesh"));
			// The receiver is told of each kill only once, since bDead blocks repeat calls.
			eventReceiver.SendMessage("KillPig");
			bDead = true;
		}
	}

	void Free() {

		eventReceiver.SendMessage("SavePig");

		// The pool is found by object name, so the emitter holding it must be called "Pig
		// Emitter".
		GameObject.Find("Pig Emitter").GetComponent<CreaturePool>().AddPig(gameObject);

	}

	void HideMesh() {

		animator.StopPlayback();
		
		StartCoroutine("RequeueRoutine");

	}

	void TweenOnUpdateCallBack(float newValue) {
		speed = newValue;
	}

	IEnumerator RequeueRoutine() {
		yield return new WaitForSeconds(4);
		
		GameObject.Find("Pig Emitter").GetComponent<CreaturePool>().AddPig(gameObject);
	}


	void OnTriggerEnter(Collider other) {
		
		if (other.tag == "Player"){
			
			Die();
			
		} else if (other.tag == "Respawn") {
		
			Free();

		}

	}
}
