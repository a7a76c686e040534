// Stand-in for DOTween's DG.Tweening.Sequence: plays the tweens handed to it on one timeline
// (Append after the previous ones, Join at the start of the last appended one, AppendInterval as a gap).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> _items = new List<(float start, Tween tween)>();
        private float _lastInsertTime;

        internal Sequence() : base(null)
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(Duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(_lastInsertTime, t);
        }

        public Sequence AppendInterval(float interval)
        {
            _lastInsertTime = Duration;
            Duration += interval;
            return this;
        }

        /// <summary>
        /// Unlike DOTween, which refuses with a logged error to add to a sequence that has already
        /// started, or to add a tween that is already in a sequence, this stub adds without any
        /// check.
        /// </summary>
        private Sequence Insert(float start, Tween t)
        {
            t.Owner = this;
            _items.Add((start, t));
            _lastInsertTime = start;
            Duration = Math.Max(Duration, start + t.Duration);
            return this;
        }

        protected override void OnStart()
        {
        }

        protected override void OnAdvance(float elapsed, bool finished)
        {
            foreach (var (start, tween) in _items)
            {
                float local = elapsed - start;
                if (tween.IsDone || local <= 0)
                {
                    continue;
                }
                if (finished)
                {
                    local = Math.Max(local, tween.Duration);
                }
                tween.Advance(local - tween.Elapsed);
            }
        }
    }
}
