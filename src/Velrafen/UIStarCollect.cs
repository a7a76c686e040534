/*
 * Maps each slot in StarItems to a star through the fixed StarIds order and shows that star as
 * locked or unlocked. It also shows how many stars are unlocked out of the total.
 */
using System.Linq;
using Figure;
using PFramework;
using PFramework.Page;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UIStarCollect : PageBase
    {
        /// <summary>
        /// The display order of stars, by source id. Slot i shows StarIds[i], so StarItems cannot
        /// have more than these 10 slots.
        /// </summary>
        readonly int[] StarIds = new[]
        {
            10,
            2,
            8,
            9,
            7,
            6,
            3,
            5,
            4,
            1
        };

        public UIStarCollectItem[] StarItems;

        public TMP_Text TxtCollectProgress;
        public Image ImgCollectProgress;

        public Button BtnClose;

        protected override void OnPageAwake()
        {
            base.OnPageAwake();

            BtnClose.onClick.AddListener(Close);
        }

        protected override void OnPageCreate(Arguments args)
        {
            base.OnPageCreate(args);

            UpdatePage();
            BtnClose.DelayShow();
        }

        void UpdatePage()
        {
            var sortedItemDates = FigureManager.Instance.useItemDate.useItemDateList;

            // If the slot count differs from the star list, an error is logged and nothing on the
            // page is updated, progress included.
            if (StarItems.Length != sortedItemDates.Count)
            {
                Debug.LogError("Not matched");
                return;
            }

            // 顺序和SourceItemData中的顺序有差异
            for (int i = 0; i < StarItems.Length; i++)
            {
                var sourceId = StarIds[i];
                var id = GetStarId(sourceId);
                var sourceItemDate = FigureManager.Instance.GetItemDate(id);

                StarItems[i].Init(sourceItemDate);
            }

            // 更新进度
            int total = sortedItemDates.Count;
            int unlocked = FigureManager.Instance.useItemDate.GetUnlockedStarCount();

            TxtCollectProgress.text = $"{unlocked}/{total}";
            ImgCollectProgress.fillAmount = (float)unlocked / total;
        }

        static int GetStarId(int sourceId)
        {
            // For example, source id 10 gives 100100 and source id 2 gives 100020.
            return (100000 + sourceId * 10);
        }
    }
}
