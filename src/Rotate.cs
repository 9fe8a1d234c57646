using UnityEngine;

/// <summary>
/// Rotation is applied per physics step, so speed depends on the fixed timestep.
/// </summary>
public class Rotate : MonoBehaviour {

	public Vector3 RotationSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		transform.Rotate (RotationSpeed);
	
	}
}
