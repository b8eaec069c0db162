// Stand-in for iTween: moves, scales or punches an object's rotation over time (real time where
// "ignoretimescale"), then sends "oncomplete" to "oncompletetarget" or the object itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only three ease types exist in this stub; iTween has many more.
	/// </summary>
	public enum EaseType { linear, easeOutBack, easeOutQuint }

	string kind;
	Hashtable args;
	float delay, time, elapsed, lastRealTime;
	bool started, stopped, isLocal, ignoreTimeScale;
	EaseType ease;
	Vector3 from, to;

	public static Hashtable Hash(params object[] pairs) {
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < pairs.Length; i += 2) {
			h[pairs[i]] = pairs[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, "punchrotation", args); }

	// A new tween of a kind replaces the one of that kind already running on the object.
	static void Launch(GameObject target, string kind, Hashtable args) {
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.kind == kind) {
				old.stopped = true;
				Destroy(old);
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.delay = Number(args, "delay", 0);
		t.time = Number(args, "time", 1);
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		// Without an easetype this stub eases linearly, unlike iTween, whose default ease is
		// easeOutExpo.
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		t.lastRealTime = Time.realtimeSinceStartup;
	}

	static float Number(Hashtable args, string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Current {
		get {
			if (kind == "move") {
				return isLocal ? transform.localPosition : transform.position;
			}
			return kind == "scale" ? transform.localScale : transform.localEulerAngles;
		}
		set {
			if (kind == "move" && isLocal) {
				transform.localPosition = value;
			} else if (kind == "move") {
				transform.position = value;
			} else if (kind == "scale") {
				transform.localScale = value;
			} else {
				transform.localEulerAngles = value;
			}
		}
	}

	void Update() {
		if (stopped) {
			return;
		}
		float now = Time.realtimeSinceStartup;
		float delta = ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		elapsed += delta;
		if (elapsed < delay) {
			return;
		}
		if (!started) {
			started = true;
			from = Current;
			to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		}
		float k = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		if (kind == "punchrotation") {
			float punch = (float)Math.Sin(k * Math.PI * 4) * (1 - k);
			Current = from + (to - from) * punch;
		} else {
			Current = Vector3.Lerp(from, to, Ease(k));
		}
		if (k >= 1) {
			stopped = true;
			Destroy(this);
			if (args.ContainsKey("oncomplete")) {
				GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				receiver.SendMessage((string)args["oncomplete"]);
			}
		}
	}

	float Ease(float k) {
		if (ease == EaseType.easeOutQuint) {
			return 1 - (float)Math.Pow(1 - k, 5);
		}
		if (ease == EaseType.easeOutBack) {
			const float s = 1.70158f;
			float k1 = k - 1;
			return k1 * k1 * ((s + 1) * k1 + s) + 1;
		}
		return k;
	}
}
