/*
 * Red-packet popup with two panels: panrtRed is the unopened packet and panrtNum shows the opened
 * amount and the progress bar. A positive int argument opens a fixed amount straight away, while
 * zero or less shows the unopened packet. OpenPacket picks an amount, animates the bar from the
 * stored current_progress toward the sku's Speed target, then reports the amount to the server and
 * copies back sku_id, current_progress and tickets. playerDate.VideoCount is shared by awake, the
 * click handler and OpenPacket: it decides whether an ad is needed, hides the second button child,
 * and switches to the fixed RedPackValue amount.
 */
using DG.Tweening;
using Figure;
using Game.Cfg;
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
using Random = UnityEngine.Random;

namespace Temp
{
	public class RedPack : PageBase
	{
		public GameObject panrtRed;
		public Button videoBtn;
		public Button closeBtn;
		public GameObject panrtNum;
		public Button numVideoBtn;
		public Button numCloseBtn;
		public TextMeshProUGUI numText;
		public TextMeshProUGUI moneyText;
		public Image vanle;
		public Image vanle1;
		public Image tip;
		public TextMeshProUGUI tipText;
		private int redNum;
		private RectTransform thisRectTrs;
		private Game.Cfg.Box box;
		private BoxEntry boxEntry;
		private Game.Cfg.Money money;
		private MoneyEntry moneyEntry;
		/// <summary>
		/// Track length used to place the tip: progress 0.5 puts it at x = 162.
		/// </summary>
		private float Width = 324;
		/// <summary>
		/// sku id copied from RedPacketInfo; it selects the Money row that gives the display amount
		/// and the progress divisor Speed.
		/// </summary>
		private int thisIndex = 1;

		protected override void OnPageAwake()
		{
			videoBtn.onClick.AddListener(VideoOnClick);
			// Only the close button on the unopened panel also requests an interstitial;
			// numCloseBtn just closes.
			closeBtn.onClick.AddListener(() =>
			{
				CloseOnClick();
				ShowInterstitialAd();
			});

			numVideoBtn.onClick.AddListener(NumVideoClick);
			numCloseBtn.onClick.AddListener(CloseOnClick);
			this.thisRectTrs = GetComponent<RectTransform>();


			this.box = PFramework.Peach.GetCfg<Game.Cfg.Box>();
			money = PFramework.Peach.GetCfg<Game.Cfg.Money>();
			thisIndex = PlayerDataManager.Instance.RedPacketInfo.sku_id;
			Debug.Log(PlayerDataManager.Instance.RedPacketInfo.sku_id + "===");
			moneyEntry = money.GetMoneyEntry(thisIndex);
			// Money is stored in hundredths, so 150 is shown as 1.5 followed by the currency
			// suffix.
			moneyText.text = moneyEntry.Money / 100f + "元";
			Debug.Log(PlayerDataManager.Instance.UserInfo.login_day);
			// login_day is 1-based; the index is capped at the last row, so days past the table
			// reuse the last row.
			int index = PlayerDataManager.Instance.UserInfo.login_day - 1;
			// For example, with 7 rows and login_day 10, index 9 is capped to 6.
			index = index >= box.GetEntryCount() ? box.GetEntryCount() - 1 : index;
			boxEntry = box.GetEntryByIndex(index);
			thisRectTrs.pivot = PopupManager.Instance.SetPivot();
			// While no ad is needed yet, the first child label is moved to x = 0 with its y kept,
			// and the second child is hidden.
			if (PlayerDataManager.Instance.playerDate.VideoCount <= 3)
			{
				var labelY = videoBtn.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y;
				videoBtn.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, labelY);
				videoBtn.transform.GetChild(1).gameObject.SetActive(false);
			}
			AdsManager.Instance.ShowNativeAd("ad_nativebottom");
			AdsManager.Instance.Load();
		}
		private async void ShowInterstitialAd()
		{
			await AdsManager.Instance.ShowAd("ad_interstitial");
		}
		protected override void OnPageCreate(Arguments args)
		{
			// The first argument is the preset amount; when it is positive, the page skips the
			// unopened packet.
			redNum = args.Get<int>(0);
			var isNum = redNum > 0;
			this.panrtRed.SetActive(!isNum);
			this.panrtNum.SetActive(isNum);
			this.numText.text = redNum.ToString();
			if (isNum)
			{
				PopupManager.Instance.DoScaleAnim(this.panrtNum);
				// isVideo false forces the amount to redNum, regardless of VideoCount or the
				// random roll.
				OpenPacket(false);
				numCloseBtn.gameObject.SetActive(true);
			}
			else
			{
				PopupManager.Instance.DoScaleAnim(this.panrtRed);
				Peach.Delay(PlayerDataManager.Instance.gameSetting.CloseShow,
				() =>
				{
					closeBtn.gameObject.SetActive(true);
				});
			}

		}

		protected override void OnPageClose()
		{
		}

		private void VideoOnClick()
		{
			// With VideoCount at 3 or below the packet opens with no ad and the count goes up by
			// one. Because OpenPacket reads VideoCount before its first await, it still sees the
			// count before this increment.
			if (PlayerDataManager.Instance.playerDate.VideoCount > 3)
			{
				Reward();
			}
			else
			{
				OpenPacket(true);
				PlayerDataManager.Instance.playerDate.VideoCount += 1;
			}
		}
		private void NumVideoClick()
		{
			CloseOnClick();
			// The current page is closed first, and the stage red-pack page opens 0.5 seconds
			// later.
			Peach.Delay(0.5f, () =>
			{
				Peach.OpenPageAsync("StageRedPack/Prefabs/UIStageRedPack");
			});
		}

		private void CloseOnClick()
		{
			AdsManager.Instance.RemoveAD(true);
			// BG is hidden at once, and Close runs only when the scale-back animation calls back.
			this.transform.Find("BG").gameObject.SetActive(false);
			PopupManager.Instance.DoScaleAnimBack(gameObject, () => { Close(); });
		}
		private async void Reward()
		{
			if (await AdsManager.Instance.ShowAd("ad_common"))
			{
				OpenPacket();
			}
		}

		private async void OpenPacket(bool isVideo = true)
		{
			this.panrtRed.SetActive(false);
			this.panrtNum.SetActive(true);
			numCloseBtn.gameObject.SetActive(true);
			PopupManager.Instance.DoScaleAnim(this.panrtNum);
			int min = boxEntry.MinxReward;
			int max = boxEntry.MaxReward;
			// Integer Random.Range excludes max: min 10 and max 20 yield 10 to 19.
			int num = UnityEngine.Random.Range(min, max);
			if (PlayerDataManager.Instance.playerDate.VideoCount <= 3)
			{
				num = PlayerDataManager.Instance.gameSetting.RedPackValue;
			}
			if (!isVideo)
			{
				// Later checks override earlier ones, so a preset redNum beats RedPackValue, which
				// beats the random roll.
				num = redNum;
			}

			// Progress is a fraction of Speed. With Speed 1000, current_progress 400 and num 150,
			// the bar moves from 0.4 to 0.55.
			float addedProgress = (float)num / moneyEntry.Speed;
			float startNum = (float)PlayerDataManager.Instance.RedPacketInfo.current_progress / moneyEntry.Speed;
			float endNum = startNum + addedProgress;
			// vanle1 shows the old progress right away while vanle animates up to the new value.
			vanle1.fillAmount = startNum;
			float tipY = tip.transform.GetComponent<RectTransform>().anchoredPosition.y;
			DOTween.To(() => startNum, x => startNum = x, endNum, 1).OnUpdate(
				() =>
				{
					// endNum can exceed 1, so the shown fill and tip position are clamped at 1;
					// for example, 0.55 shows as 55.00%.
					float progress = startNum >= 1 ? 1 : startNum;
					tip.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(progress * Width, tipY);
					vanle.fillAmount = progress;
					var fillValue = vanle.fillAmount * 100;
					tipText.text = string.Format("{0}%", fillValue.ToString("F2"));
				});
			numText.text = num.ToString();
			// The animation has already started before the server call is awaited, and local
			// RedPacketInfo changes only once the response arrives.
			AddRedPacketProgressResponse progressResponse = await ServerManager.StartAddRedPacketProgress(num, num);
			PlayerDataManager.Instance.RedPacketInfo.sku_id = progressResponse.sku_id;
			PlayerDataManager.Instance.RedPacketInfo.current_progress = progressResponse.current_progress;
			PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets = progressResponse.red_packet_tickets;

			PopupManager.Instance.StartFly(Vector3.zero, FlyType.Red);
			Peach.PlaySound("Audio/GetMoney");
			// The event is published after RedPacketInfo is updated, so handlers see the server's
			// new progress.
			Peach.PublishEvent("event_redpacket_update");
			Debug.Log("红包打开成功");
		}
	}

}
