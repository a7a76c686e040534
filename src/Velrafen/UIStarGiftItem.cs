/*
 * One row of the star gift page. Init sets the name, the reward text and one of several states
 * (locked, free, paid or in stock) from the Gift config. A 0.1-second interval then keeps the
 * button and countdown in step with the element's RemainTime. Clicks pass the element to
 * ClickEvent. Rows without an element ignore both ticks and clicks. The icon is set later through
 * UpdateIcon once the page has loaded the atlas.
 */
using System;
using Game.Cfg;
using PFramework;
using Velrafen.Data;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Singleton;

namespace Velrafen
{
    public class UIStarGiftItem : MonoBehaviour
    {
        public TMP_Text TxtName;

        public TMP_Text TxtAwardValue;

        public GameObject LockedGo;

        public TMP_Text TxtUnlockDay;

        public GameObject NotLockedGo;

        public Image ImgGift;

        public GameObject FreeGo;

        public GameObject NotFreeGo;

        public Button BtnGiveGift;

        public TMP_Text TxtRemainTime;

        public GameObject HasGiftGo;

        public TMP_Text TxtCurrentGiftCount;

        /// <summary>
        /// 礼物数据
        /// </summary>
        private StarGiftElement _element;

        private string _icon;

        /// <summary>
        /// 点击事件
        /// </summary>
        public event Action<StarGiftElement> ClickEvent;

        private void Awake()
        {
            BtnGiveGift.onClick.AddListener(OnClickGiveGift);
            Peach.Interval(0.1f, OnUpdate);
        }

        public void Init(int giftId, int giftCount, StarGiftElement element)
        {
            _element = element;
            var giftEntry = Peach.GetCfg<Gift>().GetGiftEntry(giftId);
            TxtName.text = giftEntry.Name;
            TxtAwardValue.text = $"+{giftEntry.Time}秒双倍收益";

            if (element == null)
            {
                LockedGo.SetActive(true);
                NotLockedGo.SetActive(false);
                var day = CSharpSingleton<PlayerDataManager>.Instance.UserInfo.login_day;
                // Days left until unlock. For example, Unlock 3 with login_day 2 gives 3 + 1 - 2 =
                // 2, which is shown as a day count. A result of 1 uses the fixed single-day label
                // instead.
                var remainDay = giftEntry.Unlock + 1 - day;
                TxtUnlockDay.text = remainDay == 1 ? "明天解锁" : $"{remainDay}天后解锁";

                // Locked rows still show how many of this gift are in stock.
                if (giftCount == 0)
                {
                    HasGiftGo.SetActive(false);
                }
                else
                {
                    HasGiftGo.SetActive(true);
                    TxtCurrentGiftCount.text = giftCount.ToString();
                }
            }
            else
            {
                LockedGo.SetActive(false);
                NotLockedGo.SetActive(true);
                // The icon name is stored only for unlocked rows, so UpdateIcon leaves locked rows
                // unchanged.
                _icon = giftEntry.UI;

                if (giftCount == 0)
                {
                    // With none in stock, the free and paid markers follow IsFree. With stock,
                    // both are hidden and only the count is shown.
                    FreeGo.SetActive(giftEntry.IsFree);
                    NotFreeGo.SetActive(!giftEntry.IsFree);
                    HasGiftGo.SetActive(false);
                }
                else
                {
                    FreeGo.SetActive(false);
                    NotFreeGo.SetActive(false);
                    HasGiftGo.SetActive(true);
                    TxtCurrentGiftCount.text = giftCount.ToString();
                }

                // Refreshes the button and timer text at once instead of waiting for the next
                // tick.
                OnUpdate(1);
            }
        }

        private void OnDisable()
        {
            // After this, UpdateIcon sets nothing until Init stores the name again.
            _icon = string.Empty;
        }

        public void UpdateIcon(SpriteAtlas atlas)
        {
            if (string.IsNullOrEmpty(_icon) == false)
            {
                ImgGift.sprite = atlas.GetSprite(_icon);
            }
        }

        private void OnUpdate(int count)
        {
            if (_element == null)
            {
                return;
            }

            var remainTime = _element.RemainTime;
            // The button works only while RemainTime is 0. A value such as 12 shows the seconds
            // countdown and disables the button.
            BtnGiveGift.interactable = remainTime == 0;

            if (remainTime == 0)
            {
                var entry = Peach.GetCfg<Gift>().GetGiftEntry(_element.id);
                TxtRemainTime.text = $"打赏{entry.Time}个";
            }
            else
            {
                TxtRemainTime.text = $"{remainTime}秒后可打赏";
            }
        }

        private void OnClickGiveGift()
        {
            if (_element == null)
            {
                return;
            }
            
            ClickEvent?.Invoke(_element);
        }
    }
}
