// Stand-in for DOTween (DG.Tweening): linear tweens of Vector3, Color and float advanced once a
// frame by the engine stand-in, with delay, loops, completion callbacks, KillAll and CompleteAll.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback ();

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public class Tweener
	{
		internal Action<float> apply;
		internal Action capture;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool started, finished, backwards;
		TweenCallback onComplete;

		public Tweener OnComplete (TweenCallback action) { onComplete = action; return this; }
		public Tweener SetDelay (float d) { delay = d; return this; }
		public Tweener SetLoops (int count, LoopType type) { loops = count; loopType = type; return this; }

		internal void Update (float dt)
		{
			if (delay > 0) {
				delay -= dt;
				if (delay > 0)
					return;
				dt = -delay;
			}
			if (!started) {
				started = true;
				capture ();
			}
			elapsed += dt;
			// Progress here is linear; DOTween eases with OutQuad unless told otherwise.
			float t = duration > 0 ? Math.Min (elapsed / duration, 1f) : 1f;
			apply (backwards ? 1f - t : t);
			if (t < 1f)
				return;
			if (loops < 0 || --loops > 0) {
				elapsed = 0;
				backwards = loopType == LoopType.Yoyo && !backwards;
			} else
				Complete ();
		}

		internal void Complete ()
		{
			if (finished)
				return;
			if (!started)
				capture ();
			finished = true;
			apply (1f);
			if (onComplete != null)
				onComplete ();
		}
	}

	public static class DOTween
	{
		static List<Tweener> tweens = new List<Tweener> ();

		static DOTween ()
		{
			EngineHost.frameUpdate += () => {
				foreach (Tweener t in tweens.ToArray ())
					if (!t.finished)
						t.Update (Time.deltaTime);
				tweens.RemoveAll (t => t.finished);
			};
		}

		static Tweener Add<T> (Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
		{
			T start = default(T);
			Tweener t = new Tweener { duration = duration };
			t.capture = () => start = getter ();
			t.apply = f => setter (lerp (start, end, f));
			tweens.Add (t);
			return t;
		}

		public static Tweener To (Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration) { return Add (getter, setter, end, duration, Vector3.Lerp); }
		public static Tweener To (Func<Color> getter, Action<Color> setter, Color end, float duration) { return Add (getter, setter, end, duration, Color.Lerp); }
		public static Tweener To (Func<float> getter, Action<float> setter, float end, float duration) { return Add (getter, setter, end, duration, (a, b, f) => a + (b - a) * f); }

		public static void KillAll ()
		{
			foreach (Tweener t in tweens)
				t.finished = true;
			tweens.Clear ();
		}

		/// <summary>Sends every finite tween to its end, running its OnComplete.</summary>
		public static void CompleteAll ()
		{
			foreach (Tweener t in tweens.ToArray ())
				if (t.loops >= 0)
					t.Complete ();
			tweens.RemoveAll (t => t.finished);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale (this Transform transform, float end, float duration)
		{
			return DOTween.To (() => transform.localScale, x => transform.localScale = x, new Vector3 (end, end, end), duration);
		}
	}
}
