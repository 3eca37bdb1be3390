// Stand-in for DOTween (DG.Tweening): a delayed call, run once when the stand-in's clock has passed
// its delay. DOTweenComponent, as in DOTween's core, is the scene object whose Update drives them.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback ();

	public class Tween {
		public float due;
		public TweenCallback onComplete;
	}

	public static class DOVirtual {
		public static Tween DelayedCall (float delay, TweenCallback callback, bool ignoreTimeScale = true) {
			return Core.DOTweenComponent.Add(new Tween { due = Time.time + delay, onComplete = callback });
		}
	}
}

namespace DG.Tweening.Core {
	public class DOTweenComponent : MonoBehaviour {
		static DOTweenComponent instance;
		List<Tween> tweens = new List<Tween>();

		public static Tween Add (Tween tween) {
			if (instance == null) {
				instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			instance.tweens.Add(tween);
			return tween;
		}

		void Update () {
			foreach (Tween tween in tweens.FindAll(t => t.due <= Time.time)) {
				tweens.Remove(tween);
				tween.onComplete();
			}
		}
	}
}
