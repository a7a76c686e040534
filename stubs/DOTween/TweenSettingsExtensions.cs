// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions: the chained settings the game calls.
using System;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// DOTween accepts SetEase on any Tween, sequences included. This stub accepts it only on a
        /// Tweener.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            t.EaseType = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.OnCompleteAction = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, Action action) where T : Tween
        {
            t.OnUpdateAction = action;
            return t;
        }
    }
}
