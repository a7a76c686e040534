/*
 * Promotion popup for the item whose ID is in StarData. It reads the Promotion config entry for
 * that item's ID and current level count, then labels the plain and video buttons with Reward and
 * RVreward. The plain button upgrades at once; the video button upgrades only after a rewarded ad
 * succeeds. Both paths call VideoOnClick, which upgrades, saves, closes, publishes the promotion
 * event and opens a red packet for the entry's Money. The close button appears after the CloseShow
 * delay and shows an interstitial.
 */
using System;
using Figure;
using Game.Cfg;
using PFramework;
using PFramework.Page;
using Velrafen;
using Velrafen.Ads;
using Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Temp
{
	public class PromotionPanel : PageBase
	{
		public GameObject Panrt;
		public Button noVideoBtn;
		public Button yesVideoBtn;
		public Button closeBtn;
		private Promotion promotion;
		private PromotionEntry promotionEntry;
		public TextMeshProUGUI noVideoText;
		public TextMeshProUGUI yesVideoText;

		protected override void OnPageAwake()
		{
			PopupManager.Instance.DoScaleAnim(Panrt);
			promotion = PFramework.Peach.GetCfg<Promotion>();
			// The entry is looked up once at awake, so the labels and the later red-packet amount
			// reflect the level as it was when the page opened.
			promotionEntry = promotion.GetPromotionEntry(StarData.ID.Value, FigureManager.Instance.GetLevelCount(StarData.ID.Value));
			noVideoText.text = string.Format("提升{0}倍", promotionEntry.Reward);
			yesVideoText.text = string.Format("提升{0}倍", promotionEntry.RVreward);
			Peach.Delay(PlayerDataManager.Instance.gameSetting.CloseShow,
							() =>
							{
								closeBtn.gameObject.SetActive(true);
							});
			noVideoBtn.onClick.AddListener(() =>
			 {
				 VideoOnClick(false);
				 // Listeners are cleared after the first click so a repeated tap cannot run the
				 // upgrade twice.
				 noVideoBtn.onClick.RemoveAllListeners();

			 });
			yesVideoBtn.onClick.AddListener(() =>
			 {
				 Reward();
			 });
			closeBtn.onClick.AddListener(() =>
			{
				Close();
				closeBtn.onClick.RemoveAllListeners();
				AdsManager.Instance.RemoveAD(true);
				// The native ad is removed before the interstitial is requested.
				AdsManager.Instance.ShowCloseInterstitial();
			});

			AdsManager.Instance.ShowNativeAd("ad_nativebottom");
		}
		protected override void OnPageCreate(Arguments args)
		{
		}

		protected override void OnPageClose()
		{
		}
		private async void Reward()
		{
			if (await AdsManager.Instance.ShowAd("ad_common"))
			{
				VideoOnClick(true);
				Debug.Log("红包打开成功");
				// Listeners are cleared only after a successful ad, so a failed or skipped ad
				// leaves the button usable for another try.
				yesVideoBtn.onClick.RemoveAllListeners();
			}
		}
		private void VideoOnClick(bool IsVideo)
		{
			// Level is set to 1 before the upgrade call; the order matters because ItemUpgrade
			// runs on the reset level.
			FigureManager.Instance.GetItemDate(StarData.ID.Value).mLevel = 1;
			// IsVideo tells ItemUpgrade which path was taken, matching the Reward or RVreward
			// label shown.
			FigureManager.Instance.ItemUpgrade(StarData.ID.Value, IsVideo);
			FigureManager.Instance.Save();
			Close();
			Peach.PublishEvent("event_promotion_succer");
			EventUtility.LogEvent("cus_jinji_dianji_click");
			// The red packet is opened after this page closes and the event is published, using
			// the Money value from the entry chosen at awake.
			PopupManager.Instance.OpenRed(promotionEntry.Money);
		}
	}
}
