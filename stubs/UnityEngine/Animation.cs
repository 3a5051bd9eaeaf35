// Stand-in for the Unity engine's animation: named clips with the lengths that the scene gives,
// played over time by layer and wrap mode; curves; an Animator that only enters its state and tells
// its state machine behaviours. Nothing is drawn. Written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
		public int layer;
		public WrapMode wrapMode;
		public float time;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		/// <summary>For the scene: a clip of the given length in seconds. The first is the default clip.</summary>
		public void AddClip(string name, float length) { states.Add(new AnimationState { name = name, length = length }); }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name) { return this[name] != null && this[name].enabled; }

		public bool Play() { return states.Count > 0 && Play(states[0].name); }

		/// <summary>Stops the other clips of its layer; a clip that is already playing goes on.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states)
				if (s != state && s.layer == state.layer) s.enabled = false;
			if (!state.enabled)
			{
				state.enabled = true;
				state.time = 0;
			}
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0;
			}
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time < s.length) continue;
				if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.time = s.length > 0 ? s.time % s.length : 0;
				else if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
				else
				{
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public WrapMode preWrapMode;
		public WrapMode postWrapMode;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		/// <summary>Straight lines between keys; outside them the wrap modes clamp, loop or ping-pong.</summary>
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0;
			float start = keys[0].time, end = keys[keys.Length - 1].time, length = end - start;
			if (length > 0 && (time < start || time > end))
			{
				WrapMode mode = time < start ? preWrapMode : postWrapMode;
				float u = time - start;
				if (mode == WrapMode.Loop) time = start + Mod(u, length);
				else if (mode == WrapMode.PingPong)
				{
					u = Mod(u, 2 * length);
					time = start + (u > length ? 2 * length - u : u);
				}
			}
			if (time <= start) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time > keys[i].time) continue;
				Keyframe a = keys[i - 1], b = keys[i];
				return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
			}
			return keys[keys.Length - 1].value;
		}

		static float Mod(float a, float b) { return a - b * (float)Math.Floor(a / b); }
	}

	public class ScriptableObject : Object { }

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		/// <summary>For the scene: the state machine behaviours of the default state.</summary>
		public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		bool entered;
		int state;

		public float normalizedTime { get; private set; }

		/// <summary>Jumps to a state (0: the current one) at a normalized time.</summary>
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			this.normalizedTime = normalizedTime;
			if (stateNameHash != 0 && stateNameHash != state)
			{
				state = stateNameHash;
				Enter();
			}
		}

		internal void Advance(float dt)
		{
			if (!entered) Enter();
		}

		void Enter()
		{
			entered = true;
			foreach (StateMachineBehaviour b in behaviours.ToArray())
				b.OnStateEnter(this, new AnimatorStateInfo { normalizedTime = normalizedTime }, 0);
		}
	}
}
