// Stand-in for iTween (tweening script): one tween component per call, run by the frame loop, callbacks sent by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static readonly List<iTween> running = new List<iTween>();

	readonly Hashtable args = new Hashtable();
	string type;
	float time, delay, elapsed;
	bool started, stopped, isLocal;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }

	public static void Stop(GameObject target)
	{
		running.RemoveAll(t => t == null);
		foreach (var t in running.ToArray())
			if (t.gameObject == target) t.Finish();
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		running.RemoveAll(t => t == null);
		var tween = target.AddComponent<iTween>();
		tween.type = type;
		foreach (DictionaryEntry e in args) tween.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		tween.time = tween.Num("time", 1f);
		tween.delay = tween.Num("delay", 0f);
		tween.isLocal = tween.args.Contains("islocal") && Convert.ToBoolean(tween.args["islocal"]);
		running.Add(tween);
	}

	float Num(string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		float t = time <= 0f ? 1f : (elapsed - delay) / time;
		bool done = t >= 0.9999f;
		float e = done ? 1f : Ease(t);
		float value = from.x + (to.x - from.x) * e;
		var v = new Vector3(value, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
		if (type == "move" && isLocal) transform.localPosition = v;
		else if (type == "move") transform.position = v;
		else if (type == "scale") transform.localScale = v;
		else if (type == "rotate") transform.rotation = ZRotation(v.z);
		// Callbacks go without iTween's onupdateparams or oncompleteparams; only a value tween
		// passes an argument.
		Send("onupdate", type == "value" ? (object)value : null);
		if (!done) return;
		Finish();
		Send("oncomplete", null);
	}

	// Start values are taken when the tween starts running, as iTween does; axes not given keep their start value.
	void Begin()
	{
		started = true;
		// A newer move/scale/rotate tween on the same object replaces the running one.
		foreach (var t in running.ToArray())
			if (t != this && t != null && t.started && !t.stopped && t.type == type && type != "value" && t.gameObject == gameObject) t.Finish();
		if (type == "value") {
			from = new Vector3(Num("from", 0f), 0f, 0f);
			to = new Vector3(Num("to", 0f), 0f, 0f);
			return;
		}
		if (type == "rotate") {
			// UI rotation is about z only; the shorter way round is taken.
			float z = 2f * MathF.Atan2(transform.rotation.z, transform.rotation.w) * 180f / MathF.PI;
			float turn = ((Num("z", z) - z) % 360f + 540f) % 360f - 180f;
			from = new Vector3(0f, 0f, z);
			to = new Vector3(0f, 0f, z + turn);
			return;
		}
		from = type == "scale" ? transform.localScale : isLocal ? transform.localPosition : transform.position;
		// Only the x, y and z keys set the target; iTween's position and scale arguments are
		// ignored here.
		to = new Vector3(Num("x", from.x), Num("y", from.y), Num("z", from.z));
	}

	// The ease types callers name; iTween's default is easeOutExpo.
	float Ease(float t)
	{
		// Names not listed, such as iTween's linear, get easeOutExpo in this stub.
		switch (args.Contains("easetype") ? args["easetype"].ToString().ToLowerInvariant() : "easeoutexpo") {
			case "easeinquad": return t * t;
			case "easeoutquad": return t * (2f - t);
			case "easeinoutexpo":
				return t < 0.5f ? 0.5f * MathF.Pow(2f, 10f * (2f * t - 1f)) : 0.5f * (2f - MathF.Pow(2f, -10f * (2f * t - 1f)));
			default: return 1f - MathF.Pow(2f, -10f * t);
		}
	}

	static Quaternion ZRotation(float degrees)
	{
		float half = degrees * MathF.PI / 360f;
		return new Quaternion(0f, 0f, MathF.Sin(half), MathF.Cos(half));
	}

	void Send(string key, object value)
	{
		if (!args.Contains(key)) return;
		var target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		string method = args[key].ToString();
		if (value == null) target.SendMessage(method);
		else target.SendMessage(method, value);
	}

	void Finish()
	{
		stopped = true;
		running.Remove(this);
		Destroy(this);
	}
}
