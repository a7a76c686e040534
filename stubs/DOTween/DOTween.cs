// Stand-in for DOTween's DG.Tweening.DOTween: creating a Sequence and a tween of any float (To).
using System;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new DG.Tweening.Sequence();
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return t => setter(Tweener.Lerp(from, endValue, t));
            });
        }
    }
}
