// Stand-in for the iTween library: ValueTo, MoveTo, MoveAdd, ScaleTo and RotateTo by "time" or
// "speed", local or world, once, looped or ping-pong; every easing is taken as linear. A tween is a
// component on its target that moves the value each frame and sends "onupdate" with it and, at the
// end, "oncomplete" (to "oncompletetarget" where one is given) by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		spring,
		easeInQuad,
		easeOutSine,
		easeInOutSine,
		easeOutElastic,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	static List<iTween> _tweens = new List<iTween>();

	string _kind;
	Hashtable _args;
	Vector3 _from;
	Vector3 _to;
	float _time;
	float _elapsed;
	bool _reverse;
	bool _stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) {
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "moveadd", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t._kind = kind;
		t._args = args;
		_tweens.Add(t);
	}

	public static void Stop()
	{
		foreach(iTween t in _tweens.ToArray()) {
			t.Halt();
		}
	}

	public static void Stop(GameObject target)
	{
		foreach(iTween t in target.GetComponents<iTween>()) {
			t.Halt();
		}
	}

	void Halt()
	{
		_stopped = true;
		_tweens.Remove(this);
		Destroy(this);
	}

	float Arg(string key, float current)
	{
		return _args.ContainsKey(key) ? Convert.ToSingle(_args[key]) : current;
	}

	bool local { get { return _args.ContainsKey("islocal") && (bool)_args["islocal"]; } }

	Vector3 current
	{
		get {
			switch(_kind) {
			case "move": return local ? transform.localPosition : transform.position;
			case "moveadd": return transform.localPosition;
			case "scale": return transform.localScale;
			case "rotate": return transform.eulerAngles;
			default: return new Vector3(Arg("from", 0), 0, 0);
			}
		}
		set {
			switch(_kind) {
			case "move":
				if(local) {
					transform.localPosition = value;
				} else {
					transform.position = value;
				}
				break;
			case "moveadd": transform.localPosition = value; break;
			case "scale": transform.localScale = value; break;
			case "rotate": transform.eulerAngles = value; break;
			default: Send("onupdate", value.x); break;
			}
		}
	}

	void Start()
	{
		_from = current;
		if(_kind == "value") {
			_to = new Vector3(Arg("to", 0), 0, 0);
		} else if(_kind == "moveadd") {
			_to = _from + new Vector3(Arg("x", 0), Arg("y", 0), Arg("z", 0));
		} else {
			_to = new Vector3(Arg("x", _from.x), Arg("y", _from.y), Arg("z", _from.z));
		}
		// Only x, y, z, from, to, speed and time are read, so iTween keys such as delay or
		// position have no effect here.
		float speed = Arg("speed", 0);
		_time = speed > 0 ? Vector3.Distance(_from, _to) / speed : Arg("time", 1.0f);
	}

	void Update()
	{
		if(_stopped) {
			return;
		}
		_elapsed += Time.deltaTime;
		float p = (_time <= 0 || _elapsed >= _time) ? 1.0f : _elapsed / _time;
		current = _from + (_to - _from) * (_reverse ? 1.0f - p : p);
		if(p < 1.0f) {
			return;
		}
		LoopType loop = _args.ContainsKey("looptype") ? (LoopType)_args["looptype"] : LoopType.none;
		if(loop == LoopType.none) {
			Halt();
			// No value is sent with oncomplete, while iTween passes oncompleteparams when one is
			// given.
			Send("oncomplete", null);
		} else {
			_elapsed = 0;
			_reverse = loop == LoopType.pingPong && !_reverse;
		}
	}

	void Send(string callback, object value)
	{
		if(!_args.ContainsKey(callback)) {
			return;
		}
		GameObject target = _args.ContainsKey(callback + "target") ? (GameObject)_args[callback + "target"] : gameObject;
		if(value == null) {
			target.SendMessage((string)_args[callback]);
		} else {
			target.SendMessage((string)_args[callback], value);
		}
	}
}
