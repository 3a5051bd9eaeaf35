// Stand-in for the tween library that the demo screens use (GoTween, GoTweenConfig, GoTweenChain,
// GoTweenFlow, GoTweenCollectionConfig) and its demo base BaseDemoGUI: tweens of position,
// euler angles and a material colour with easing, iterations and ping-pong; a chain plays its
// tweens in turn, a flow starts each at its insert time. Written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only two ease types exist here, where GoKit offers many more.
/// </summary>
public enum GoEaseType { Linear, QuadIn }

public enum GoLoopType { RestartFromBeginning, PingPong }

public class GoTweenConfig
{
	internal readonly List<Func<Transform, Action<float>>> properties = new List<Func<Transform, Action<float>>>();
	internal GoEaseType easeType;
	internal int iterations = 1;
	internal GoLoopType loopType;

	public GoTweenConfig setEaseType(GoEaseType type)
	{
		easeType = type;
		return this;
	}

	public GoTweenConfig setIterations(int count, GoLoopType loop = GoLoopType.RestartFromBeginning)
	{
		// GoKit plays forever on an iteration count of -1; this stub has no endless loop, and the
		// count only multiplies the duration.
		iterations = count;
		loopType = loop;
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(t =>
		{
			Vector3 start = t.position, end = isRelative ? start + endValue : endValue;
			return e => t.position = start + (end - start) * e;
		});
		return this;
	}

	public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(t =>
		{
			Vector3 start = t.eulerAngles, end = isRelative ? start + endValue : endValue;
			return e => t.eulerAngles = start + (end - start) * e;
		});
		return this;
	}

	public GoTweenConfig materialColor(Color endValue, string propertyName = "_Color", bool isRelative = false)
	{
		properties.Add(t =>
		{
			Material m = t.GetComponent<Renderer>().material;
			Color start = m.GetColor(propertyName);
			return e => m.SetColor(propertyName, Color.Lerp(start, endValue, e));
		});
		return this;
	}
}

public abstract class AbstractGoTween
{
	Action<AbstractGoTween> onComplete;
	bool playing;
	float elapsed;

	public bool isComplete { get; private set; }

	internal abstract float duration { get; }

	/// <summary>Puts the tween at a time from its start, 0 to duration.</summary>
	internal abstract void goTo(float time);

	internal abstract void reset();

	public void setOnCompleteHandler(Action<AbstractGoTween> handler) { onComplete = handler; }

	public void play() { playing = true; }

	public void update(float deltaTime)
	{
		if (!playing || isComplete) return;
		elapsed = Math.Min(elapsed + deltaTime, duration);
		goTo(elapsed);
		if (elapsed < duration) return;
		isComplete = true;
		onComplete?.Invoke(this);
	}
}

public class GoTween : AbstractGoTween
{
	readonly Transform target;
	readonly float iterationDuration;
	readonly GoTweenConfig config;
	List<Action<float>> setters;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		// Only a Transform target works here, and the cast throws for any other; GoKit tweens
		// properties of any target object.
		this.target = (Transform)target;
		iterationDuration = duration;
		this.config = config;
	}

	internal override float duration { get { return iterationDuration * config.iterations; } }

	internal override void reset() { setters = null; }

	internal override void goTo(float time)
	{
		if (setters == null) setters = config.properties.ConvertAll(p => p(target));
		int iteration = Math.Min((int)(time / iterationDuration), config.iterations - 1);
		float t = Math.Min(1f, (time - iteration * iterationDuration) / iterationDuration);
		if (config.loopType == GoLoopType.PingPong && iteration % 2 == 1) t = 1 - t;
		float eased = config.easeType == GoEaseType.QuadIn ? t * t : t;
		foreach (Action<float> set in setters) set(eased);
	}
}

public class GoTweenCollectionConfig
{
	internal int iterations = 1;

	public GoTweenCollectionConfig setIterations(int count)
	{
		iterations = count;
		return this;
	}
}

/// <summary>Tweens placed on a timeline, each run while its time lasts and settled at its end.</summary>
public abstract class GoTweenCollection : AbstractGoTween
{
	readonly List<KeyValuePair<float, AbstractGoTween>> timeline = new List<KeyValuePair<float, AbstractGoTween>>();
	readonly HashSet<AbstractGoTween> settled = new HashSet<AbstractGoTween>();
	readonly int iterations;
	int iteration;

	protected GoTweenCollection(GoTweenCollectionConfig config) { iterations = config.iterations; }

	protected float length { get; private set; }

	protected void add(float start, AbstractGoTween tween)
	{
		timeline.Add(new KeyValuePair<float, AbstractGoTween>(start, tween));
		length = Math.Max(length, start + tween.duration);
	}

	internal override float duration { get { return length * iterations; } }

	internal override void reset()
	{
		iteration = 0;
		settled.Clear();
		foreach (var entry in timeline) entry.Value.reset();
	}

	internal override void goTo(float time)
	{
		int now = Math.Min((int)(time / length), iterations - 1);
		if (now != iteration)
		{
			run(length);
			reset();
			iteration = now;
		}
		run(time - now * length);
	}

	void run(float local)
	{
		foreach (var entry in timeline)
		{
			AbstractGoTween tween = entry.Value;
			if (local < entry.Key || settled.Contains(tween)) continue;
			tween.goTo(Math.Min(local - entry.Key, tween.duration));
			if (local >= entry.Key + tween.duration) settled.Add(tween);
		}
	}
}

public class GoTweenChain : GoTweenCollection
{
	public GoTweenChain(GoTweenCollectionConfig config) : base(config) { }

	/// <summary>Starts the tween when the ones before it have ended.</summary>
	public GoTweenChain append(AbstractGoTween tween)
	{
		add(length, tween);
		return this;
	}
}

public class GoTweenFlow : GoTweenCollection
{
	public GoTweenFlow(GoTweenCollectionConfig config) : base(config) { }

	public GoTweenFlow insert(float startTime, AbstractGoTween tween)
	{
		add(startTime, tween);
		return this;
	}
}

/// <summary>The demo screens' base: plays its tween and advances it each frame.</summary>
public class BaseDemoGUI : MonoBehaviour
{
	protected AbstractGoTween _tween;

	void Update()
	{
		if (_tween == null) return;
		// GoKit's own manager advances running tweens; here only this Update does, so a tween not
		// held in _tween never moves.
		_tween.play();
		_tween.update(Time.deltaTime);
	}
}
