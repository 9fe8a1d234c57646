/*
 * Moves a pooled wolf along its local negative z each physics step. Contact with the player or a
 * trap kills it once: the collider turns off, blood and sound play, speed eases to zero, and then
 * the body sinks five units and returns to the pool. Reaching Respawn returns it at once,
 * reporting a miss only for wolves tagged "normal".
 */
using UnityEngine;

public class Wolf : MonoBehaviour {
	

	public GameObject bloodPuddle;

	public GameObject bloodSplash;

	public GameObject mesh;

	public float speed;

	public float scaredFactor;

	bool bDead;

	Animation animator;

	public GameObject eventReceiver;

	public float animationSpeed;

	// Use this for initialization
	void Start () {

	}

	void FixedUpdate () {
		transform.Translate (new Vector3 (0, 0, -speed));
	}

	
	//Must call on initialization!
	public void ResetParams() {
		
		bDead = false;
		// Turned back on because Die turns it off and pooled wolves are reused.
		collider.enabled = true;
		animator = GetComponentInChildren<Animation>();
		mesh.renderer.enabled = true;
		animator["run"].speed = animationSpeed;
		animator.Play("run");
		speed = 0.12f * scaredFactor;
		// Stops a puddle left playing by an earlier death of this pooled wolf.
		bloodPuddle.particleSystem.Stop();
	}
	
	public void SetScaredFactor(float _factor) {
		
		scaredFactor = _factor;
		
	}

	void Die() {
		if (!bDead) {
			// With the collider off, no further trigger calls arrive while the body eases to a
			// stop.
			collider.enabled = false;

			animator.CrossFade ("death", .5f);
			GetComponent<AudioSource>().Play();
			bloodPuddle.particleSystem.Play();
			bloodSplash.particleSystem.Play();

			iTween.ValueTo(gameObject, iTween.Hash("from", speed, 
			                                       "to", 0, 
			                                       "time", 1f, 
			                                       "onupdatetarget", gameObject, 
			                                       "onupdate", "TweenOnUpdateCallBack", 
			                                       "easetype", iTween.EaseType.easeOutQuad, 
			                                       "onComplete", "HideMesh"));
			eventReceiver.SendMessage("SlayWolf");
			bDead = true;
		}
	}

	void Free() {

		if (tag == "normal") {
			eventReceiver.SendMessage("MissWolf");
		}
		GameObject.Find("Pig Emitter").GetComponent<CreaturePool>().AddWolf(gameObject);

	}

	void HideMesh() {

		// Waits four seconds, then sinks the body over one second before Requeue.
		iTween.MoveTo(gameObject,
		              iTween.Hash("position", transform.position - Vector3.up * 5,
		            "time", 1, "delay", 4,
		            "easetype", iTween.EaseType.linear,
		            "oncomplete", "Requeue"));
		

	}

	void TweenOnUpdateCallBack(float newValue) {
		speed = newValue;
	}

	void Requeue() {
		GameObject.Find("Pig Emitter").GetComponent<CreaturePool>().AddWolf(gameObject);
	}
	
	void OnTriggerEnter(Collider other) {
		
		if (other.tag == "Player" || other.tag == "Trap"){

			Die ();
			
		} else if (other.tag == "Respawn") {
			
			Free();
			
		}
		
	}
}
