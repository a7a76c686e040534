/*
 * Star gift page that shows one row per gift config entry for the current star. Rows are built
 * once in OnPageAwake. Each time the page opens they are refilled from StarGiftSystem data, and
 * then given icons once the sprite atlas finishes loading. A click on a row may show an ad, then
 * gives the gift and closes the page.
 */
using System.Collections.Generic;
using Game.Cfg;
using PFramework;
using Velrafen.Ads;
using Velrafen.Data;
using UnityEngine;
using UnityEngine.UI;
using Singleton;
using PFramework.Page;

namespace Velrafen
{
    public class UIStarGift : PageBase
    {
        /// <summary>
        /// 礼物预制
        /// </summary>
        public UIStarGiftItem ItemPrefab;

        public Transform PrefabParent;

        public Button BtnClose;

        /// <summary>
        /// 礼物列表
        /// </summary>
        private List<UIStarGiftItem> _items = new List<UIStarGiftItem>();

        protected override void OnPageAwake()
        {
            base.OnPageAwake();
            BtnClose.onClick.AddListener(() => { Close(); });
            // Rows are created and subscribed once, then reused. UpdatePage indexes _items with
            // the same list, so the config count must not change afterwards.
            var entryList = Peach.GetCfg<Gift>().GetRoleEntrylist();
            for (int count = 0; count < entryList.Count; count++)
            {
                var item = Instantiate(ItemPrefab, PrefabParent).GetComponent<UIStarGiftItem>();
                item.ClickEvent += OnClickGiveGift;
                _items.Add(item);
            }
        }

        protected override void OnPageCreate(Arguments args)
        {
            base.OnPageCreate(args);
            BtnClose.DelayShow();
            UpdatePage();
        }

        private void UpdatePage()
        {
            var entryList = Peach.GetCfg<Gift>().GetRoleEntrylist();
            var data = StarGiftSystem.Instance.Data;
            var giftEntity = data.GetStarGiftEntity(StarData.ID.Value);
            for (int index = 0; index < entryList.Count; index++)
            {
                var item = _items[index];
                var entry = entryList[index];
                // A null element marks the gift as locked for the current star, and the row then
                // shows its locked view.
                var element = giftEntity.GetElement(entry.ID);
                var giftCount = data.GetGiftCount(entry.ID);
                item.Init(entry.ID, giftCount, element);
            }

            // Loads after each row's Init, so unlocked rows already hold their icon name. Locked
            // rows do not store one in Init.
            Peach.LoadAsync<UnityEngine.U2D.SpriteAtlas>("StarGift/Atlas/Atlas", OnAtlasLoaded);
        }

        private void OnAtlasLoaded(UnityEngine.U2D.SpriteAtlas atlas)
        {
            foreach (var item in _items)
            {
                item.UpdateIcon(atlas);
            }
        }

        private async void OnClickGiveGift(StarGiftElement element)
        {
            var giftEntry = Peach.GetCfg<Gift>().GetGiftEntry(element.id);
            var giftCount = StarGiftSystem.Instance.Data.GetGiftCount(giftEntry.ID);

            // An ad is needed only for a gift that is not free and has none in stock. Free or
            // stocked gifts go straight to GiveStarGift.
            if (giftEntry.IsFree == false && giftCount == 0)
            {
                EventUtility.LogAdEvent("cus_ad_click_rv_mianfeidashang", "ad_common");
                if (await AdsManager.Instance.ShowAd("ad_common") == false)
                {
                    EventUtility.LogAdEvent("cus_ad_failed_rv_mianfeidashang", "ad_common");
                    return;
                }
            }

            StarGiftSystem.Instance.GiveStarGift(element.id);
            Close();
        }
    }
}
