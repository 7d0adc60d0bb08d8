// Stand-in for the iTween and GoKit plug-ins: the called moves, rotations and scales happen for real,
// linearly over their time (ease types are ignored), stepped by the engine's frames.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class TweenRun
{
	internal static readonly List<TweenRun> running = new List<TweenRun>();
	static TweenRun()
	{
		Host.PerFrame += Step;
		Host.Resetting += running.Clear;
	}

	internal Transform target;
	internal bool scale, unscaled;
	internal Vector3 from, to;
	internal float duration, elapsed;

	/// <summary>A new move or scale replaces the one running on the same target, as both libraries do.</summary>
	internal static void Start(Transform target, bool scale, Vector3 from, Vector3 to, float duration, bool unscaled)
	{
		running.RemoveAll(t => t.target == target && t.scale == scale);
		running.Add(new TweenRun { target = target, scale = scale, from = from, to = to, duration = duration, unscaled = unscaled });
		if (scale) target.localScale = from; else target.position = from;
	}

	internal static void Kill(Transform target) { running.RemoveAll(t => t.target == target); }

	static void Step()
	{
		foreach (var t in running.ToArray())
		{
			if (t.target == null) { running.Remove(t); continue; }
			t.elapsed += t.unscaled ? Host.FrameTime : Time.deltaTime;
			float k = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
			var v = Vector3.Lerp(t.from, t.to, k);
			if (t.scale) t.target.localScale = v; else t.target.position = v;
			if (k >= 1) running.Remove(t);
		}
	}
}

public class iTween
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, spring, easeOutBounce, easeOutElastic }

	/// <summary>Name/value pairs into a table.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i] as string ?? args[i].ToString()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (!args.ContainsKey("position")) return;
		float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
		TweenRun.Start(target.transform, false, target.transform.position, (Vector3)args["position"], time, false);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		TweenRun.Start(target.transform, true, target.transform.localScale, scale, time, false);
	}

	public static void Stop(GameObject target) { TweenRun.Kill(target.transform); }

	/// <summary>One step toward the position; called each frame it eases in over about `time` seconds.</summary>
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		var t = target.transform;
		t.position = time <= 0 ? position : Vector3.Lerp(t.position, position, Time.deltaTime / time);
	}

	public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
	{
		var t = target.transform;
		var goal = Quaternion.Euler(rotation);
		t.rotation = time <= 0 ? goal : Quaternion.Lerp(t.rotation, goal, Time.deltaTime / time);
	}
}

public enum GoEaseType { Linear, QuadIn, QuadOut, QuadInOut }
public enum GoUpdateType { Update, FixedUpdate, TimeScaleIndependentUpdate }

public class GoTweenConfig
{
	internal Vector3? endPosition, endScale;
	internal bool relative, unscaled;
	public GoTweenConfig position(Vector3 end, bool isRelative = false) { endPosition = end; relative = isRelative; return this; }
	public GoTweenConfig scale(Vector3 end, bool isRelative = false) { endScale = end; relative = isRelative; return this; }
	public GoTweenConfig setEaseType(GoEaseType ease) { return this; }
	public GoTweenConfig setUpdateType(GoUpdateType type) { unscaled = type == GoUpdateType.TimeScaleIndependentUpdate; return this; }
}

/// <summary>
/// GoTween here has no members and is not tied to the run that Go.to starts, so it cannot pause,
/// reverse or stop that run as a GoKit tween can.
/// </summary>
public class GoTween { }

public static class Go
{
	/// <summary>
	/// Only a Transform target is tweened here. Any other object gets an empty GoTween and nothing
	/// moves, while GoKit tweens the configured properties of any object.
	/// </summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		var t = target as Transform;
		if (t == null) return new GoTween();
		if (config.endPosition.HasValue)
			TweenRun.Start(t, false, t.position, config.relative ? t.position + config.endPosition.Value : config.endPosition.Value, duration, config.unscaled);
		if (config.endScale.HasValue)
			TweenRun.Start(t, true, t.localScale, config.relative ? t.localScale + config.endScale.Value : config.endScale.Value, duration, config.unscaled);
		return new GoTween();
	}

	public static void killAllTweensWithTarget(object target)
	{
		var t = target as Transform;
		if (t != null) TweenRun.Kill(t);
	}
}

public static class GoKitTweenExtensions
{
	public static GoTween positionTo(this Transform self, float duration, Vector3 end, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().position(end, isRelative));
	}
	public static GoTween scaleTo(this Transform self, float duration, Vector3 end, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().scale(end, isRelative));
	}
	/// <summary>From the given scale back to the current one.</summary>
	public static GoTween scaleFrom(this Transform self, float duration, Vector3 start, bool isRelative = false)
	{
		var end = self.localScale;
		TweenRun.Start(self, true, isRelative ? end + start : start, end, duration, false);
		return new GoTween();
	}
}
