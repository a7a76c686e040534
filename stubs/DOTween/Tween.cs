// Stand-in for DOTween's DG.Tweening.Tween and Tweener: a value animated over simulated time on the frame loop
// (UnityEngine.EngineLoop updaters, Time.deltaTime). A tween starts playing by itself, reads its start value on
// its first step, reaches its end value after its duration and then runs OnComplete. A tween handed to a Sequence
// is played by the sequence instead. A tween whose target was destroyed stops.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        private const float Epsilon = 1e-4f;

        private readonly UnityEngine.Object _target;
        private readonly bool _hasTarget;
        private float _elapsed;
        private bool _started;
        private bool _done;

        internal Sequence Owner;
        internal Action OnCompleteAction;
        internal Action OnUpdateAction;

        protected Tween(UnityEngine.Object target)
        {
            _target = target;
            _hasTarget = !ReferenceEquals(target, null);
            EngineLoop.AddUpdater(() => Owner == null && Advance(Time.deltaTime));
        }

        internal float Duration { get; set; }

        internal float Elapsed => _elapsed;

        internal bool IsDone => _done;

        /// <summary>Moves the tween on by dt seconds; false once it has finished or stopped.</summary>
        internal bool Advance(float dt)
        {
            if (_done)
            {
                return false;
            }
            if (_hasTarget && _target == null)
            {
                _done = true;
                return false;
            }
            if (!_started)
            {
                _started = true;
                OnStart();
            }
            _elapsed += dt;
            bool finished = _elapsed >= Duration - Epsilon;
            OnAdvance(_elapsed, finished);
            Run(OnUpdateAction);
            if (!finished)
            {
                return true;
            }
            _done = true;
            Run(OnCompleteAction);
            return false;
        }

        protected abstract void OnStart();

        protected abstract void OnAdvance(float elapsed, bool finished);

        // As DOTween does, an exception inside a tween callback is logged and the tween goes on.
        private static void Run(Action callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        internal Ease EaseType = Ease.OutQuad;

        /// <param name="begin">Called on the first step: reads the start value and returns the setter that takes
        /// the eased progress (0 = start value, 1 = end value).</param>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin) : base(target)
        {
            Duration = duration;
            _begin = begin;
        }

        protected override void OnStart()
        {
            _apply = _begin();
        }

        protected override void OnAdvance(float elapsed, bool finished)
        {
            float t = finished || Duration <= 0 ? 1f : elapsed / Duration;
            _apply(Evaluate(EaseType, t));
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    const float overshoot = 1.70158f;
                    float s = t - 1f;
                    return s * s * ((overshoot + 1f) * s + overshoot) + 1f;
                default:
                    return t * (2f - t);
            }
        }

        // from * (1 - t) + to * t gives exactly `to` at t = 1.
        internal static float Lerp(float from, float to, float t)
        {
            return from * (1f - t) + to * t;
        }

        internal static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return new Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t));
        }

        internal static Color Lerp(Color from, Color to, float t)
        {
            return new Color(Lerp(from.r, to.r, t), Lerp(from.g, to.g, t), Lerp(from.b, to.b, t), Lerp(from.a, to.a, t));
        }
    }
}
