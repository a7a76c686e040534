/*
 * Settings page whose agreement and privacy buttons open external pages through
 * Application.OpenURL. Creating the page shows a native ad in the bottom slot and delays the close
 * button. Closing it removes the ad.
 */
using Game.Cfg;
using Velrafen.Ads;
using Velrafen.Data;
using Velrafen.Server;

using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UISetting : PFramework.Page.PageBase
    {
        public UnityEngine.UI.Button BtnAgreement;
        public UnityEngine.UI.Button BtnPrivacy;
        public UnityEngine.UI.Button BtnClose;
        
        /// <summary>
        /// The buttons are hooked in Unity's Awake, not in OnPageAwake.
        /// </summary>
        void Awake()
        {
            BtnAgreement.onClick.AddListener(OnClickAgreement);
            BtnPrivacy.onClick.AddListener(OnClickPrivacy);
            BtnClose.onClick.AddListener(Close);
        }

        protected override void OnPageCreate(PFramework.Arguments args)
        {
            base.OnPageCreate(args);
            // The ad stays up for as long as the page is open, because OnPageClose removes it.
            AdsManager.Instance.ShowNativeAd("ad_nativebottom");
            BtnClose.DelayShow();
        }

        protected override void OnPageClose()
        {
            base.OnPageClose();
            AdsManager.Instance.RemoveAD(true);
        }

        void OnClickAgreement()
        {
            Application.OpenURL("https://legal.example/prod/static/user-agreement.html");
        }

        void OnClickPrivacy()
        {
            Application.OpenURL("https://legal.example/prod/static/privacy-policy.html");
        }
    }
}
