// Stand-in for the tween libraries (HOTween, iTween, the Easing functions, and GoKit's GoTween with
// its GetTween() extension): tweens run over the frames on a hidden runner object, set the named
// member of their target by reflection, then call their completion callback or send their message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>One running tween. Every library below makes these.</summary>
public class GoTween {
	internal class Prop {
		public string name;
		public object end, start;
		public bool relative;
	}

	internal enum Loop { None, Restart, PingPong }

	internal object target;
	internal GameObject owner;
	internal float duration, delay, elapsed;
	internal Func<float, float> ease = t => t;
	internal readonly List<Prop> props = new List<Prop>();
	internal Action onComplete;
	internal Loop loop;
	bool _started;
	public bool isComplete;

	/// <summary>Jumps to the end, stops, and calls the completion.</summary>
	public void complete() {
		if(isComplete) return;
		if(!_started) Begin();
		Apply(1);
		Finish();
	}

	internal bool TargetGone() {
		var o = target as UnityEngine.Object;
		return (!ReferenceEquals(o, null) && o == null) || (!ReferenceEquals(owner, null) && owner == null);
	}

	internal void Step(float dt) {
		if(delay > 0) {
			delay -= dt;
			if(delay > 0) return;
			dt = -delay;
			delay = 0;
		}
		if(!_started) Begin();
		elapsed += dt;
		if(loop == Loop.None) {
			if(elapsed >= duration) { Apply(1); Finish(); }
			else Apply(ease(elapsed / duration));
			return;
		}
		float cycles = duration <= 0 ? 0 : elapsed / duration;
		int n = (int)Math.Floor(cycles);
		float frac = cycles - n;
		if(loop == Loop.PingPong && n % 2 == 1) frac = 1 - frac;
		Apply(ease(frac));
	}

	void Begin() {
		_started = true;
		foreach(Prop p in props) {
			p.start = Get(p.name);
			if(p.relative) p.end = Add(p.start, p.end);
		}
	}

	void Finish() {
		isComplete = true;
		TweenRunner.Remove(this);
		if(onComplete != null) onComplete();
	}

	void Apply(float t) {
		foreach(Prop p in props) Set(p.name, Lerp(p.start, p.end, t));
	}

	object Get(string name) {
		Type type = target.GetType();
		PropertyInfo pi = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		if(pi != null) return pi.GetValue(target, null);
		FieldInfo fi = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
		if(fi != null) return fi.GetValue(target);
		throw new MissingMemberException(type.Name, name);
	}

	void Set(string name, object value) {
		Type type = target.GetType();
		PropertyInfo pi = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		if(pi != null) { pi.SetValue(target, Convert(value, pi.PropertyType), null); return; }
		FieldInfo fi = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
		if(fi != null) fi.SetValue(target, Convert(value, fi.FieldType));
	}

	static object Convert(object value, Type type) {
		if(type == typeof(Quaternion) && value is Vector3) return Quaternion.Euler((Vector3)value);
		if(type == typeof(Vector3) && value is Quaternion) return ((Quaternion)value).eulerAngles;
		if(type.IsPrimitive && !type.IsInstanceOfType(value)) return System.Convert.ChangeType(value, type);
		return value;
	}

	static object Add(object a, object b) {
		if(a is Vector3) return (Vector3)a + ToVector3(b);
		if(a is Vector2) { Vector2 va = (Vector2)a, vb = (Vector2)b; return new Vector2(va.x + vb.x, va.y + vb.y); }
		if(a is Quaternion) return Quaternion.Euler(((Quaternion)a).eulerAngles + ToVector3(b));
		if(a is Color) { Color ca = (Color)a, cb = (Color)b; return new Color(ca.r + cb.r, ca.g + cb.g, ca.b + cb.b, ca.a + cb.a); }
		if(a is int) return (int)a + System.Convert.ToInt32(b);
		return System.Convert.ToSingle(a) + System.Convert.ToSingle(b);
	}

	static Vector3 ToVector3(object v) {
		if(v is Quaternion) return ((Quaternion)v).eulerAngles;
		if(v is Vector2) return (Vector2)v;
		return (Vector3)v;
	}

	static object Lerp(object a, object b, float t) {
		if(a is Vector3) { Vector3 va = (Vector3)a; return va + (ToVector3(b) - va) * t; }
		if(a is Vector2) { Vector2 va = (Vector2)a, vb = (Vector2)b; return new Vector2(va.x + (vb.x - va.x) * t, va.y + (vb.y - va.y) * t); }
		if(a is Quaternion) { Vector3 ea = ((Quaternion)a).eulerAngles; return Quaternion.Euler(ea + (ToVector3(b) - ea) * t); }
		if(a is Color) {
			Color ca = (Color)a, cb = (Color)b;
			return new Color(ca.r + (cb.r - ca.r) * t, ca.g + (cb.g - ca.g) * t, ca.b + (cb.b - ca.b) * t, ca.a + (cb.a - ca.a) * t);
		}
		float fa = System.Convert.ToSingle(a), fb = System.Convert.ToSingle(b);
		float f = fa + (fb - fa) * t;
		if(a is int) return (int)Math.Round(f);
		return f;
	}

	internal static GameObject OwnerOf(object target) {
		if(target is GameObject) return (GameObject)target;
		if(target is Component) return ((Component)target).gameObject;
		return null;
	}
}

public static class GoTweenExtensions {
	/// <summary>The tween last started on this object that is still running, or null.</summary>
	public static GoTween GetTween(this GameObject go) {
		return TweenRunner.Find(t => t.owner == go);
	}
}

/// <summary>The hidden object whose Update moves every tween on by the frame time.</summary>
public class TweenRunner : MonoBehaviour {
	static TweenRunner _runner;
	readonly List<GoTween> _tweens = new List<GoTween>();

	static TweenRunner Runner {
		get {
			if(_runner == null) {
				GameObject go = new GameObject("~TweenRunner");
				DontDestroyOnLoad(go);
				_runner = go.AddComponent<TweenRunner>();
			}
			return _runner;
		}
	}

	internal static GoTween Add(GoTween tween) {
		Runner._tweens.Add(tween);
		return tween;
	}

	internal static void Remove(GoTween tween) {
		if(_runner != null) _runner._tweens.Remove(tween);
	}

	internal static GoTween Find(Predicate<GoTween> match) {
		return _runner == null ? null : _runner._tweens.FindLast(match);
	}

	internal static void RemoveAll(Predicate<GoTween> match) {
		if(_runner != null) _runner._tweens.RemoveAll(match);
	}

	public void Update() {
		foreach(GoTween tween in _tweens.ToArray()) {
			if(tween.isComplete) continue;
			if(tween.TargetGone()) { _tweens.Remove(tween); continue; }
			tween.Step(Time.deltaTime);
		}
	}
}

/// <summary>Ease curves by name ("easeOutCubic", "EaseInOutSine", "linear"...).</summary>
static class EaseCurves {
	static readonly Dictionary<string, Func<float, float>> _in = new Dictionary<string, Func<float, float>> {
		{ "sine", t => 1 - (float)Math.Cos(t * Math.PI / 2) },
		{ "quad", t => t * t },
		{ "cubic", t => t * t * t },
		{ "quart", t => t * t * t * t },
		{ "quint", t => t * t * t * t * t },
		{ "expo", t => t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1)) },
		{ "circ", t => 1 - (float)Math.Sqrt(1 - t * t) },
		{ "back", t => t * t * (2.70158f * t - 1.70158f) },
	};

	public static Func<float, float> In(string family) { return _in[family]; }
	public static Func<float, float> Out(string family) { var f = _in[family]; return t => 1 - f(1 - t); }
	public static Func<float, float> InOut(string family) {
		var f = _in[family];
		return t => t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
	}

	public static Func<float, float> ByName(string name) {
		string n = name.ToLowerInvariant();
		if(n.StartsWith("ease")) n = n.Substring(4);
		foreach(string family in _in.Keys) {
			if(n == "inout" + family) return InOut(family);
			if(n == "in" + family) return In(family);
			if(n == "out" + family) return Out(family);
		}
		return t => t;
	}
}

/// <summary>Ease functions, used as an iTween "easetype" value.</summary>
public static class Easing {
	public static class Cubic {
		public static readonly Func<float, float> In = EaseCurves.In("cubic"), Out = EaseCurves.Out("cubic"), InOut = EaseCurves.InOut("cubic");
	}
	public static class Circular {
		public static readonly Func<float, float> In = EaseCurves.In("circ"), Out = EaseCurves.Out("circ"), InOut = EaseCurves.InOut("circ");
	}
}

public class iTween {
	public enum EaseType {
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, easeInBack, easeOutBack, easeInOutBack
	}

	public enum LoopType { none, loop, pingPong }

	/// <summary>Key, value, key, value... Keys are kept lower case, so "easeType" and "easetype" are one.</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	/// <summary>By "amount", in the object's own space.</summary>
	public static void MoveAdd(GameObject target, Hashtable args) {
		args = Clean(args);
		Start(target, target.transform, "localPosition", args["amount"], true, args);
	}

	/// <summary>To "scale"; without one the scale stays as it is.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		args = Clean(args);
		object scale = args.ContainsKey("scale") ? Vec(args["scale"], true) : target.transform.localScale;
		Start(target, target.transform, "localScale", scale, false, args);
	}

	/// <summary>Stops the object's tweens where they are, with no completion.</summary>
	public static void Stop(GameObject target) {
		if(target == null) return;
		TweenRunner.RemoveAll(t => t is ITweenTween && t.owner == target);
	}

	class ITweenTween : GoTween {}

	static Hashtable Clean(Hashtable args) {
		Hashtable h = new Hashtable();
		foreach(DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return h;
	}

	static object Vec(object v, bool scale) {
		if(v is Transform) return scale ? ((Transform)v).localScale : ((Transform)v).position;
		return v;
	}

	static void Start(GameObject go, object target, string prop, object end, bool relative, Hashtable args) {
		if(go == null) return;
		// A new tween of the same member replaces the one already running, as in iTween.
		TweenRunner.RemoveAll(t => t is ITweenTween && t.owner == go && t.props[0].name == prop);
		ITweenTween tween = new ITweenTween { target = target, owner = go };
		tween.props.Add(new GoTween.Prop { name = prop, end = end, relative = relative });
		tween.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
		tween.ease = Ease(args.ContainsKey("easetype") ? args["easetype"] : null);
		object loop = args.ContainsKey("looptype") ? args["looptype"] : null;
		string loopName = loop == null ? "none" : loop.ToString();
		tween.loop = loopName == "pingPong" ? GoTween.Loop.PingPong : loopName == "loop" ? GoTween.Loop.Restart : GoTween.Loop.None;
		if(args.ContainsKey("oncomplete")) {
			string method = args["oncomplete"].ToString();
			object param = args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null;
			GameObject receiver = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : go;
			tween.onComplete = () => {
				if(receiver != null) receiver.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
			};
		}
		TweenRunner.Add(tween);
	}

	static Func<float, float> Ease(object ease) {
		if(ease == null) return EaseCurves.ByName("easeOutExpo");
		// A Func<float, float> given as "easetype" is used as the curve itself, and a name that
		// matches no curve gives a linear tween (see ByName). iTween itself reads this value only
		// as one of its EaseType values or that value's name.
		if(ease is Func<float, float>) return (Func<float, float>)ease;
		return EaseCurves.ByName(ease.ToString());
	}
}

namespace Holoville.HOTween {

	public enum EaseType {
		Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad,
		EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInQuart, EaseOutQuart, EaseInOutQuart,
		EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseInExpo, EaseOutExpo, EaseInOutExpo,
		EaseInCirc, EaseOutCirc, EaseInOutCirc, EaseInBack, EaseOutBack, EaseInOutBack
	}

	public class TweenDelegate {
		public delegate void TweenCallback();
	}

	public class Tweener : GoTween {}

	/// <summary>The settings of one tween: members to change, ease, delay, completion.</summary>
	public class TweenParms {
		internal readonly List<GoTween.Prop> props = new List<GoTween.Prop>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string name, object endValue) { return Prop(name, endValue, false); }
		public TweenParms Prop(string name, object endValue, bool isRelative) {
			props.Add(new GoTween.Prop { name = name, end = endValue, relative = isRelative });
			return this;
		}
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	public static class HOTween {
		public static Tweener To(object target, float duration, string propName, object endVal) {
			return To(target, duration, new TweenParms().Prop(propName, endVal));
		}

		public static Tweener To(object target, float duration, string propName, object endVal, bool isRelative, EaseType easeType, float delay) {
			return To(target, duration, new TweenParms().Prop(propName, endVal, isRelative).Ease(easeType).Delay(delay));
		}

		public static Tweener To(object target, float duration, TweenParms parms) {
			Tweener tween = new Tweener { target = target, owner = GoTween.OwnerOf(target), duration = duration, delay = parms.delay };
			foreach(GoTween.Prop p in parms.props) tween.props.Add(new GoTween.Prop { name = p.name, end = p.end, relative = p.relative });
			tween.ease = EaseCurves.ByName(parms.ease.ToString());
			TweenDelegate.TweenCallback callback = parms.onComplete;
			if(callback != null) tween.onComplete = () => callback();
			TweenRunner.Add(tween);
			return tween;
		}
	}
}
