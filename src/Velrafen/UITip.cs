/*
 * Shows a tip popup with the same grow-in and shrink-out tweens as the cash rule popup. Close
 * shrinks the popup and then closes the page. Confirm only publishes the event that opens the
 * red-packet box and leaves the popup open.
 */
using UnityEngine;
using UnityEngine.UI;
using PFramework;
using PFramework.Page;
using UniRx;
using DG.Tweening;

namespace Velrafen
{
    public class UITip : PFramework.Page.PageBase
    {
    	public Button buttonClose;
        public Button btnConfirm;
        public Transform ui;

        protected override void OnPageAwake()
        {
            buttonClose.AddButtonClick(ClosePage, this);
            btnConfirm.AddButtonClick(Goto, this);
        }

        protected override void OnPageCreate(PFramework.Arguments args)
        {
            ui.SetScale(Vector3.one * 0.33f);
            ui.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f).SetEase(Ease.OutBack).OnComplete(() => ui.localScale = Vector3.one);
        }

        protected override void OnPageClose()
        {

        }
        void ClosePage()
        {
            ui.DOScale(Vector3.one * 0.66f, 0.5f).OnComplete(() => Close());
        }

        private void Goto()
        {
            Peach.PublishEvent("event_open_red_packet_box");
        }
    }
}
