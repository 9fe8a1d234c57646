using UnityEngine;

/// <summary>
/// Moves the object up by height into view, holds it there for holdTime seconds, then moves it
/// back down.
/// </summary>
public class AnimateUpDown : MonoBehaviour {

	public float height;

	public float holdTime;

	public void Animate() {
		iTween.MoveTo(gameObject,
		              iTween.Hash("position", transform.position + Vector3.up * height,
		            "time", .5f,
		            "easetype", iTween.EaseType.easeOutQuad,
		            "oncomplete", "MoveBack"));
	}

	void MoveBack() {
		iTween.MoveTo(gameObject,
		              iTween.Hash("position", transform.position - Vector3.up * height,
		            "time", .5f, "delay", holdTime,
		            "easetype", iTween.EaseType.linear));
	}
}
