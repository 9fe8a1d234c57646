/*
 * Marks a spawn lane occupied on Use and frees it after Cooldown seconds; CreatureEmitter keeps
 * drawing lanes until IsAvalable is true.
 */
using UnityEngine;
using System.Collections;

public class Lane : MonoBehaviour {

	public float Cooldown;

	private bool bOccupied;

	// Use this for initialization
	void Start () {

		bOccupied = false;
	
	}

	public void Use() {

		bOccupied = true;
		StartCoroutine ("ReactivateRoutine");
	}

	public bool IsAvalable() {

		return !bOccupied;

	}

	IEnumerator ReactivateRoutine() {
		yield return new WaitForSeconds(Cooldown);
		bOccupied = false;
	}
}
