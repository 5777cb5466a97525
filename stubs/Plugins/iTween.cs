// Stand-in for the iTween plug-in: the calls the game makes. Each tween is an iTween component on
// its target that runs over scaled time and ends exactly at its target value; every ease runs as
// linear. ValueTo calls its `onupdate` method by name on the target each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInOutSine, easeOutBack, easeInCirc, easeOutQuart, easeInCubic, easeOutSine,
		easeOutExpo, easeInQuad, easeOutQuad, easeInOutBounce, easeInBack
	}

	enum Kind { Move, Rotate, ShakePosition, ShakeRotation, ShakeScale, Value }

	Kind kind;
	Hashtable args;
	float duration;
	float elapsed;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false); }

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, false); }

	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args, false); }

	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.ShakeRotation, args, false); }

	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, Kind.ShakeScale, args, false); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args, false); }

	/// <summary>
	/// Only time, x, y, z, from, to and onupdate are read; iTween also honours delay, easetype,
	/// looptype and oncomplete, which this stub ignores, so every tween starts at once, runs linear
	/// and calls nothing when it ends.
	/// </summary>
	static void Launch(GameObject target, Kind kind, Hashtable args, bool by)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.duration = Number(args, "time", 1f);
		tween.from = tween.Current();
		if (kind == Kind.Value)
		{
			tween.from = new Vector3(Number(args, "from", 0f), 0, 0);
			tween.to = new Vector3(Number(args, "to", 0f), 0, 0);
		}
		else if (by)
		{
			tween.to = tween.from + new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
		}
		else if (kind == Kind.Move || kind == Kind.Rotate)
		{
			tween.to = new Vector3(Number(args, "x", tween.from.x), Number(args, "y", tween.from.y), Number(args, "z", tween.from.z));
		}
		else
		{
			// 揺らす量 (終わりには元の値に戻る)
			tween.to = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
		}
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Current()
	{
		switch (kind)
		{
			case Kind.Move:
			case Kind.ShakePosition: return transform.position;
			case Kind.Rotate:
			case Kind.ShakeRotation: return transform.eulerAngles;
			case Kind.ShakeScale: return transform.localScale;
		}
		return new Vector3();
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 || elapsed >= duration - 1e-6f ? 1f : elapsed / duration;
		Vector3 value;
		if (kind == Kind.Move || kind == Kind.Rotate || kind == Kind.Value)
		{
			value = t >= 1f ? to : from + (to - from) * t;
		}
		else
		{
			float left = 1f - t;
			value = from + new Vector3(to.x * left * UnityEngine.Random.Range(-1f, 1f), to.y * left * UnityEngine.Random.Range(-1f, 1f), to.z * left * UnityEngine.Random.Range(-1f, 1f));
		}
		switch (kind)
		{
			case Kind.Move:
			case Kind.ShakePosition: transform.position = value; break;
			case Kind.Rotate:
			case Kind.ShakeRotation: transform.eulerAngles = value; break;
			case Kind.ShakeScale: transform.localScale = value; break;
			// iTween can send onupdate to an onupdatetarget; this stub ignores that key and always
			// uses the tween's own object.
			case Kind.Value: gameObject.SendMessage((string)args["onupdate"], value.x); break;
		}
		if (t >= 1f) Destroy(this);
	}
}
