// Stand-in for the iTween tweening script: a component on its target that tweens a value, the
// position or the volume in scaled time, then sends oncomplete to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad }

	Hashtable args;
	Vector3 fromPosition, toPosition;
	float from, to, time, delay, elapsed;
	AudioSource audioSource;

	/// <summary>Keys are case-free.</summary>
	public static Hashtable Hash(params object[] pairs)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			hash[pairs[i]] = pairs[i + 1];
		return hash;
	}

	/// <summary>Sends each value from "from" to "to" as onupdate to onupdatetarget.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.fromPosition = target.transform.position;
		tween.toPosition = (Vector3)args["position"];
	}

	/// <summary>Tweens the volume of the target's AudioSource.</summary>
	public static void AudioTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.audioSource = target.GetComponent<AudioSource>();
		tween.from = tween.audioSource.volume;
		tween.to = Convert.ToSingle(args["volume"]);
	}

	static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.time = Convert.ToSingle(args["time"] ?? 1);
		tween.delay = Convert.ToSingle(args["delay"] ?? 0);
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float t = Mathf.Clamp((elapsed - delay) / time, 0, 1);
		if (args["easetype"] is EaseType ease && ease == EaseType.easeOutQuad)
			t = 1 - (1 - t) * (1 - t);
		if (args.ContainsKey("position"))
			transform.position = fromPosition + (toPosition - fromPosition) * t;
		else if (audioSource != null)
			audioSource.volume = Mathf.Lerp(from, to, t);
		else
			((GameObject)args["onupdatetarget"] ?? gameObject).SendMessage((string)args["onupdate"], Mathf.Lerp(from, to, t));
		if (elapsed - delay >= time) {
			Destroy(this);
			if (args["oncomplete"] is string complete)
				SendMessage(complete);
		}
	}
}
