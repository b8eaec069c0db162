// Stand-in for HOTween (Holoville.HOTween): tweens a named property of an object (here a sprite's colour)
// over scaled game time, with a delay and a completion callback.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType { Linear }

	public delegate void TweenCallback();

	public class TweenParms {
		internal string property;
		internal object endValue;
		internal float delay;
		internal TweenCallback onComplete;

		public TweenParms Prop(string name, object endValue) { property = name; this.endValue = endValue; return this; }
		public TweenParms Ease(EaseType ease) { return this; }
		public TweenParms Delay(float delay) { this.delay = delay; return this; }
		public TweenParms OnComplete(TweenCallback callback) { onComplete = callback; return this; }
	}

	public class Tweener {
		internal object target;
		internal PropertyInfo property;
		internal TweenParms parms;
		internal float duration, elapsed;
		internal Color from;
		internal bool started, killed;
	}

	public static class HOTween {
		static List<Tweener> tweens = new List<Tweener>();
		static GameObject driver;

		public static void Init() {
			if (driver == null) {
				tweens.Clear();
				driver = new GameObject("HOTween");
				Object.DontDestroyOnLoad(driver);
				driver.AddComponent<HOTweenDriver>();
			}
		}

		public static Tweener To(object target, float duration, TweenParms parms) {
			Init();
			Tweener t = new Tweener { target = target, duration = duration, parms = parms };
			t.property = target.GetType().GetProperty(parms.property);
			tweens.Add(t);
			return t;
		}

		public static void Kill(Tweener t) {
			t.killed = true;
			tweens.Remove(t);
		}

		internal static void Update(float delta) {
			foreach (Tweener t in tweens.ToArray()) {
				if (t.killed || t.target is Object o && o == null) {
					tweens.Remove(t);
					continue;
				}
				t.elapsed += delta;
				if (t.elapsed < t.parms.delay) {
					continue;
				}
				if (!t.started) {
					t.started = true;
					// Start and end values are cast to Color, so only Color properties can tween
					// in this stub, unlike HOTween, which also tweens numbers, vectors and other
					// types.
					t.from = (Color)t.property.GetValue(t.target);
				}
				float k = t.duration <= 0 ? 1 : System.Math.Min(1, (t.elapsed - t.parms.delay) / t.duration);
				t.property.SetValue(t.target, Color.Lerp(t.from, (Color)t.parms.endValue, k));
				if (k >= 1) {
					tweens.Remove(t);
					if (t.parms.onComplete != null) {
						t.parms.onComplete();
					}
				}
			}
		}
	}

	internal class HOTweenDriver : MonoBehaviour {
		void Update() { HOTween.Update(Time.deltaTime); }
	}
}

namespace Holoville.HOTween.Plugins {
	// HOTween's plugins live here; the game names the namespace but uses none of them.
	public abstract class ABSTweenPlugin { }
}
