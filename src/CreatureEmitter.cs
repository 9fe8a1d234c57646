/*
 * Spawns pooled pigs and wolves on random free lanes. Each kind has its own coroutine, which waits
 * a random time drawn from activeFrequencyBand before every spawn. A wolf pack runs as a chain:
 * InitiateWolfPack stops both routines, and WaitThenSendWolves brings in the alpha and calls
 * SendWolfPack. SendWolfPack switches to the pack band and restarts wolves, then
 * WaitThenResumeNormal stops wolves and StopWolfPack restores the normal band and both routines.
 * Coroutines are started by name so that StopCoroutine with the same string can stop them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreatureEmitter : MonoBehaviour {

	public int difficulty;

	public Vector2 normalFrequencyBand;
	public Vector2 wolfPackFrequency;
	private Vector2 activeFrequencyBand;
	/// <summary>
	/// Static, so every emitter shares one generator, which is replaced each time any emitter's
	/// Start runs.
	/// </summary>
	private static System.Random random;
	private CreaturePool pool;

	public Vector2 emitRange;

	public List<GameObject> lanes;

	public bool wolfPackActive;

	public bool AutoEmit;
	
	public GameObject WolfPackWarning;


	// Use this for initialization
	void Start () {
	
		activeFrequencyBand = normalFrequencyBand;
		random = new System.Random ();
		pool = GetComponent<CreaturePool>();
		if (AutoEmit) {
			StartCoroutine ("EmitPigRoutine");
			StartCoroutine ("EmitWolfRoutine");
		}
	}

	void Update() {

	}

	public void EmitPig() {

		int lane = random.Next (0,lanes.Count); 
		GameObject newLane = lanes[lane];
		// Draws lanes again until one is free; Use then blocks that lane for its cooldown.
		while (!newLane.GetComponent<Lane>().IsAvalable()){
			lane = random.Next (0,lanes.Count); 
			newLane = lanes[lane];
		}
		
		newLane.GetComponent<Lane>().Use();
		float x = newLane.transform.position.x;

		if (!pool.HasPigs ()) {
			return;
		}

		GameObject pig = pool.GetPig ();
		pig.GetComponent<Pig>().eventReceiver = GameObject.Find("Script Holder");
		pig.transform.position = new Vector3 (
			x,
			transform.position.y,
			transform.position.z);
		
		pig.SetActive (true);
		pig.transform.parent = transform;
		// The scared factor is set before ResetParams because the reset derives speed from it;
		// difficulty 3 gives 3 * 0.2 + 1 = 1.6.
		pig.GetComponent<Pig>().SetScaredFactor(difficulty * 0.2f + 1);
		pig.GetComponent<Pig>().ResetParams();

	}

	public void EmitWolf(int onLane = -1) {
		GameObject newLane;
		if (onLane == -1) {
			
			int lane = random.Next (0,lanes.Count); 
			newLane = lanes[lane];
			while (!newLane.GetComponent<Lane>().IsAvalable()){
				lane = random.Next (0,lanes.Count); 
				newLane = lanes[lane];
			}
			
			newLane.GetComponent<Lane>().Use();

		} else {
			// An explicit lane index skips the availability check.
			newLane = lanes[onLane];
			newLane.GetComponent<Lane>().Use();
		}


		float x = newLane.transform.position.x;

		if (!pool.HasWolves ()) {
			return;
		}

		GameObject wolf = pool.GetWolf ();
		// Pack wolves are tagged "pack" so that Wolf.Free reports a miss only for "normal" ones.
		wolf.tag = wolfPackActive ? "pack" : "normal";
		wolf.GetComponent<Wolf>().eventReceiver = GameObject.Find("Script Holder");
		wolf.transform.position = new Vector3 (
			x,
			transform.position.y,
			transform.position.z);
		
		wolf.SetActive (true);
		wolf.transform.parent = transform;
		wolf.GetComponent<Wolf>().SetScaredFactor(difficulty * 0.2f + 1);
		wolf.GetComponent<Wolf>().ResetParams();

	}

	IEnumerator EmitPigRoutine() {
		while (true) {
			double lerpIndex = random.NextDouble();
			// The band is read anew on each loop, so a band change affects the next wait; with
			// band (1, 3) and a draw of 0.25, the wait is 1.5 seconds.
			float wait = Mathf.Lerp(activeFrequencyBand.x, activeFrequencyBand.y, (float)lerpIndex);
			yield return new WaitForSeconds(wait);
			EmitPig();
		}
	}

	IEnumerator EmitWolfRoutine() {
		while (true) {
			double lerpIndex = random.NextDouble();
			float wait = Mathf.Lerp(activeFrequencyBand.x, activeFrequencyBand.y, (float)lerpIndex);
			yield return new WaitForSeconds(wait);
			EmitWolf(-1);
		}
	}

	IEnumerator WaitThenSendWolves() {
		GameObject.Find("Script Holder").GetComponent<VfxManager>().Desaturate();
		yield return new WaitForSeconds(3);
		GameObject alpha = pool.GetWolfAlpha();
		alpha.transform.position = new Vector3(
			100,
			transform.position.y,
			transform.position.z);
		alpha.SetActive(true);
		alpha.transform.parent = transform;
		alpha.GetComponent<WolfAlpha>().ResetParams();
		alpha.GetComponent<WolfAlpha>().StartEntrance();
		alpha.GetComponent<WolfAlpha>().eventReceiver = GameObject.Find("Script Holder");

		yield return new WaitForSeconds(3);
		
		SendWolfPack();
	}

	IEnumerator WaitThenResumeNormal() {
		yield return new WaitForSeconds(10);
		GameObject.Find("Script Holder").GetComponent<VfxManager>().Saturate();
		// Stops the pack-rate wolves three seconds before StopWolfPack restarts them at the normal
		// rate.
		StopCoroutine("EmitWolfRoutine");
		yield return new WaitForSeconds(3);
		
		StopWolfPack();
	}

	public void InitiateWolfPack() {

		if (WolfPackWarning != null) {
			WolfPackWarning.GetComponent<AnimateUpDown>().Animate();
		}
		
		wolfPackActive = true;
		GameObject.Find("Script Holder").GetComponent<ThemeSongManager>().FadeToBoss();
		
		StartCoroutine("WaitThenSendWolves");

		//Temporarily suspend routines

		StopCoroutine("EmitPigRoutine");
		StopCoroutine("EmitWolfRoutine");
	}

	public void SendWolfPack() {

		// Raising difficulty here makes every creature emitted afterwards faster, since difficulty
		// feeds the scared factor.
		difficulty += 2;
		
		StartCoroutine("WaitThenResumeNormal");

		activeFrequencyBand = wolfPackFrequency;
		StartCoroutine("EmitWolfRoutine");
	}

	public void StopWolfPack() {
		wolfPackActive = false;
		GameObject.Find("Script Holder").GetComponent<ThemeSongManager>().FadeToNormal();
		activeFrequencyBand = normalFrequencyBand;
		StartCoroutine("EmitWolfRoutine");
		StartCoroutine("EmitPigRoutine");
	}
}
