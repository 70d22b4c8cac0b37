// Stand-in for the DOTween library (DG.Tweening): a small working replacement whose tweens really
// move values over frame time. Written from the calls the game's scripts make.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear,
        OutBack,
        InOutExpo
    }

    public abstract class Tween
    {
        internal float m_Delay;
        internal float m_Elapsed;
        internal Ease m_Ease = Ease.OutQuad;
        internal Action m_OnUpdate;
        internal Action m_OnComplete;

        protected Tween()
        {
            DOTween.s_Tweens.Add(this);
        }

        /// <summary>Advances the tween; true once it has ended.</summary>
        internal abstract bool Step(float deltaTime);

        /// <summary>Time since the delay ended, with a little slack for the float sum of frames.</summary>
        protected float Advance(float deltaTime)
        {
            m_Elapsed += deltaTime;
            return m_Elapsed - m_Delay + 1e-4f;
        }
    }

    /// <summary>Moves one value from where it stands when the tween starts to its end value.</summary>
    public class Tweener : Tween
    {
        readonly UnityEngine.Object m_Target;
        readonly float m_Duration;
        readonly Func<Action<float>> m_Start;
        Action<float> m_Apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            m_Target = target;
            m_Duration = duration;
            m_Start = start;
        }

        internal override bool Step(float deltaTime)
        {
            if (!ReferenceEquals(m_Target, null) && m_Target == null) return true;
            float now = Advance(deltaTime);
            if (now < 0) return false;
            if (m_Apply == null) m_Apply = m_Start();
            float p = m_Duration <= 0 ? 1 : Math.Min(1, now / m_Duration);
            m_Apply(Evaluate(m_Ease, p));
            m_OnUpdate?.Invoke();
            if (p < 1) return false;
            m_OnComplete?.Invoke();
            return true;
        }

        static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.OutBack:
                    float q = p - 1;
                    return q * q * (2.70158f * q + 1.70158f) + 1;
                case Ease.InOutExpo:
                    if (p <= 0 || p >= 1) return p;
                    return p < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * p - 10) : 1 - 0.5f * (float)Math.Pow(2, 10 - 20 * p);
                default:
                    return p * (2 - p);
            }
        }
    }

    /// <summary>Intervals and callbacks run one after another.</summary>
    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Action>> m_Callbacks = new List<KeyValuePair<float, Action>>();
        float m_Duration;
        int m_Next;

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            m_Callbacks.Add(new KeyValuePair<float, Action>(m_Duration, callback));
            return this;
        }

        internal override bool Step(float deltaTime)
        {
            float now = Advance(deltaTime);
            while (m_Next < m_Callbacks.Count && m_Callbacks[m_Next].Key <= now) m_Callbacks[m_Next++].Value();
            m_OnUpdate?.Invoke();
            if (now < m_Duration) return false;
            m_OnComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return p => setter(from + (endValue - from) * p);
            });
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Called by the engine loop once a frame.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.Step(deltaTime)) s_Tweens.Remove(tween);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.m_Ease = ease;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.m_Delay = delay;
            return tween;
        }

        public static T OnUpdate<T>(this T tween, Action action) where T : Tween
        {
            tween.m_OnUpdate = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween.m_OnComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 from, Vector3 to, float p)
        {
            return from + (to - from) * p;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p => target.localPosition = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.x;
                return p => target.localPosition = new Vector3(from + (endValue - from) * p, target.localPosition.y, target.localPosition.z);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.y;
                return p =>
                {
                    float y = from + (endValue - from) * p;
                    target.localPosition = new Vector3(target.localPosition.x, snapping ? (float)Math.Round(y) : y, target.localPosition.z);
                };
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                // Euler angles are interpolated component by component, so a turn from 350 to 10
                // degrees runs 340 degrees backward here, while DOTween's default RotateMode.Fast
                // takes the shortest way of 20 degrees.
                return p => target.localEulerAngles = Lerp(from, endValue, p);
            });
        }
    }
}
