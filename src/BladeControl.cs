/*
 * Slides the blade along x from pointer input using a momentum value that is capped, clamped to
 * the bounds and damped every physics step. Hitting either bound zeroes momentum and turns on that
 * side's sparks and the audio, while any other position turns both off. The first pig or wolf
 * touched swaps the blade texture once.
 */
using UnityEngine;

public class BladeControl : MonoBehaviour {

	public Texture bloodyBlade;

	public Vector2 bounds;

	public float momentum;
	public float dampening;
	public float momentumAdd;
	public float momentumCap;

	public ParticleSystem leftSparks;
	public ParticleSystem rightSparks;

	bool firstBlood = true;

	// Use this for initialization
	void Start () {
	
	}

	public void FirstBlood() {
		if (firstBlood) {
			// sharedMaterial changes the material asset itself, so every renderer using it gets
			// the bloody texture.
			renderer.sharedMaterial.mainTexture = bloodyBlade;
			firstBlood = false;
		}
	}
	
	void OnTriggerEnter(Collider other) {

		//Bloody at the first pig or wolf

		if (other.name.Contains("Pig") || other.name.Contains("Wolf")) {
			FirstBlood();
		}
	}
	
	void FixedUpdate () {

		//Check mouse
		if (Input.GetMouseButton(0) || Input.touchCount > 0) {
			Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);
			if (Input.mousePosition.x < screenPos.x) {
				//Player has pressed mouse - check momentum capacity
				if (Mathf.Abs(momentum - momentumAdd) < momentumCap) {
					momentum -= momentumAdd;
				}
			} else if (Input.mousePosition.x > screenPos.x) {
				if (Mathf.Abs(momentum + momentumAdd) < momentumCap) {
					momentum += momentumAdd;
				}
			}
		}


		float calcPos = Mathf.Max (bounds.x, transform.position.x + momentum);
		calcPos = Mathf.Min (bounds.y, calcPos);

		if (calcPos <= bounds.x) {
			if (!GetComponent<AudioSource>().isPlaying) {
				GetComponent<AudioSource>().Play();
			}
			leftSparks.enableEmission = true;
			momentum = 0;
		} else if (calcPos >= bounds.y) {
			if (!GetComponent<AudioSource>().isPlaying) {
				GetComponent<AudioSource>().Play();
			}
			rightSparks.enableEmission = true;
			momentum = 0;
		} else {
			GetComponent<AudioSource>().Stop();
			leftSparks.enableEmission = false;
			rightSparks.enableEmission = false;
		}

		transform.position = new Vector3(calcPos,
		                                 transform.position.y,
		                                 transform.position.z);
		if (momentum > 0) {
			momentum -= dampening;
		} else if (momentum < 0) {
			momentum += dampening;
		}

	}
}
