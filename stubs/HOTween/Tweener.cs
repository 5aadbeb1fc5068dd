// Stand-in for HOTween: Tweener (moves named fields/properties by reflection) and Sequence (tweens and callbacks on one time line).
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public interface IHOTweenComponent
	{
		bool isComplete { get; }
	}

	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		protected float elapsed;
		protected bool complete;
		internal bool paused;
		internal TweenDelegate.TweenCallback onComplete;

		public bool isComplete { get { return complete; } }
		public abstract float fullDuration { get; }

		internal void Step(float dt)
		{
			if (paused || complete) return;
			elapsed += dt;
			Seek(elapsed);
		}

		// Moves this component's time line to t (time since its start).
		internal abstract void Seek(float t);

		internal void Kill() { complete = true; }

		protected void Complete()
		{
			complete = true;
			Call(onComplete);
		}

		// A failing callback is reported and the time line goes on.
		internal static void Call(TweenDelegate.TweenCallback callback)
		{
			try { if (callback != null) callback(); }
			catch (Exception ex) { Debug.LogError(ex.ToString()); }
		}
	}

	/// <summary>
	/// Has no loops, no OnStart or OnUpdate callbacks and no public Play, Pause or Kill, which
	/// HOTween's Tweener offers.
	/// </summary>
	public class Tweener : ABSTweenComponent
	{
		class Prop
		{
			public string name;
			public object end, startVal, endVal;
			public bool relative, euler;
			public PropertyInfo property;
			public FieldInfo field;
		}

		readonly object target;
		readonly float duration, delay;
		readonly EaseType ease;
		readonly List<Prop> props = new List<Prop>();
		bool started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			delay = parms.delay;
			ease = parms.ease;
			onComplete = parms.onComplete;
			foreach (object[] p in parms.props) props.Add(new Prop { name = (string)p[0], end = p[1], relative = (bool)p[2] });
		}

		public override float fullDuration { get { return delay + duration; } }

		internal override void Seek(float t)
		{
			if (complete) return;
			UnityEngine.Object uo = target as UnityEngine.Object;
			if (target == null || (uo is object && uo == null)) { complete = true; return; }
			if (t < delay) return;
			if (!started) Startup();
			float f = duration > 0f ? Mathf.Clamp01((t - delay) / duration) : 1f;
			float e = Ease(f);
			foreach (Prop p in props) Set(p, Lerp(p.startVal, p.endVal, e));
			if (f >= 1f) Complete();
		}

		// Start values are taken when the tween starts, so relative moves chain in a sequence.
		void Startup()
		{
			started = true;
			Type type = target.GetType();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (Prop p in props.ToArray())
			{
				p.property = type.GetProperty(p.name, flags);
				if (p.property == null) p.field = type.GetField(p.name, flags);
				if (p.property == null && p.field == null)
				{
					Debug.LogWarning("HOTween: " + type.Name + " has no property or field " + p.name);
					props.Remove(p);
					continue;
				}
				object cur = p.property != null ? p.property.GetValue(target, null) : p.field.GetValue(target);
				p.euler = cur is Quaternion && p.end is Vector3;
				p.startVal = p.euler ? ((Quaternion)cur).eulerAngles : cur;
				object end = p.end is Vector3 && cur is Vector2 ? (object)(Vector2)(Vector3)p.end : p.end;
				p.endVal = p.relative ? Add(p.startVal, end) : end;
			}
		}

		void Set(Prop p, object v)
		{
			if (p.euler) v = Quaternion.Euler((Vector3)v);
			if (p.property != null) p.property.SetValue(target, v, null);
			else p.field.SetValue(target, v);
		}

		float Ease(float t)
		{
			switch (ease)
			{
				case EaseType.EaseInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
				case EaseType.EaseOutQuad: return -t * (t - 2f);
				case EaseType.EaseOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
				default: return t;
			}
		}

		static object Add(object a, object b)
		{
			if (a is float) return (float)a + Convert.ToSingle(b);
			if (a is int) return (int)a + Convert.ToInt32(b);
			if (a is Vector2) return (Vector2)a + (Vector2)b;
			if (a is Vector3) return (Vector3)a + (Vector3)b;
			if (a is Color) return (Color)a + (Color)b;
			throw new NotSupportedException("HOTween: relative " + a.GetType().Name);
		}

		/// <summary>
		/// Only float, int, Vector2, Vector3, Color and Quaternion values can be tweened here;
		/// HOTween's plugins also take other types such as Vector4, Rect and strings, which this
		/// stub rejects with NotSupportedException.
		/// </summary>
		static object Lerp(object a, object b, float t)
		{
			if (a is float) return (float)a + (Convert.ToSingle(b) - (float)a) * t;
			if (a is int) return (int)Math.Round((int)a + (Convert.ToInt32(b) - (int)a) * t);
			if (a is Vector2) return (Vector2)a + ((Vector2)b - (Vector2)a) * t;
			if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
			if (a is Color) return (Color)a + ((Color)b - (Color)a) * t;
			if (a is Quaternion) return Quaternion.Slerp((Quaternion)a, (Quaternion)b, t);
			throw new NotSupportedException("HOTween: tween of " + a.GetType().Name);
		}
	}

	/// <summary>
	/// Plays once and forward only: there is no Insert, Prepend, Rewind or Restart as in HOTween's
	/// Sequence, and the constructor ignores its SequenceParms.
	/// </summary>
	public class Sequence : ABSTweenComponent
	{
		class Item
		{
			public float start;
			public ABSTweenComponent tween;
			public TweenDelegate.TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> items = new List<Item>();
		float duration;
		int version;

		public Sequence(SequenceParms parms) { paused = true; }

		public override float fullDuration { get { return duration; } }

		public float Append(IHOTweenComponent twMember)
		{
			ABSTweenComponent c = (ABSTweenComponent)twMember;
			HOTween.Remove(c);
			Add(new Item { start = duration, tween = c });
			duration += c.fullDuration;
			return duration;
		}

		public float AppendCallback(TweenDelegate.TweenCallback callback)
		{
			Add(new Item { start = duration, callback = callback });
			return duration;
		}

		public float InsertCallback(float time, TweenDelegate.TweenCallback callback)
		{
			Add(new Item { start = time, callback = callback });
			duration = Mathf.Max(duration, time);
			return duration;
		}

		void Add(Item item)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].start > item.start) i--;
			items.Insert(i, item);
		}

		public void Play() { paused = false; if (!complete) HOTween.Play(this); }
		public void PlayForward() { Play(); }

		// Drops the tweens and callbacks and rewinds, so the sequence can be filled again.
		public void Clear()
		{
			items.Clear();
			duration = 0f;
			elapsed = 0f;
			complete = false;
			version++;
		}

		internal override void Seek(float t)
		{
			int v = version;
			foreach (Item it in items.ToArray())
			{
				if (t < it.start) break;
				if (it.tween != null) it.tween.Seek(t - it.start);
				else if (!it.fired) { it.fired = true; Call(it.callback); }
				if (v != version) return;
			}
			if (t >= duration && !complete) Complete();
		}
	}
}
