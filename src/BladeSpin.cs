using UnityEngine;

/// <summary>
/// Spin is in degrees per physics step about the local z axis.
/// </summary>
public class BladeSpin : MonoBehaviour {

	public float rotationSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		transform.Rotate (0, 0, rotationSpeed);
	}
}
