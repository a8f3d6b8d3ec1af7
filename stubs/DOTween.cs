// Stand-in for DOTween (DG.Tweening): delayed calls and scale tweens, advanced with the engine's
// frames by a keep-alive object, scaled by Time.timeScale unless SetUpdate(true) or ignoreTimeScale.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public delegate void TweenCallback();

    public class Tween {
        internal float elapsed, duration;
        internal bool independentUpdate, killed;
        internal Action<float> step;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;

        public void Kill() { killed = true; }
        public Tween SetUpdate(bool isIndependentUpdate) { independentUpdate = isIndependentUpdate; return this; }

        /// <summary>Advances the tween; true once it is over.</summary>
        internal bool Advance() {
            if (killed) return true;
            if (!ReferenceEquals(target, null) && target == null) return true;
            elapsed += independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
            try {
                if (step != null) step(t);
                if (t >= 1f && onComplete != null) onComplete();
            } catch (Exception e) {
                // As DOTween's safe mode: a failing callback is reported and its tween ends.
                Debug.Log(e);
                return true;
            }
            return t >= 1f;
        }

        internal static Tween Add(Tween tween) { DOTweenComponent.Add(tween); return tween; }
    }

    public class Tweener : Tween {}

    class DOTweenComponent : MonoBehaviour {
        static DOTweenComponent instance;
        static List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween) {
            if (instance == null) {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        void Update() {
            foreach (Tween t in tweens.ToArray())
                if (t.Advance()) tweens.Remove(t);
        }
    }

    public static class DOVirtual {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) {
            return Tween.Add(new Tween { duration = delay, onComplete = callback, independentUpdate = ignoreTimeScale });
        }
    }

    public static class ShortcutExtensions {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            Vector3 start = target.localScale;
            var tween = new Tweener { duration = duration, target = target };
            // The scale moves in a straight line here, so its midway values differ from DOTween's,
            // whose tweens are eased by default (OutQuad).
            tween.step = t => target.localScale = start + (endValue - start) * t;
            return (Tweener)Tween.Add(tween);
        }
    }
}
