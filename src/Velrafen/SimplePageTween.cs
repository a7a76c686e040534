/*
 * Each time the object is enabled, it is set to StartScale and tweened back to full size with the
 * chosen ease. The completion callback then sets the scale to exactly one.
 */
using DG.Tweening;
using UnityEngine;

namespace Velrafen
{
    public class SimplePageTween : MonoBehaviour
    {
        public Vector3 StartScale = Vector3.one * 0.33f;
        public float TweenDuration = 0.2f;
        public Ease Ease = Ease.OutBack;

        private void OnEnable()
        {
            transform.SetScale(StartScale);
            transform.DOScale(Vector3.one, TweenDuration).SetEase(Ease)
                .OnComplete(() => transform.localScale = Vector3.one);
        }
    }
}
