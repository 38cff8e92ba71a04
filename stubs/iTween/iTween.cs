// Stand-in for iTween: MoveTo and ValueTo add an iTween component to the target that runs over
// frames in Update and reports by SendMessage; Stop ends every running tween.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInOutSine,
		easeOutExpo,
	}

	// Every tween that has not finished or been stopped.
	private static List<iTween> mRunning = new List<iTween>();

	private bool mIsMove;
	private bool mDone;
	private Hashtable mArgs;
	private EaseType mEase = EaseType.easeOutExpo;
	private float mTime = 1f;
	private float mElapsed;
	private bool mIsLocal;
	private Vector3 mFromPos, mToPos;
	private float mFrom, mTo;

	/// <summary>Keys, in any case: x, y, z, time, speed, islocal, easetype, oncomplete, oncompleteparams, oncompletetarget.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		iTween tween = Launch(target, args, true);
		tween.mIsLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"], CultureInfo.InvariantCulture);
		Vector3 from = tween.mIsLocal ? target.transform.localPosition : target.transform.position;
		Vector3 to = from;
		if (args.ContainsKey("x")) to.x = ToFloat(args["x"]);
		if (args.ContainsKey("y")) to.y = ToFloat(args["y"]);
		if (args.ContainsKey("z")) to.z = ToFloat(args["z"]);
		tween.mFromPos = from;
		tween.mToPos = to;
		if (args.ContainsKey("speed"))
		{
			float speed = ToFloat(args["speed"]);
			if (speed > 0f) tween.mTime = Vector3.Distance(from, to) / speed;
		}
	}

	/// <summary>Keys, in any case: from, to, time, easetype, onupdate, onupdatetarget, oncomplete, oncompleteparams, oncompletetarget.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		iTween tween = Launch(target, args, false);
		tween.mFrom = args.ContainsKey("from") ? ToFloat(args["from"]) : 0f;
		tween.mTo = args.ContainsKey("to") ? ToFloat(args["to"]) : 0f;
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: odd number of arguments");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Stops every running tween.</summary>
	public static void Stop()
	{
		foreach (iTween tween in mRunning.ToArray())
		{
			tween.Kill();
		}
		mRunning.Clear();
	}

	private static iTween Launch(GameObject target, Hashtable args, bool move)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mIsMove = move;
		tween.mArgs = args;
		if (args.ContainsKey("time")) tween.mTime = ToFloat(args["time"]);
		if (args.ContainsKey("easetype"))
		{
			object ease = args["easetype"];
			EaseType parsed;
			if (ease is EaseType) tween.mEase = (EaseType)ease;
			else if (ease is string && Enum.TryParse<EaseType>((string)ease, out parsed)) tween.mEase = parsed;
			else Debug.LogError("iTween: unknown easetype " + ease);
		}
		mRunning.Add(tween);
		return tween;
	}

	// iTween reads the keys without regard to case: a copy of the table with every key lower-cased.
	private static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		return clean;
	}

	private static float ToFloat(object value)
	{
		return Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	private static float Ease(EaseType type, float t)
	{
		if (t >= 1f) return 1f;
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
			case EaseType.easeInOutSine: return (float)(1.0 - Math.Cos(Math.PI * t)) / 2f;
			case EaseType.easeOutExpo: return (float)(1.0 - Math.Pow(2.0, -10.0 * t));
			default: return t;
		}
	}

	// Ends the tween without its callbacks.
	private void Kill()
	{
		mDone = true;
		mRunning.Remove(this);
		if (this != null) Destroy(this);
	}

	void Update()
	{
		if (mDone) return;
		mElapsed += Time.deltaTime;
		float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		float e = Ease(mEase, t);

		if (mIsMove)
		{
			Vector3 pos = t >= 1f ? mToPos : mFromPos + (mToPos - mFromPos) * e;
			if (mIsLocal) transform.localPosition = pos;
			else transform.position = pos;
		}
		else if (mArgs.ContainsKey("onupdate"))
		{
			float value = t >= 1f ? mTo : mFrom + (mTo - mFrom) * e;
			GameObject updateTarget = Target("onupdatetarget");
			if (updateTarget != null) updateTarget.SendMessage((string)mArgs["onupdate"], value);
		}

		if (t < 1f) return;

		// Removed before the callback, so the callback can start a new tween on this object.
		Kill();
		if (mArgs.ContainsKey("oncomplete"))
		{
			GameObject completeTarget = Target("oncompletetarget");
			if (completeTarget == null) return;
			if (mArgs.ContainsKey("oncompleteparams")) completeTarget.SendMessage((string)mArgs["oncomplete"], mArgs["oncompleteparams"]);
			else completeTarget.SendMessage((string)mArgs["oncomplete"]);
		}
	}

	// The GameObject under key, else the tweened object.
	private GameObject Target(string key)
	{
		if (!mArgs.ContainsKey(key)) return gameObject;
		return mArgs[key] as GameObject;
	}

	void OnDestroy()
	{
		mRunning.Remove(this);
	}
}
