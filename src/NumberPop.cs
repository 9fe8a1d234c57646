using UnityEngine;

/// <summary>
/// Pops a counter label: its scale jumps to popScale and eases back to 1.
/// </summary>
public class NumberPop : MonoBehaviour {

	public float popScale;

	public void Pop() {
		iTween.ValueTo(gameObject, iTween.Hash("from", popScale, 
		                                       "to", 1, 
		                                       "time", .3f, 
		                                       "onupdate", "TweenOnUpdateCallBack", 
		                                       "easetype", iTween.EaseType.easeOutQuad));
	}

	void TweenOnUpdateCallBack(float newValue) {
		transform.localScale = new Vector3(newValue, newValue, newValue);
	}
}
