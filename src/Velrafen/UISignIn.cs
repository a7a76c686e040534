/*
 * Shows the seven-day sign-in page. Opening it stamps the page-open time and draws each day tile
 * from the player's sign-in info. Signing first needs a rewarded ad to succeed. It then tells the
 * server, updates the local info and redraws, publishes the sign-in event, and plays the
 * red-packet reward flying to the tile just signed.
 */
using Figure;
using PFramework;
using PFramework.Event;
using Velrafen;
using Velrafen.Ads;
using Velrafen.Data;
using Velrafen.Server;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UISignIn : PFramework.Page.PageBase
    {
        public SignInItem[] SignInItems;
        public Button BtnSignIn;
        public Button BtnClose;

        protected override void OnPageAwake()
        {
            // Exactly seven tiles are expected. With any other count, the buttons stay unhooked.
            if (SignInItems.Length != 7)
            {
                Debug.LogError("UISignIn bind error!");
                return;
            }

            BtnSignIn.onClick.AddListener(OnClickSignIn);
            BtnClose.onClick.AddListener(Close);
        }

        protected override void OnPageCreate(PFramework.Arguments args)
        {
            base.OnPageCreate(args);
            // Stamping the open time here is what the entry button's red dot reads to know the
            // page was visited.
            SignInData.LastClickPageTime.Value = ServerManager.ServerTime.NowStamp;
            UpdatePage();
            BtnClose.DelayShow();
        }

        protected override void OnPageClose()
        {
            base.OnPageClose();
            AdsManager.Instance.ShowCloseInterstitial();
        }

        void UpdatePage()
        {
            var data = PlayerDataManager.Instance;
            SignInInfo signInInfo = data.SignInInfo;

            for (int i = 0, length = SignInItems.Length; i < length; i++)
            {
                SignInItem item = SignInItems[i];
                var curDay = i + 1;
                // Only the day right after the last signed day can be signed, and only while
                // CanSignIn is set. For example, with 2 days signed, only day 3 is signable.
                var canSignIn = (curDay == signInInfo.AlreadySignInDay + 1 && signInInfo.CanSignIn);
                item.Init(curDay,
                          signInInfo.AlreadySignInDay >= curDay,
                          canSignIn);
            }

            BtnSignIn.interactable = signInInfo.CanSignIn;        
        }

        void OnClickSignIn()
        {
            StartSignIn();
        }

        private async void StartSignIn()
        {
            PlayerDataManager data = PlayerDataManager.Instance;
            EventUtility.LogAdEvent("cus_ad_click_rv_qiandao", "ad_common");

            // If the ad call returns false, the failure is logged and nothing is signed.
            if (!await AdsManager.Instance.ShowAd("ad_common"))
            {
                EventUtility.LogAdEvent("cus_ad_failed_rv_qiandao", "ad_common");
                return;
            }

            ServerManager.StartSignIn();

            SignInInfo signInInfo = data.SignInInfo;
            // This is read before the increment, so it still points at the day being signed now.
            var earnedIndex = signInInfo.AlreadySignInDay;
            signInInfo.already_sign_in_day++;
            // The local info is changed here directly, so the redraw shows the new day as signed
            // and the sign-in button as disabled.
            signInInfo.can_sign_in = 0;
            data.UpdateSignInInfo(signInInfo);
            UpdatePage();

            Peach.PublishEvent("event_sign_in");

            Game.Cfg.SignIn config = Peach.GetCfg<Game.Cfg.SignIn>();
            // earnedIndex is the zero-based index of the day just signed; e.g. signing day 3 reads entry 2.
            var earnedReward = config.GetEntryByIndex(earnedIndex).Reward;
            var endPos = SignInItems[earnedIndex].RedPacketPos;

            // The popup gets the page's RectTransform and the tile's position before it opens, so
            // the reward animation ends on that tile.
            PopupManager.Instance.SetEndPos(GetComponent<RectTransform>(), endPos);
            PopupManager.Instance.OpenRed(earnedReward);
        }
    }
}
