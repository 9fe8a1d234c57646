// Stand-in for the NGUI interface kit: labels, sprites, a slider and a button that send their
// messages, and an alpha fade in unscaled time. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

/// <summary>Sends each change of its value, and its value once when it starts, to the receiver.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float current = 1;

	public float sliderValue {
		get => current;
		set {
			float clamped = Mathf.Clamp(value, 0, 1);
			if (clamped != current) {
				current = clamped;
				Send();
			}
		}
	}

	void Start() => Send();

	void Send()
	{
		if (eventReceiver != null)
			eventReceiver.SendMessage(functionName, current);
	}
}

/// <summary>On a click, sends functionName to the target, or to its own object.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() => (target ?? gameObject).SendMessage(functionName);
}

/// <summary>Fades alpha in unscaled time, so it runs while the game is paused, then sends
/// callWhenFinished to eventReceiver.</summary>
public class TweenAlpha : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float alpha;
	float from, to, duration, elapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.from = tween.alpha;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		alpha = Mathf.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) {
			enabled = false;
			if (eventReceiver != null && callWhenFinished != null)
				eventReceiver.SendMessage(callWhenFinished);
		}
	}
}
