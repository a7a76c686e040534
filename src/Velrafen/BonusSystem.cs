/*
 * Caches the bonus info and per-page qualification data from the server, and claims the bonus
 * qualification. The constructor subscribes to star-unlock and reward-video events, and each one
 * tries a claim. GetInfo must load info before a claim or page fetch can happen, and ClearCache
 * drops only the cached pages.
 */
using UniRx.Async;
using Newtonsoft.Json;
using PFramework;
using Velrafen.Server;
using Singleton;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using PFramework.Event;
using Figure;
using Game.Cfg;

namespace Velrafen
{
    public class BonusSystem : CSharpSingleton<BonusSystem>
    {
        private BonusInfoResponse _bonusInfo;
        public BonusInfoResponse BonusInfo => _bonusInfo;
        private Dictionary<int, BonusTodayQualification> _playerInfoDict = new Dictionary<int, BonusTodayQualification>();

        /// <summary>
        /// Set by the reward-video event and never cleared by this class, so one video this session
        /// meets the video condition.
        /// </summary>
        bool _hasRvAction;

        public BonusSystem()
        {
            Peach.RegisterEvent("event_unlock_star", OnStarUnlocked);
            Peach.RegisterEvent("event_rewrd_video", OnRewardVideo);
        }

        void OnStarUnlocked(EventArguments arg)
        {
            TryBonusGetQualification();
        }

        void OnRewardVideo(EventArguments arg)
        {
            _hasRvAction = true;
            TryBonusGetQualification();
        }

        void TryBonusGetQualification()
        {
            // A claim is sent only when info is loaded and not yet claimed, and every star is
            // unlocked. It also needs a reward video watched this session or a nonzero count today
            // from the server.
            if (_bonusInfo == null || _bonusInfo.HasGetQualification) {
                return;
            }
            UseItemDate uiDate = FigureManager.Instance.useItemDate;
            if (uiDate.GetUnlockedStarCount() == uiDate.useItemDateList.Count)
            {
                if(_hasRvAction || PlayerDataManager.Instance.RewardVideoInfo.today_count > 0)
                {
                    BonusGetQualification();
                }
            }
        }

        public async UniTask GetInfo()
        {
            _bonusInfo = await ServerManager.GetBonusInfo();
            // Nothing is cached when no info came; a page already cached is replaced.
            if (_bonusInfo != null)
                _playerInfoDict[_bonusInfo.today_qualification.current_page] = _bonusInfo.today_qualification;
        }

        /// <summary>
        /// Cached pages are returned without a request. A fetched page is cached under its own
        /// current_page and updates total_page on the loaded info, which must exist.
        /// </summary>
        public async UniTask<BonusTodayQualification> GetBonusTodayQualification(int page)
        {
            if(_playerInfoDict.TryGetValue(page, out var playerInfo))
            {
                return playerInfo;
            }

            BonusTodayQualification item = await ServerManager.GetBonusTodayQualification(page);
            if(item != null)
            {
                _playerInfoDict[item.current_page] = item;
                _bonusInfo.today_qualification.total_page = item.total_page;
            }
            return item;
        }

        public async void BonusGetQualification()
        {
            // Sets has_get_qualification locally before the server request runs.
            _bonusInfo.has_get_qualification = 1;
            await ServerManager.BonusGetQualification();
        }
        public async UniTask<BonusWithdrawErrorCode> BonusWithdraw()
        {
            // The server result is cast straight to BonusWithdrawErrorCode. Only Success marks the
            // cached status HasGet; other codes are logged and returned.
            BonusWithdrawErrorCode errorCode = (BonusWithdrawErrorCode)await ServerManager.BonusWithdraw();
            if (errorCode == BonusWithdrawErrorCode.Success)
            {
                _bonusInfo.status = (int)BonusStatus.HasGet;
            }
            else
            {
                Debug.LogWarning($"BonusSystem BounsWithdraw failed {errorCode}");
            }
            return errorCode;
        }

        public void ClearCache()
        {
            // Only the page cache is cleared, and the loaded bonus info stays.
            _playerInfoDict.Clear();
        }
    }
}
