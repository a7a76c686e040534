// Stand-in for DOTween's DG.Tweening.ShortcutExtensions (Transform, RectTransform and Graphic shortcuts the game
// calls): each tweens one property of its target from the value it has when the tween starts to the end value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMove, DOLocalMove, DOLocalMoveX, DOLocalMoveY and DOAnchorPosY also take an
        /// optional snapping flag that rounds the values to integers. This stub has no such
        /// parameter and never rounds.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        /// <summary>RotateMode.Fast: each axis turns the short way (at most 180 degrees).</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                Vector3 to = new Vector3(from.x + ShortAngle(from.x, endValue.x), from.y + ShortAngle(from.y, endValue.y),
                    from.z + ShortAngle(from.z, endValue.z));
                return t => target.localEulerAngles = Tweener.Lerp(from, to, t);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Tweener.Lerp(from, endValue, t);
            });
        }

        private static float ShortAngle(float from, float to)
        {
            float delta = ((to - from) % 360f + 360f) % 360f;
            return delta > 180f ? delta - 360f : delta;
        }

        private static Tweener Float(UnityEngine.Object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = get();
                return t => set(Tweener.Lerp(from, endValue, t));
            });
        }

        private static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = get();
                return t => set(Tweener.Lerp(from, endValue, t));
            });
        }
    }
}
