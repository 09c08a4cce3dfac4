// Stand-in for DOTween (DG.Tweening) and uTools: DOScale and DOColor tweens with loops, and the uTools colour,
// position and scale tweeners; all run by the host's frame loop in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        public TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal Action<float> apply;
        internal float duration, elapsed;
        int loops = 1;
        LoopType loopType;

        /// <summary>-1 loops for ever; Yoyo goes back and forth.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>Moves the tween on; true once it has completed.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            int loop = duration <= 0 ? int.MaxValue : (int)(elapsed / duration);
            bool done = loops >= 0 && loop >= loops;
            if (done) loop = Math.Max(loops, 1) - 1;
            // Progress is applied linearly here, whereas DOTween eases tweens with OutQuad by
            // default.
            float t = done ? 1 : (elapsed - loop * duration) / duration;
            apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
            return done;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Start(UnityEngine.Object target, float duration, Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target == null) { tweens.Remove(tween); continue; }
                if (!tween.Advance(dt)) continue;
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTween.Start(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = target.color;
            return DOTween.Start(target, duration, t => target.color = Color.Lerp(from, endValue, t));
        }
    }
}

namespace uTools
{
    public enum EaseType { linear }
    public enum LoopStyle { Once, Loop, PingPong }
    public enum PlayDirection { Forward, Reverse }

    public abstract class uTweener : MonoBehaviour
    {
        public EaseType easeType;
        public LoopStyle loopStyle;
        public float duration = 1;
        public UnityEvent onFinished = new UnityEvent();
        float factor;
        int direction;

        public void Play(PlayDirection playDirection)
        {
            direction = playDirection == PlayDirection.Forward ? 1 : -1;
            factor = direction > 0 ? 0 : 1;
            enabled = true;
            Apply(factor);
        }

        void Update()
        {
            if (direction == 0) return;
            factor += direction * Time.deltaTime / duration;
            if (loopStyle == LoopStyle.Once && (factor >= 1 || factor <= 0))
            {
                Apply(factor >= 1 ? 1 : 0);
                direction = 0;
                onFinished.Invoke();
                return;
            }
            if (loopStyle == LoopStyle.Loop) factor -= (float)Math.Floor(factor);
            if (loopStyle == LoopStyle.PingPong && (factor > 1 || factor < 0))
            {
                factor = factor > 1 ? 2 - factor : -factor;
                direction = -direction;
            }
            Apply(factor);
        }

        protected abstract void Apply(float t);
    }

    public class uTweenColor : uTweener
    {
        public Color from, to;
        protected override void Apply(float t)
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null) graphic.color = Color.Lerp(from, to, t);
        }
    }

    public class uTweenPosition : uTweener
    {
        public Vector3 from, to;
        protected override void Apply(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
    }

    public class uTweenScale : uTweener
    {
        public Vector3 from, to;
        protected override void Apply(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
    }
}
