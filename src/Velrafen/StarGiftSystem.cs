/*
 * Keeps per-star gift state in saved StarGiftData and hands out gifts. Init must run first: it
 * loads the data, gives every role the gifts unlocked up to the login day, saves, subscribes to
 * the fans-gift and figure-switch events, and starts a one-second tick. A switch records the
 * realtime clock. Once GiftTime seconds have passed, the tick gives one available gift
 * automatically, unless this star has already had GiftNumber automatic gifts. GiveStarGift is the
 * manual path: it sets the same cooldown, uses up a stored count and publishes the same award
 * event.
 */
using Velrafen.Data;
using PFramework;
using PFramework.Event;
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Cfg;
using Velrafen.Server; 
using ObtaBex;

namespace Velrafen
{
    public class StarGiftSystem : Singleton.CSharpSingleton<StarGiftSystem>
    {
        private StarGiftData _data;
        /// <summary>
        /// Holds the realtime of the last figure switch. A value of 0 means no automatic gift is
        /// pending, and the tick does nothing.
        /// </summary>
        private float _switchStarTime;

        public StarGiftData Data
        {
            get { return _data; }
        }

        public void Init()
        {
            _data = Peach.LoadData<StarGiftData>();
            int loginDay = PlayerDataManager.Instance.UserInfo.login_day; 
            var roleMap = Peach.GetCfg<Role>().GetEntryList();
            foreach (RoleEntry role in roleMap)
            {
                InitRoleGiftState(role, loginDay);
            }
            _data.Save();

            Peach.RegisterEvent("event_get_fans_gift", OnGetFansGift);
            Peach.RegisterEvent("switch_Figure", (EventArguments X) =>
            {
                OnSwitchStar();
            });
            // Calling it here starts the wait for the star that is active at start-up, not only
            // after a switch.
            OnSwitchStar();

            Peach.Interval(1, OnUpdate);
        }

        private void OnUpdate(int count)
        {
            if (_switchStarTime == 0)
            {
                return;
            }

            GameSettingEntry gameSetting = PlayerDataManager.Instance.gameSetting;
            float elapsed = Time.realtimeSinceStartup - _switchStarTime;
            // For example, with GiftTime 30, a switch at 100 s fires on the first tick at or after
            // 130 s.
            if (elapsed >= gameSetting.GiftTime)
            {
                int starId = StarData.ID.Value;

                // 检测自动开奖次数
                AutoGiftInfo autogiftData = _data.GetAutoGiftInfo(starId);
                int giftCount = autogiftData == null ? 0 : autogiftData.giftCount;
                // Once the cap is reached the timer is cleared, so nothing more is tried until the
                // next switch.
                if (giftCount >= gameSetting.GiftNumber)
                {
                    _switchStarTime = 0; 
                    return;
                }

                // 检测自动开奖cd
                StarGiftEntity starGift = _data.GetStarGiftEntity(starId);
                int availableGiftId = starGift.GetAvailableGiftId();
                // With no available gift the timer stays set, so the next tick tries again.
                if (availableGiftId == -1)
                {
                    return;
                }

                int cd = Peach.GetCfg<Gift>().GetGiftEntry(availableGiftId).Time;
                // The cooldown end is stored as a Unix timestamp: server time plus the gift's
                // configured seconds.
                DateTime nextTime = ServerManager.ServerTime.Now.AddSeconds(cd);
                starGift.GetElement(availableGiftId).cdEndTime = ObtaBex.Utility.DateTimeToUnixTimeStamp(nextTime);

                // The true flag marks this award as given by the system, not by the player.
                Peach.PublishEvent("event_give_star_award", availableGiftId, true);
                if (autogiftData == null)
                {
                    autogiftData = new AutoGiftInfo();
                    autogiftData.starId = starId;
                    _data.AutoGiftInfos.Add(autogiftData);
                }
                // The count and time are saved right away, so the cap still holds when Init loads
                // the data again.
                autogiftData.giftCount++;
                _data.LastAutoGiftTime = ServerManager.ServerTime.NowStamp;
                _data.Save(); 
                _switchStarTime = 0;
            }
        }

        private void OnSwitchStar()
        {
            _switchStarTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Each fans-gift event adds one to the stored count for that gift id, creating the record
        /// the first time.
        /// </summary>
        private void OnGetFansGift(EventArguments args)
        {
            // 加奖励
            int giftId = args.Get<int>(0);
            GiftInfo giftInfo = _data.GetGiftInfo(giftId);
            if (giftInfo == null)
            {
                giftInfo = new GiftInfo();
                giftInfo.giftId = giftId;
                _data.GiftInfos.Add(giftInfo);
            }
            giftInfo.count++;
            _data.Save();
        }

        private void InitRoleGiftState(RoleEntry roleEntry, int loginDay)
        {
            StarGiftEntity starGiftEntity = _data.GetStarGiftEntity(roleEntry.ID);

            if (starGiftEntity == null)
            {
                starGiftEntity = new StarGiftEntity();
                _data.Entities.Add(starGiftEntity);
            }

            // The star id is set on every call, so a newly added entity gets it too.
            starGiftEntity.starId = roleEntry.ID;
            List<StarGiftElement> giftList = starGiftEntity.elements;
            // Goes through every day up to loginDay and adds only the gifts not yet there, so reruns
            // add nothing twice.
            for (int i = 0; i < loginDay; i++)
            {
                int day = i + 1;
                IEnumerable<GiftEntry> gifts = Peach.GetCfg<Gift>().GetGiftEntryByDay(day);
                foreach (GiftEntry giftEntry in gifts)
                {
                    if (starGiftEntity.GetElement(giftEntry.ID) != null)
                        continue;
                    StarGiftElement starGift = new StarGiftElement()
                    {
                        id = giftEntry.ID,
                        cdEndTime = 0,
                    };
                    giftList.Add(starGift);
                }
            }
        }

        public void GiveStarGift(int giftId)
        {
            StarGiftElement starGift = _data.GetStarGiftEntity(StarData.ID.Value).GetElement(giftId);
            if (starGift == null)
            {
                Debug.LogWarning("StarGiftSystem GiveStarGift element is null");
                return;
            }

            GiftInfo giftInfo = _data.GetGiftInfo(giftId);
            int giftCount = giftInfo == null ? 0 : giftInfo.count;
            // Giving is refused only while the element's cooldown still has time left.
            if (starGift.RemainTime > 0)
            {
                Debug.LogWarning("StarGiftSystem GiveStarGift element is cd or giftCount is 0");
                return;
            }

            int cd = Peach.GetCfg<Gift>().GetGiftEntry(starGift.id).Time;
            DateTime nextTime = ServerManager.ServerTime.Now.AddSeconds(cd);
            starGift.cdEndTime = ObtaBex.Utility.DateTimeToUnixTimeStamp(nextTime);
            // A stored count is lowered only when it is above zero, so this path never makes it
            // negative.
            if (giftInfo != null && giftCount > 0)
            {
                giftInfo.count--;
            }

            if (Peach.GetCfg<Gift>().GetGiftEntry(giftId).IsFree)
            {
                EventUtility.LogEvent("cus_dashang_shiyong_click"); 
            }

            _data.Save();
            // The second argument says the system sent it; the player gives this one.
            Peach.PublishEvent("event_give_star_award", giftId, false);
        }
    }
}
