/*
 * Runs the star gift entry button. A click, or the first star reaching the exceptional level from
 * game settings, opens the star gift page. OnUpdate runs once at awake and then every 0.1 seconds.
 * It shows the red dot when the current star's gift record has an element with no remaining time
 * that is either free in config or has a stored count above zero.
 */
using Figure;
using Game.Cfg;
using PFramework;
using PFramework.Event;
using Velrafen.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class StarGiftEntry : MonoBehaviour 
    {
        public Button BtnEntry; 
        public GameObject InfoTipGo; 

        private void Awake()
        {
            BtnEntry.onClick.AddListener(OnClickEntry);
            // Running it once before the interval starts sets the dot right away instead of
            // waiting for the first tick.
            OnUpdate(1);
            Peach.Interval(0.1f, OnUpdate);
            Peach.RegisterEvent("event_star_level_changed", OnStarLevelChanged);
        }

        private void OnStarLevelChanged(EventArguments args)
        {
            int id = args.Get<int>(0);
            if (id != Consts.first_star_id)
            {
                return;
            }

            var data = PlayerDataManager.Instance;
            if (FigureManager.Instance.GetItemDate(id).mLevel != data.gameSetting.ExceptionalLevel)
            {
                return;
            }
            Peach.OpenPageAsync("StarGift/Prefabs/UIStarGift"); 
        }

        private void OnUpdate(int count)
        {
            bool hasAvailableGift = false; 
            StarGiftData starGiftData = StarGiftSystem.Instance.Data;
            StarGiftEntity starGiftEntity = starGiftData.GetStarGiftEntity(StarData.ID.Value); 
            // A star with no gift record shows no dot.
            if (starGiftEntity == null)
            {
                InfoTipGo.SetActive(false);
                return;
            }

            foreach (StarGiftElement element in starGiftEntity.elements)
            { 
                // Elements still in cooldown are skipped. The loop stops at the first element that
                // qualifies.
                if (element.RemainTime == 0)
                {
                    GiftEntry giftEntry = Peach.GetCfg<Gift>().GetGiftEntry(element.id);
                    if (giftEntry.IsFree || starGiftData.GetGiftCount(element.id) > 0)
                    {
                        hasAvailableGift = true;
                        break;
                    }
                }
            }

            InfoTipGo.SetActive(hasAvailableGift); 
        }

        void OnClickEntry()
        {
            Peach.OpenPageAsync("StarGift/Prefabs/UIStarGift"); 
        }
    }
}
