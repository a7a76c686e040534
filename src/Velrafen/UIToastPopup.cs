/*
 * A short message popup. Show opens the page with the message as its first argument, waits, then
 * closes it. Meanwhile the page animates its tip root: rising and fading in, holding, then rising
 * further and fading out.
 */
using DG.Tweening;
using PFramework;
using PFramework.Page;
using TMPro;
using UniRx.Async;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UIToastPopup : PageBase
    {
        private const string PREFAB_PATH = "Common/Prefabs/UIToastPopup";
        private const float tween_duration = 0.5f;
        private const float page_close_delay = 1f;

        public GameObject TipsRoot;
        public TMP_Text TxtMessage;

        private Graphic _targetGraphic;

        protected override void OnPageAwake()
        {
            base.OnPageAwake();

            _targetGraphic = TipsRoot.GetComponent<Graphic>();
        }

        protected override void OnPageCreate(Arguments arg)
        {
            base.OnPageCreate(arg);

            TxtMessage.text = arg.Get<string>(0);

            PlayTween(_targetGraphic, tween_duration);
        }

        void PlayTween(Graphic graphic, float time)
        {
            var rectTrans = graphic.rectTransform;
            // Both targets are taken from the starting y before anything moves. The tip therefore
            // ends 30 above the start after rising in and 60 above it after rising out.
            var riseIn = rectTrans.DOLocalMoveY(rectTrans.localPosition.y + 30, time);
            var riseOut = rectTrans.DOLocalMoveY(rectTrans.localPosition.y + 60, time);

            var color = graphic.color;
            // The tip starts fully transparent so the first step fades it in from nothing.
            color.a = 0;
            graphic.color = color;

            var fadeIn = graphic.DOColor(new Color(color.r, color.g, color.b, 1), time);
            var fadeOut = graphic.DOColor(new Color(color.r, color.g, color.b, 0), time);

            var sequence = DOTween.Sequence();
            sequence.Append(riseIn);
            sequence.Join(fadeIn);
            // The hold between rise-in and rise-out lasts as long as each step, 0.5 here.
            sequence.AppendInterval(time);
            sequence.Append(riseOut);
            sequence.Join(fadeOut);
        }

        public static async void Show(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            UIToastPopup popup = await Peach.OpenPageAsync<UIToastPopup>(PREFAB_PATH, message);
            // The page closes when the three tween steps (rise, hold, fade out) are over.
            await UniTask.Delay((int)(tween_duration * 3 * 1000));

            popup.Close();
        }
    }
}
