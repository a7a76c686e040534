/*
 * Wires the close button and delays showing it. While the page is open, it shows a native ad at
 * the ad_nativebottom placement. Closing the page removes the ad through AdsManager.
 */
using PFramework;
using PFramework.Page;
using Velrafen.Ads;
using Velrafen.Server;
using UnityEngine.UI;

namespace Velrafen
{
    public class UIBonusHelp : PageBase
    {
        public Button BtnClose;

        protected override void OnPageAwake()
        {
            base.OnPageAwake();

            BtnClose.onClick.AddListener(Close);
        }

        protected override void OnPageCreate(Arguments args)
        {
            base.OnPageCreate(args);
            BtnClose.DelayShow();

            AdsManager.Instance.ShowNativeAd("ad_nativebottom");
        }

        protected override void OnPageClose()
        {
            base.OnPageClose();

            AdsManager.Instance.RemoveAD(true);
        }
    }
}
