/*
 * Task page with two tabs. Opening it registers for "event_task_update" and selects the daily tab.
 * Each update sorts the chosen list, sizes a reused pool of UITaskItem rows to match, and fills
 * them. Closing the page unregisters the listener. Row buttons either route to the page or action
 * for a task type, or claim an award after an ad.
 */
using System;
using System.Collections.Generic;
using UniRx.Async;
using Figure;
using PFramework;
using PFramework.Event;
using Velrafen.Ads;
using Velrafen.Data;
using UnityEngine;
using UnityEngine.UI;
using Singleton;
using PFramework.Page;

namespace Velrafen
{
    public class UITask : PageBase
    {
        public UITaskTab[] TabItems;

        public UITaskItem TaskItemPrefab;

        public ScrollRect ScrollRect;

        public Button BtnClose;

        public float ItemHeight = 150;
        public float SpacingY = 5;

        private TaskTabType _curTabType;

        /// <summary>
        /// 任务列表
        /// </summary>
        private List<UITaskItem> _taskItemCaches = new List<UITaskItem>();

        private void Awake()
        {
            BtnClose.onClick.AddListener(Close);
            foreach (var item in TabItems)
            {
                item.ClickEvent += OnClickTab;
            }
        }

        protected override void OnPageCreate(Arguments args)
        {
            base.OnPageCreate(args);
            // Paired with the unregister in OnPageClose, so a closed page no longer refreshes on
            // task changes.
            Peach.RegisterEvent("event_task_update", OnTaskUpdate);
            // Each opening starts on the daily tab, whichever tab was last shown.
            _curTabType = TaskTabType.DailyTask;
            UpdatePage();
            BtnClose.DelayShow();
        }

        protected override void OnPageClose()
        {
            Peach.UnregisterEvent("event_task_update", OnTaskUpdate);
            base.OnPageClose();
        }

        private void OnTaskUpdate(EventArguments args)
        {
            UpdatePage();
        }

        private void UpdatePage()
        {
            foreach (var item in TabItems)
            {
                item.UpdateSelectState(item.TabType == _curTabType);
            }

            var taskData = TaskSystem.Instance.TaskData;
            var source = _curTabType == TaskTabType.DailyTask
                ? taskData.DailyTaskInfos
                : taskData.AchievementTaskInfos;
            // Sorts the list owned by TaskData in place, so the stored order changes too.
            source.Sort(CompareTaskInfo);
            PrepareTaskItems(source.Count);

            for (int index = 0; index < source.Count; index++)
            {
                var taskInfo = source[index];
                var item = _taskItemCaches[index];
                item.Init(taskInfo);
            }
        }

        /// <summary>
        /// Highest Weight comes first. With left Weight 1 and right Weight 3 the result is 2, which
        /// places right before left.
        /// </summary>
        private static int CompareTaskInfo(TaskInfo left, TaskInfo right)
        {
            return right.Weight - left.Weight;
        }

        private async void PrepareTaskItems(int count)
        {
            // Rows beyond the cache are created and subscribed once, and surplus rows are hidden
            // rather than destroyed. Everything before the await runs at once, so UpdatePage's
            // loop finds every row it needs.
            var cacheCount = _taskItemCaches.Count;

            for (int index = 0; index < count; index++)
            {
                if (index >= cacheCount)
                {
                    var item = Instantiate(TaskItemPrefab, ScrollRect.content).GetComponent<UITaskItem>();
                    item.gameObject.SetActive(true);
                    item.GoToEvent += OnClickGoToEvent;
                    item.GetAwardEvent += OnClickGetAward;
                    _taskItemCaches.Add(item);
                }
                else
                {
                    _taskItemCaches[index].gameObject.SetActive(true);
                }
            }

            for (int index = count; index < cacheCount; index++)
            {
                _taskItemCaches[index].gameObject.SetActive(false);
            }

            var contentSizeDelta = ScrollRect.content.sizeDelta;
            ScrollRect.content.sizeDelta =
                new Vector2(contentSizeDelta.x, count * (ItemHeight + SpacingY) - SpacingY);
            // Waits one frame before setting the scrollbar, so the new content size has a frame to
            // take effect. Value 1 is the top end of a bottom-to-top scrollbar.
            await UniTask.DelayFrame(1, PlayerLoopTiming.Update);
            ScrollRect.verticalScrollbar.value = 1;
        }

        private void OnClickTab(TaskTabType tabType)
        {
            if (_curTabType == tabType)
            {
                return;
            }

            _curTabType = tabType;
            UpdatePage();
        }

        private void OnClickGoToEvent(TaskType taskType)
        {
            switch (taskType)
            {
                case TaskType.GetFreeMoney:
                    PopupManager.Instance.OpenSupport(PopType.Money);
                    break;

                case TaskType.GiveStarAward:
                    Peach.OpenPageAsyncForget("StarGift/Prefabs/UIStarGift");
                    break;

                case TaskType.SignIn:
                    Peach.OpenPageAsyncForget("SignIn/Prefabs/UISignIn");
                    break;

                case TaskType.UseDoubleAward:
                    TaskUtility.OpenDoubleAward();
                    break;

                case TaskType.UseRedPacketBox:
                    PopupManager.Instance.OpenRed(0);
                    // Publishes the event here, so TaskSystem counts this task as progressed on
                    // the click itself.
                    Peach.PublishEvent("event_use_red_packet_box");
                    break;
                    
                case TaskType.GetFansGift:
                    UIToastPopup.Show("连续购买粉丝可触发粉丝礼包~");
                    break;
                
                case TaskType.GetRealMoney:
                    Peach.OpenPageAsyncForget("StageRedPack/Prefabs/UIStageRedPack");
                    break;
            }

            // Every choice closes the page, including task types with no case, such as
            // StarLevelUp.
            Close();
        }

        private async void OnClickGetAward(int taskId)
        {
            EventUtility.LogEvent("cus_meirirenwu_jiangli_click");
            EventUtility.LogAdEvent("cus_ad_click_rv_meirirenwu", "ad_common");
            // Claiming always needs the ad to succeed. If it fails, nothing is claimed.
            if (await AdsManager.Instance.ShowAd("ad_common") == false)
            {
                EventUtility.LogAdEvent("cus_ad_failed_rv_meirirenwu", "ad_common");
                return;
            }
            TaskSystem.Instance.GetAward(taskId, _curTabType);
        }
    }
}
