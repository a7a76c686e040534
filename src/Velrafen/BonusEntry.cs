/*
 * Entry button for the daily bonus page. It shows yesterday's amount and toggles a tip marker from
 * BonusSystem state, polling every 0.1 seconds.
 */
using Game.Cfg;
using PFramework;
using Velrafen.Server;
using Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class BonusEntry : MonoBehaviour
    {
        public Button BtnEntry;
        public TMP_Text TxtBonusAmount;
        public GameObject InfoTipGo;
        
        void Awake()
        {
            BtnEntry.onClick.AddListener(OnClickEntry);
            BonusInfoResponse bonusInfo = BonusSystem.Instance.BonusInfo;
            if (bonusInfo != null)
            {
                // The amount is divided by 100 for display, so 1234 shows as 12.34元. Without info
                // the text keeps its prefab value.
                TxtBonusAmount.text = $"{bonusInfo.yesterday_bonus_amount/100f}元";
            }
            // One immediate update sets the tip correctly before the first interval tick.
            OnUpdate(1);
            Peach.Interval(0.1f, OnUpdate);
        }

        void OnUpdate(int count)
        {
            var bonusSystem = BonusSystem.Instance;
            if (bonusSystem.BonusInfo == null) {
                InfoTipGo.SetActive(false);
                return;
            }
            // The tip shows only while the status is CanGet, and stays hidden while no info is
            // loaded.
            InfoTipGo.SetActive(bonusSystem.BonusInfo.BonusStatus == BonusStatus.CanGet);
        }

        async void OnClickEntry()
        {
            var bonusSystem = BonusSystem.Instance;
            // If there is no info yet, it is fetched before the page opens. The page does not open
            // if that fetch returns nothing.
            if (bonusSystem.BonusInfo == null)
            {
                UIToastPopup.Show("数据获取中...");
                 await bonusSystem.GetInfo();
                 if (bonusSystem.BonusInfo == null)
                     return;
            }
            Velrafen.EventUtility.LogEvent("cus_meirifenhong_click");
            Velrafen.EventUtility.LogEvent("cus_fenghong_click");
            await Peach.OpenPageAsync("Bonus/Prefabs/UIBonus");
        }
    }
}
