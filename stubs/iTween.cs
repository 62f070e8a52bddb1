// Stand-in for iTween (tweening library): MoveTo and FadeTo run in the frame loop, then call back.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween: a component on its target that runs over its time, sends "oncomplete" and goes.
/// MoveTo moves the world position to "position" (the local one with "islocal"); FadeTo the
/// renderer material's alpha to "alpha".
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInBack,
		easeOutBack
	}

	Hashtable args;
	bool fade, local;
	float time, elapsed, fromAlpha, toAlpha;
	Vector3 from, to;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.fade = true;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	void Start()
	{
		time = Convert.ToSingle(args["time"]);
		ease = args["easetype"] is EaseType e ? e : EaseType.linear;
		if (fade)
		{
			fromAlpha = renderer.material.color.a;
			toAlpha = Convert.ToSingle(args["alpha"]);
		}
		else
		{
			local = args["islocal"] is true;
			from = local ? transform.localPosition : transform.position;
			to = (Vector3)args["position"];
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		float k = Ease(t);
		if (fade)
		{
			Color c = renderer.material.color;
			c.a = fromAlpha + (toAlpha - fromAlpha) * k;
			renderer.material.color = c;
		}
		else
		{
			Vector3 p = from + (to - from) * k;
			if (local)
				transform.localPosition = p;
			else
				transform.position = p;
		}
		if (t < 1f)
			return;

		Destroy(this);
		string method = args["oncomplete"] as string;
		if (method != null)
		{
			((GameObject)args["oncompletetarget"]).SendMessage(method, args["oncompleteparams"]);
		}
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInBack:
				return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
		}
		return t;
	}
}
