/*
 * Offline-earnings popup. On create it shows the elapsed offline time and works out a reward
 * string from total income and the elapsed seconds, keeping it in moneyNum. There are two ways to
 * claim it. The video button credits moneyNum scaled by LostMoney through MoneyTake, but only
 * after a rewarded ad succeeds. The close button appears after the CloseShow delay and credits
 * moneyNum unchanged. Both paths stamp LastClickPageTime with server time, save the offline data
 * and close the page, and closing removes the native ad.
 */
using Figure;
using PFramework;
using PFramework.Page;
using Velrafen;
using Velrafen.Ads;
using Velrafen.Server;
using Singleton;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Temp
{
    public class Offline : PageBase
    {
        public GameObject panrt;
        public TextMeshProUGUI timeText;
        /// <summary>
        /// Reward amount kept as a decimal string; it is set in OnPageCreate and read by both claim
        /// handlers.
        /// </summary>
        private string moneyNum = "0";
        public TextMeshProUGUI moneyText;
        public TextMeshProUGUI videoText;
        public Button VideoBtn;
        public Button CloseBtn;

        protected override void OnPageAwake()
        {
            PopupManager.Instance.DoScaleAnim(this.panrt);
            VideoBtn.onClick.AddListener(VideoBtnOnClick);
            CloseBtn.onClick.AddListener(CloseBtnOnClick);
            // The close button, which is the unscaled claim path, is only activated once the
            // configured CloseShow delay has passed.
            Peach.Delay(PlayerDataManager.Instance.gameSetting.CloseShow,
            () =>
            {
                CloseBtn.gameObject.SetActive(true);

            });
            AdsManager.Instance.ShowNativeAd("ad_nativebottom");

        }
        protected override void OnPageCreate(Arguments args)
        {
            Debug.Log(OfflineDate.SpanTime + "OfflineDate.SpanTime");
            // Integer division drops seconds. For example, 7380 seconds gives 7380/3600 = 2 hours
            // and 180/60 = 3 minutes, while 1500 seconds takes the else branch and shows 25
            // minutes.
            if (OfflineDate.SpanTime > 3600)
            {
                
                timeText.text = (((int)OfflineDate.SpanTime) / 3600) + "小时" + (((int)OfflineDate.SpanTime) % 3600) / 60 + "分";
            }
            else
            {
                timeText.text = (((int)OfflineDate.SpanTime) / 60) + "分";
            }

            // Elapsed seconds are truncated to an int and passed to MoneyTake as a string
            // alongside total income.
            int time = (int)OfflineDate.SpanTime;
            moneyNum = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetTotalIncome(), time.ToString(), true).ToString();
            Debug.Log(moneyNum + "monerynum");
            moneyText.text = FigureManager.Instance.ToMoneyShowStr(moneyNum);
            // The label shows the LostMoney multiplier that the video claim applies.
            videoText.text = PlayerDataManager.Instance.gameSetting.LostMoney + "倍奖励";
        }

        protected override void OnPageClose()
        {
            AdsManager.Instance.RemoveAD(true);
        }

        /// <summary>
        /// async void handler: if the ad fails or returns false, nothing is credited and the page
        /// stays open, so the player can still use the close button.
        /// </summary>
        private async void VideoBtnOnClick()
        {
            if (await AdsManager.Instance.ShowAd("ad_common"))
            {
                // Only the scaled value is added; the base moneyNum is not credited separately on
                // this path.
                var value = FigureManager.Instance.MoneyTake(moneyNum, PlayerDataManager.Instance.gameSetting.LostMoney.ToString(), true);
                FigureManager.Instance.MoneyAdd(PlayerDataManager.Instance.moneyData.Money, value.ToString(), false);
                PopupManager.Instance.StartFly(VideoBtn.transform.position, FlyType.money);
                // Both claim paths record the server timestamp as an int before saving, so the
                // next offline span is measured from the claim.
                OfflineDate.LastClickPageTime.Value = (int)ServerManager.ServerTime.NowStamp;
                PlayerDataManager.Instance.offlineDate.Save();
                Close();
                Debug.Log("领取成功");
                

            }
        }

        private void CloseBtnOnClick()
        {
            Debug.Log("关闭按钮领取成功");
            FigureManager.Instance.MoneyAdd(PlayerDataManager.Instance.moneyData.Money, moneyNum, false);
            PopupManager.Instance.StartFly(CloseBtn.transform.position, FlyType.money);
            OfflineDate.LastClickPageTime.Value = (int)ServerManager.ServerTime.NowStamp;
            PlayerDataManager.Instance.offlineDate.Save();
            Close();
        }

    }
}
