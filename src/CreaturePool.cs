using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pre-instantiates pigs and wolves parked off-screen at 1000,1000,1000 and recycles them instead
/// of destroying them.
/// </summary>
public class CreaturePool : MonoBehaviour {

	public int poolSize;
	public Queue<GameObject> PigPool;
	public Queue<GameObject> WolfPool;

	public GameObject WolfAlphaPrototype;
	private GameObject WolfAlpha;
	
	public GameObject[] Pigs;
	public GameObject[] Wolves;

	private System.Random random;

	// Use this for initialization
	void Start () {

		random = new System.Random ();

		PigPool = new Queue<GameObject> ();
		WolfPool = new Queue<GameObject> ();
		for (int i = 0; i < poolSize; i++) {
			// Each pool pig is a random prefab from Pigs, so Pigs must not be empty.
			int newType = random.Next (0, Pigs.Length);
			PigPool.Enqueue ((GameObject)
			                 Instantiate (Pigs[newType], new Vector3 (1000, 1000, 1000), Quaternion.identity));
		
			// Only the first wolf prefab is ever used.
			if (Wolves.Length > 0) {
				WolfPool.Enqueue ((GameObject)
				                 Instantiate (Wolves[0], new Vector3 (1000, 1000, 1000), Quaternion.identity));
			}
			// A new alpha is created on every pass, but only the last one is kept; the earlier
			// ones are never used.
			WolfAlpha = (GameObject)
				Instantiate (WolfAlphaPrototype, new Vector3 (1000, 1000, 1000), Quaternion.identity) ;
			
				
		}
	}

	public GameObject GetPig() {

		// Throws when empty; callers check HasPigs first.
		return PigPool.Dequeue ();

	}

	public GameObject GetWolf() {

		// Throws when empty; callers check HasWolves first.
		return WolfPool.Dequeue ();

	}

	public GameObject GetWolfAlpha() {

		return this.WolfAlpha;

	}

	public bool HasPigs() { 
	
		// Also false before Start has built the queues.
		return (PigPool != null && PigPool.Count > 0);

	}

	public bool HasWolves() { 
	
		return (WolfPool != null && WolfPool.Count > 0);
		
	}

	/// <summary>
	/// The pig is parked and deactivated but not reset; the emitter calls ResetParams when it
	/// reuses it.
	/// </summary>
	public void AddPig(GameObject _pig) {

		//This doesn't bother to reinit THIS pig, but that's ok for this game
		//since they all pretty much do the same thing
		//....Actually Pigs are fine but Wolves need initializing because of their anims
		//^^^But it turns out they're fine too so gg

		_pig.transform.position = new Vector3 (1000, 1000, 1000);
		_pig.SetActive (false);

		PigPool.Enqueue (_pig);

	}

	public void AddWolf(GameObject _wolf) {
		
		_wolf.transform.position = new Vector3 (1000, 1000, 1000);
		_wolf.SetActive (false);
		
		WolfPool.Enqueue (_wolf);

	}

	/// <summary>
	/// The alpha is never queued, only parked and hidden, since GetWolfAlpha always returns the
	/// same object.
	/// </summary>
	public void RequeueAlpha() {

		WolfAlpha.transform.position = new Vector3 (1000, 1000, 1000);
		WolfAlpha.SetActive (false);

	}

	// Update is called once per frame
	void Update () {
	
	}
}
