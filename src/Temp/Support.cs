/*
 * Drives a reward popup page in three modes chosen by the PopType at argument index 0: a fan gift
 * bag built from a FansEntry at index 1 and its Gift config entry, a box-progress popup and a
 * free-money offer. OnPageAwake wires the buttons, shows a native ad and reveals the close button
 * after the CloseShow delay, while OnPageCreate fills the title, icon and text for the mode. The
 * video button goes through Reward, which awaits the "ad_common" ad and either hands success to
 * the matching VideoSuccess method or logs a failure event.
 */
using Game.Cfg;
using Figure;
using UnityEngine;
using UnityEngine.UI;
using PFramework;
using PFramework.Page;
using Velrafen.Ads;
using Velrafen;

namespace Temp
{
    public class Support : PageBase
    {
        public GameObject panrt;
        public Image title;
        public Image icon;
        public TMPro.TextMeshProUGUI tipText;
        public Button videoBtn;
        public Button closeBtn;
        /// <summary>
        /// Image on the video button, fetched in OnPageAwake; the Pop setup methods change its
        /// sprite, so they depend on OnPageAwake having assigned it.
        /// </summary>
        private Image videoImage;
        private Gift gift;
        private GiftEntry GiftEntry;
        /// <summary>
        /// Popup mode read in OnPageCreate; VideoOnClick, CloseBtnOnClick and Reward all branch on
        /// it.
        /// </summary>
        private PopType type;
        /// <summary>
        /// Set only for FanGiftBag; its type is cast to GiftType, and its ID, Content, Gift and
        /// RVswitch drive the tip text and the payout.
        /// </summary>
        private FansEntry entry;
        private GiftType giftType;
        GameSetting gameSetting;
        public Sprite mSpriteClose;
        protected override void OnPageAwake()
        {
            PopupManager.Instance.DoScaleAnim(panrt);
            videoBtn.onClick.AddListener(VideoOnClick);
            closeBtn.onClick.AddListener(CloseBtnOnClick);
            videoImage = videoBtn.transform.GetComponent<Image>();
            // The "ad_nativebottom" native ad is shown as the page wakes, and OnPageClose calls
            // RemoveAD(true) when the page closes.
            AdsManager.Instance.ShowNativeAd("ad_nativebottom");
            AdsManager.Instance.Load();
            // The close button starts hidden and is shown after gameSetting.CloseShow through
            // Peach.Delay; the Money branch of OnPageCreate sets it active directly.
            closeBtn.transform.gameObject.SetActive(false);
            Peach.Delay(PlayerDataManager.Instance.gameSetting.CloseShow, () =>
            {
                closeBtn.transform.gameObject.SetActive(true);
            });
        }

        protected override void OnPageCreate(PFramework.Arguments args)
        {
            gameSetting = Peach.GetCfg<GameSetting>();
            // Argument 0 is the PopType; a value outside the three cases leaves the page contents
            // unset.
            type = args.Get<PopType>(0);
            switch (type)
            {
                case PopType.FanGiftBag:
                    PopTypeFanGiftBag(args);
                    break;
                case PopType.RedBox:
                    PopTypeRed();
                    break;
                case PopType.Money:
                    // Money shows the close button at once, using mSpriteClose at its native size,
                    // and its close path in CloseBtnOnClick can still pay out after an
                    // interstitial.
                    closeBtn.transform.gameObject.SetActive(true);
                    closeBtn.transform.GetComponent<Image>().sprite = mSpriteClose;
                    closeBtn.transform.GetComponent<Image>().SetNativeSize();
                    PopTypeMoney();
                    break;
            }
        }

        protected override void OnPageClose()
        {
            Debug.Log("close");
            AdsManager.Instance.RemoveAD(true);
        }

        /// <summary>
        /// Sets up the gift bag from argument 1. GiftEntry is looked up in the Gift config by
        /// entry.Gift and must exist, because its icon and Tip are read without a check.
        /// </summary>
        private void PopTypeFanGiftBag(PFramework.Arguments args)
        {
            entry = args.Get<FansEntry>(1);
            giftType = (GiftType)entry.type;
            title.sprite = PopupManager.Instance.GetSprite(type);
            gift = Peach.GetCfg<Gift>();
            GiftEntry = gift.GetGift(entry.Gift);
            // RVswitch 1 marks a gift that needs a rewarded video; VideoOnClick follows the same
            // flag, and the button sprite is picked to match it.
            if (entry.RVswitch == 1)
            {
                videoImage.sprite = PopupManager.Instance.GetSprite("an-hd");
            }
            else
            {
                videoImage.sprite = PopupManager.Instance.GetSprite("khd");
            }
            icon.sprite = PopupManager.Instance.GetSprite(GiftEntry.icon);
            icon.SetNativeSize();
            Debug.Log(GiftEntry.Tip);
            switch (giftType)
            {
                case GiftType.Red:
                    // Red formats Content as text and Fs passes it as it is, while Gift fills slot
                    // 0 with Time and slot 1 with Name from the config entry.
                    tipText.text = string.Format(GiftEntry.Tip, (entry.Content).ToString());
                    break;
                case GiftType.Fs:
                    tipText.text = string.Format(GiftEntry.Tip, entry.Content);
                    break;
                case GiftType.Money:
                    // The shown amount is worked out the same way as the payout in
                    // VideoSuccessFanGiftBag, so the text matches what is credited.
                    string moneys = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetItemDate(entry.ID).mAddGoid, (entry.Content).ToString(), true).ToString();
                    string moneyShow = FigureManager.Instance.ToMoneyShowStr(moneys);
                    tipText.text = string.Format(GiftEntry.Tip, moneyShow);
                    break;
                case GiftType.Gift:
                    tipText.text = string.Format(GiftEntry.Tip, GiftEntry.Time, GiftEntry.Name);
                    break;
            }
        }

        private void PopTypeMoney()
        {
            title.sprite = PopupManager.Instance.GetSprite(type);
            videoImage.sprite = PopupManager.Instance.GetSprite("an-hd");
            icon.sprite = PopupManager.Instance.GetSprite("cp_tb");
            icon.SetNativeSize();
            int moneyTime = PlayerDataManager.Instance.gameSetting.MoneyTime;
            Debug.Log(moneyTime + "=====" + FigureManager.Instance.GetTotalIncome());
            // The same MoneyTime-based figure is recomputed in VideoSuccessMoney at payout;
            // GetTotalIncome may change between display and claim, so the two can differ.
            string moneys = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetTotalIncome(), moneyTime.ToString(), true).ToString();
            Debug.Log(moneyTime + "=====" + FigureManager.Instance.GetTotalIncome()+"=="+moneys);
            string moneyShow = FigureManager.Instance.ToMoneyShowStr(moneys);
            tipText.text = string.Format("获得免费金币{0}钞票", moneyShow);
        }

        private void PopTypeRed()
        {
            title.sprite = PopupManager.Instance.GetSprite(type);
            videoImage.sprite = PopupManager.Instance.GetSprite("an-hd");
            icon.sprite = PopupManager.Instance.GetSprite("jd_tb");
            icon.SetNativeSize();
            tipText.text = "恭喜获得大量宝箱进度";
            // Box progress flies as soon as the popup opens; VideoSuccessRed credits nothing after
            // the video.
            PopupManager.Instance.StartFly(icon.transform.position, FlyType.Red);
        }

        public void VideoOnClick()
        {
            switch (type)
            {
                case PopType.FanGiftBag:
                    // With RVswitch 1, the reward waits on a video through Reward; otherwise it is
                    // granted at once and the page closes.
                    if (entry.RVswitch == 1)
                    {
                        Reward();
                    }
                    else
                    {
                        VideoSuccessFanGiftBag();
                        Debug.Log("领取奖励");
                    }                   
                    break;
                case PopType.RedBox:
                    Reward();
                    break;
                case PopType.Money:
                    Reward();
                    break;
            }
        }

        /// <summary>
        /// Only Money can pay out on close; the other modes just close and request an interstitial.
        /// </summary>
        public async void CloseBtnOnClick()
        {            
            if (type == PopType.Money)
            {
                // If the "ad_interstitial" call returns true, the player is paid the MoneyTake
                // amount for total income and CloseMoney, and the payout is logged and animated
                // like the video reward. The page then closes whether or not the ad succeeded.
                if (await AdsManager.Instance.ShowAd("ad_interstitial"))
                {
                    int closeMoney = PlayerDataManager.Instance.gameSetting.CloseMoney;
                    string moneys = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetTotalIncome(), closeMoney.ToString(), true).ToString();
                    FigureManager.Instance.MoneyAdd(PlayerDataManager.Instance.moneyData.Money, moneys, false);
                    Peach.PublishEvent("event_get_free_money");
                    EventUtility.LogEvent("cus_ad_click_rv_nocoin");
                    PopupManager.Instance.StartFly(icon.transform.position, FlyType.money);
                    EventUtility.LogEvent("cus_closemoney");
                }
                Close();
                ShowInterstitialAd();
            }
            else
            {
                Close();
                ShowInterstitialAd();
            }
        }

        /// <summary>
        /// The awaited result is dropped, so callers never learn whether the interstitial showed.
        /// </summary>
        private async void ShowInterstitialAd()//插屏
        {
            await AdsManager.Instance.ShowAd("ad_interstitial");
        }

        private void VideoSuccessFanGiftBag()
        {
            // giftType picks the payout. Red opens a red popup with Content, Fs calls ItemAddLevel
            // on item entry.ID with Content, Money credits the MoneyTake amount for the item's
            // mAddGoid, and Gift publishes the gift id. Every case ends in Close.
            switch (giftType)
            {
                case GiftType.Red:
                    PopupManager.Instance.OpenRed(entry.Content);
                    EventUtility.LogEvent("cus_ad_click_rv_hongbaobaoxiang");
                    break;
                case GiftType.Fs:
                    FigureManager.Instance.ItemAddLevel(entry.ID, entry.Content);
                    Peach.PublishEvent("event_star_income_chagne");
                    PopupManager.Instance.StartFly(icon.transform.position, FlyType.Level);
                    EventUtility.LogEvent("cus_ad_click_rv_fensilibao");
                    break;
                case GiftType.Money:
                    string moneys = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetItemDate(entry.ID).mAddGoid, (entry.Content).ToString(), true).ToString();
                    FigureManager.Instance.MoneyAdd(PlayerDataManager.Instance.moneyData.Money, moneys, false);
                    Peach.PublishEvent("event_get_free_money");
                    EventUtility.LogEvent("cus_ad_click_rv_nocoin");
                    PopupManager.Instance.StartFly(icon.transform.position, FlyType.money);
                    Debug.Log("更新事件");
                    break;
                case GiftType.Gift:
                    Peach.PublishEvent("event_get_fans_gift", entry.Gift);
                    EventUtility.LogEvent("cus_ad_click_rv_fensilibao");
                    break;
            }
            Close();
        }

        private void VideoSuccessMoney()
        {
            int moneyTime = PlayerDataManager.Instance.gameSetting.MoneyTime;                     
            string moneys = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetTotalIncome(), moneyTime.ToString(), true).ToString();
            FigureManager.Instance.MoneyAdd(PlayerDataManager.Instance.moneyData.Money, moneys, false);
            Peach.PublishEvent("event_get_free_money");
            EventUtility.LogEvent("cus_ad_click_rv_nocoin");
            PopupManager.Instance.StartFly(icon.transform.position, FlyType.money);
            Close();
        }

        private void VideoSuccessRed()
        {
        }

        /// <summary>
        /// The ShowAd("ad_common") result decides between paying out and logging a failure event.
        /// Nothing closes the page on failure, so the video button stays usable for another try.
        /// </summary>
        private async void Reward()
        {
            //播放视频成功再开启以下方法
            if (await AdsManager.Instance.ShowAd("ad_common"))
            {
                switch (type)
                {
                    case PopType.FanGiftBag:
                        VideoSuccessFanGiftBag();
                        break;
                    case PopType.RedBox:
                        VideoSuccessRed();
                        break;
                    case PopType.Money:
                        VideoSuccessMoney();
                        break;
                }
                Debug.Log("领取奖励");
            }
            else
            {
                // Failure events follow the gift type: Fs and Gift share one event name, and
                // RedBox logs none.
                switch (type)
                {
                    case PopType.FanGiftBag:
                        switch (giftType)
                        {
                            case GiftType.Red:
                                EventUtility.LogEvent("cus_ad_failed_rv_hongbaobaoxiang");
                                break;
                            case GiftType.Fs:
                                EventUtility.LogEvent("cus_ad_failed_rv_fensilibao");
                                break;
                            case GiftType.Money:
                                EventUtility.LogEvent("cus_ad_failed_rv_nocoin");
                                break;
                            case GiftType.Gift:
                                EventUtility.LogEvent("cus_ad_failed_rv_fensilibao");
                                break;
                        }
                        break;
                    case PopType.Money:
                        EventUtility.LogEvent("cus_ad_failed_rv_nocoin");
                        break;
                }

            }
        }
    }
}
