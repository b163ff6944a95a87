// Stand-in for the DOTween tween library (DG.Tweening): tweens move their target over the engine's frames
// (scaled time), with ease, loops, ids, callbacks, kill, pause and play.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { FastBeyond360 }
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target, id;
        internal float duration, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool paused;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(object target, float duration, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        static bool Has(Tween t, object targetOrId) => Equals(t.target, targetOrId) || Equals(t.id, targetOrId);
        public static int Kill(object targetOrId) => tweens.RemoveAll(t => Has(t, targetOrId));
        public static void Pause(object targetOrId) => tweens.ForEach(t => t.paused |= Has(t, targetOrId));
        public static void Play(object targetOrId) => tweens.ForEach(t => t.paused &= !Has(t, targetOrId));

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!tweens.Contains(t) || t.paused) continue;
                if (t.target is UnityEngine.Object o && !o) { tweens.Remove(t); continue; }
                t.elapsed += deltaTime;
                float k = t.duration > 0 ? Math.Min(t.elapsed / t.duration, 1) : 1;
                if (t.loopType == LoopType.Yoyo && t.done % 2 == 1) k = 1 - k;
                t.apply(t.ease == Ease.Linear ? k : k * (2 - k));
                if (t.elapsed < t.duration) continue;
                t.elapsed = 0;
                if (t.loops >= 0 && ++t.done >= t.loops)
                {
                    tweens.Remove(t);
                    try { t.onComplete?.Invoke(); } catch (Exception e) { Engine.Report(e); }
                }
                else if (t.loops < 0) t.done++;
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored, so positions are never rounded to whole numbers as
        /// DOTween rounds them when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            Vector3 start = t.position;
            return DOTween.To(t, duration, k => t.position = Vector3.LerpUnclamped(start, end, k));
        }

        public static Tweener DOMoveY(this Transform t, float end, float duration)
        {
            float start = t.position.y;
            return DOTween.To(t, duration, k => t.position = new Vector3(t.position.x, start + (end - start) * k, t.position.z));
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 start = t.localScale;
            return DOTween.To(t, duration, k => t.localScale = Vector3.LerpUnclamped(start, end, k));
        }

        public static Tweener DOScaleY(this Transform t, float end, float duration)
        {
            float start = t.localScale.y;
            return DOTween.To(t, duration, k => t.localScale = new Vector3(t.localScale.x, start + (end - start) * k, t.localScale.z));
        }

        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 start = t.localEulerAngles;
            // The mode argument is ignored; the Euler angles are lerped straight from start to
            // end, with no wrap at 360.
            return DOTween.To(t, duration, k => t.localEulerAngles = Vector3.LerpUnclamped(start, end, k));
        }

        /// <summary>Shakes the scale by punch, vibrato times, dying out, back to where it was.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = t.localScale;
            // The elasticity argument is ignored, whereas DOTween uses it to set how far the punch
            // swings back past the start; here each swing is the same sine, dying out linearly.
            return DOTween.To(t, duration, k => t.localScale = start + punch * ((float)Math.Sin(k * vibrato * Math.PI) * (1 - k))).SetEase(Ease.Linear);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration)
        {
            Vector2 start = t.anchoredPosition;
            return DOTween.To(t, duration, k => t.anchoredPosition = start + (end - start) * k);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float end, float duration)
        {
            float start = t.anchoredPosition.y;
            return DOTween.To(t, duration, k => t.anchoredPosition = new Vector2(t.anchoredPosition.x, start + (end - start) * k));
        }

        public static Tweener DOFillAmount(this Image image, float end, float duration)
        {
            float start = image.fillAmount;
            return DOTween.To(image, duration, k => image.fillAmount = start + (end - start) * k);
        }
    }
}
