/*
 * Runs the floating reward balloon. A one-second interval counts idle seconds up to MoneyCD, then
 * floats either the free balloon or the video balloon downward over 40 seconds, and counting
 * resumes only after that float ends. The free balloon pays current total income scaled by
 * FreeMoneyTime on click, and the video balloon pays RVMoneyNum times that after a successful ad.
 * The page also shows a promotion banner and plays coin-fly particles for events published
 * elsewhere.
 */
using Figure;
using FigureMessage;
using PFramework;
using PFramework.Event;
using PFramework.Page;
using Velrafen.Ads;
using Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;
using ObtaBex;
using Velrafen;

namespace Temp
{
    public class Balloon : PageBase
    {
        public Button qiQiuBtn;
        public Button qiQiuVideoBtn;
        public GameObject jinJi;
        public UIParticleEffect uiParticleMove;
        public AnimationCurve animationCurve;
        /// <summary>
        /// Idle seconds counted since the last float ended.
        /// </summary>
        private int TimeNum = 0;
        /// <summary>
        /// isMove stays true from the moment MoneyCD is reached until the float's tween completes;
        /// isShow asks the next tick to start exactly one float in that window.
        /// </summary>
        private bool isMove = false;
        private bool isShow = false;
        /// <summary>
        /// Position in the free/video rotation.
        /// </summary>
        private int qiQiuCount = 0;

        /// <summary>
        /// Anchored Y where each float ends; it starts at 200.
        /// </summary>
        private float Y = -2666;

        protected override void OnPageAwake()
        {
            qiQiuBtn.onClick.AddListener(QiQiuBtnOnClick);
            qiQiuVideoBtn.onClick.AddListener(QiQiuVideoBtnOnClick);
            Peach.RegisterEvent("event_promotion_succer", PromotionSuccess);
            Peach.RegisterEvent("event_fly", FlyGold);
            //1秒钟检测一次
            Peach.Interval(1, 1, (int num) =>
            {
                // While IsBalloon is false nothing advances, not even the idle count.
                if (!FigureManager.Instance.IsBalloon()) { return; }
                if (isMove)
                {
                    if (isShow)
                    {
                        // Rotation: count 0 shows the free balloon, counts 1 to RVCount show the
                        // video balloon, then the count wraps. With RVCount 2 the order is free,
                        // video, video, free; with RVCount 0 only the free balloon appears.
                        if (qiQiuCount > PlayerDataManager.Instance.gameSetting.RVCount)
                        {
                            qiQiuCount = 0;
                        }
                        if (qiQiuCount == 0)
                        {
                            QiQiuShow(qiQiuBtn.transform);
                        }
                        else
                        {
                            QiQiuShow(qiQiuVideoBtn.transform);
                        }
                        qiQiuCount++;
                        isShow = false;
                    }
                }
                else
                {
                    TimeNum++;
                    if (TimeNum >= PlayerDataManager.Instance.gameSetting.MoneyCD)
                    {
                        TimeNum = 0;
                        isMove = true;
                        isShow = true;
                    }
                }
            }, -1);
        }

        protected override void OnPageCreate(Arguments args)
        {
            
        }

        protected override void OnPageClose()
        {

        }
        private void QiQiuShow(Transform transform)
        {
            RectTransform rect = transform.GetComponent<RectTransform>();
            // The amount shown is recomputed on click, so the payout can differ if GetTotalIncome
            // changed meanwhile.
            string coin = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetTotalIncome(), PlayerDataManager.Instance.gameSetting.FreeMoneyTime.ToString(), true).ToString();
            // Child 1 holds the amount text; a third child, when present, shows the RVMoneyNum
            // multiplier.
            TextMeshProUGUI text = transform.GetChild(1).GetComponent<TextMeshProUGUI>();
            if(transform.childCount > 2)
            {
                transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "X" + PlayerDataManager.Instance.gameSetting.RVMoneyNum;
            }
            text.text = FigureManager.Instance.ToMoneyShowStr(coin);
            rect.anchoredPosition = new Vector2(0, 200f);
            // Sets X from the curve before showing, so the first frame is already on the path.
            MoveCallBack(transform);
            transform.gameObject.SetActive(true);
            // Each tween update maps the current Y through animationCurve to X, so the curve
            // shapes the sideways sway. A click only hides the balloon; the tween keeps running,
            // and its completion is what ends the cycle.
            rect.DOAnchorPosY(Y, 40f).SetEase(Ease.Linear).OnUpdate(()=> 
            {
                MoveCallBack(transform);
            })
            .OnComplete(() =>
            {
                transform.gameObject.SetActive(false);
                isMove = false;
                isShow = false;
            });
        }

        private void MoveCallBack(Transform transform)
        {
            RectTransform rect = transform.GetComponent<RectTransform>();
            float y = rect.anchoredPosition.y;
            rect.anchoredPosition = new Vector2(animationCurve.Evaluate(y), y);
        }
        void QiQiuBtnOnClick()
        {
            qiQiuBtn.transform.gameObject.SetActive(false);
            // Same formula as the amount displayed: total income scaled by FreeMoneyTime through
            // MoneyTake.
            string coin = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetTotalIncome(), PlayerDataManager.Instance.gameSetting.FreeMoneyTime.ToString(), true).ToString();
            FigureManager.Instance.MoneyAdd(PlayerDataManager.Instance.moneyData.Money, coin, false);
            Peach.PublishEvent("event_get_free_money");
            PopupManager.Instance.StartFly(qiQiuBtn.transform.position, FlyType.money);
            Debug.Log("=======金币加成功");
            EventUtility.LogEvent("cus_rvhongbao_click");
        }
        //智能广告
        async void QiQiuVideoBtnOnClick()
        {
            // If the ad fails, the balloon stays up and can be clicked again until the float ends.
            if (await AdsManager.Instance.ShowAd("ad_common"))
            {
                // Pays RVMoneyNum times the free amount, matching the X label shown on this
                // balloon.
                string coin = FigureManager.Instance.MoneyTake(FigureManager.Instance.GetTotalIncome(), (PlayerDataManager.Instance.gameSetting.RVMoneyNum * PlayerDataManager.Instance.gameSetting.FreeMoneyTime).ToString(), true).ToString();
                FigureManager.Instance.MoneyAdd(PlayerDataManager.Instance.moneyData.Money, coin, false);
                Peach.PublishEvent("event_get_free_money");
                PopupManager.Instance.StartFly(qiQiuVideoBtn.transform.position, FlyType.money);
                qiQiuVideoBtn.transform.gameObject.SetActive(false);
                EventUtility.LogEvent("cus_rvhongbao_click");
                EventUtility.LogEvent("cus_ad_view_rv_nocoin");
                Debug.Log("=======看广告加成功");
            }
        }

        void PromotionSuccess(EventArguments args)
        {
            jinJi.SetActive(true);
            // The banner hides after a delay of 2; a second promotion within that time does not
            // extend it, because the first delay still hides it.
            Peach.Delay(2,()=>
            {
                jinJi.SetActive(false);
            });
        }
        void FlyGold(EventArguments args)
        {
            // Event args: index 0 is the world start position and index 1 the FlyType, which
            // selects both the particle name and the target transform.
            uiParticleMove.ScriptsName = PopupManager.Instance.GetFlyName(args.Get<FlyType>(1));
            uiParticleMove.SetPos(args.Get<Vector3>(0), PopupManager.Instance.GetTrs(args.Get<FlyType>(1)).position, true);
            uiParticleMove.BoomToCollectCurrency(5);
        }
    }
}
