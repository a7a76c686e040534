/*
 * Shows the cash rule popup. On create, the panel grows from one third scale past full size with a
 * back ease, then snaps to 1. Either button shrinks it to two thirds over half a second and closes
 * the page when that tween ends.
 */
using PFramework;
using PFramework.Page;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;

namespace Velrafen
{
    public class UICashRule : PFramework.Page.PageBase
    {
        public Button buttonClose;
        public Button btnConfirm;
        public Transform ui;


        protected override void OnPageAwake()
        {
            buttonClose.AddButtonClick(ClosePage, this);
            btnConfirm.AddButtonClick(ClosePage, this);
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
    }
}
