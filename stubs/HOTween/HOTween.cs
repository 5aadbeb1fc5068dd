// Stand-in for HOTween: HOTween.To, TweenParms, SequenceParms, EaseType, and the hidden frame-loop object that advances the tweens.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Four ease types only; HOTween's EaseType has many more, such as the Back, Bounce and Elastic
	/// families.
	/// </summary>
	public enum EaseType { Linear, EaseInSine, EaseOutQuad, EaseOutCirc }

	public static class HOTween
	{
		static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();
		static HOTweenRunner runner;

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener(target, duration, parms);
			Play(t);
			return t;
		}

		internal static void Play(ABSTweenComponent c)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTweenRunner>();
			}
			if (!running.Contains(c)) running.Add(c);
		}

		internal static void Remove(ABSTweenComponent c) { running.Remove(c); }

		internal static void Step(float dt)
		{
			foreach (ABSTweenComponent c in running.ToArray())
			{
				try { c.Step(dt); }
				catch (Exception ex) { Debug.LogError(ex.ToString()); c.Kill(); }
				if (c.isComplete) running.Remove(c);
			}
		}
	}

	public class HOTweenRunner : MonoBehaviour
	{
		void Update() { HOTween.Step(Time.deltaTime); }
	}

	public class TweenParms
	{
		internal readonly List<object[]> props = new List<object[]>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endValue) { return Prop(propName, endValue, false); }
		public TweenParms Prop(string propName, object endValue, bool isRelative) { props.Add(new object[] { propName, endValue, isRelative }); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float delay) { this.delay = delay; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
	}

	/// <summary>
	/// Empty: HOTween's SequenceParms sets loops and callbacks, none of which this stub has.
	/// </summary>
	public class SequenceParms { }
}

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
