/*
 * Page for the newbie task activity: it shows the shared red packet progress, the time left, one
 * selector per day and the task rows of the selected day. Items are wired once in OnPageAwake,
 * while the system's update, progress and close events are registered on each opening and removed
 * on close; each of them either redraws the whole page or closes it. Claiming a task first plays
 * an ad, and only on success asks NewPlayerTaskSystem for the award of the selected day, whose
 * events then refresh the page.
 */
using PFramework;
using PFramework.Event;
using PFramework.Page;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UINewPlayerTask : PageBase
    {
        public TMP_Text TxtRedPacketNumber;
        public TMP_Text TxtRedPacketProgress;
        public Image ImgRedPacketProgress;
        public TMP_Text TxtRemainTime;
        public Button BtnGetRedPacket;
        public UINewPlayerTaskDayItem[] DayItems;
        public ScrollRect DayItemsScrollRect;
        public UINewPlayerTaskElementItem[] Elementitems;
        public Button BtnClose;

        /// <summary>
        /// The 1-based day whose tasks are listed; it resets to the system's CurrentDay on each
        /// opening.
        /// </summary>
        private int _curSelectDay;
        protected override void OnPageAwake()
        {
            base.OnPageAwake();
            BtnClose.onClick.AddListener(() => { Close(); });
            // Refreshes only the countdown, once a second.
            Peach.Interval(1f, OnUpdate);
            InitItems();
        }

        private void RegisterEvents()
        {
            Peach.RegisterEvent("event_new_player_task_update", OnTaskUpdate);
            Peach.RegisterEvent("event_new_player_task_progress_update", OnTaskProgressUpdate);
            Peach.RegisterEvent("event_new_player_task_close", OnTaskClose);
        }

        private void UnregisterEvents()
        {
            Peach.UnregisterEvent("event_new_player_task_update", OnTaskUpdate);
            Peach.UnregisterEvent("event_new_player_task_progress_update", OnTaskProgressUpdate);
            Peach.UnregisterEvent("event_new_player_task_close", OnTaskClose);
        }

        private void OnTaskUpdate(EventArguments args)
        {
            UpdatePage();
        }

        private void OnTaskProgressUpdate(EventArguments args)
        {
            UpdatePage();
        }

        private void OnTaskClose(EventArguments args)
        {
            Close();
        }

        private void InitItems()
        {
            for (int i = 0; i < DayItems.Length; i++)
            {
                UINewPlayerTaskDayItem item = DayItems[i];
                // Day items take their 1-based day from their array order.
                item.Init(i + 1);
                item.ClickEvent += OnClickDayItem;
            }
            

            for(int i = 0; i < Elementitems.Length; i++)
            {
                UINewPlayerTaskElementItem item = Elementitems[i];
                item.GoToEvent += OnClickGoto;
                item.GetAwardEvent += OnGetAward;
            }
        }

        protected override void OnPageCreate(Arguments args)
        {
            base.OnPageCreate(args);

            // Registered on each opening so a closed page gets no redraws; OnPageClose removes
            // them.
            RegisterEvents();
            _curSelectDay = Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance.CurrentDay;
            UpdatePage();
            UpdateScrollBarValue();
            BtnClose.DelayShow();
        }

        protected override void OnPageClose()
        {
            base.OnPageClose();
            UnregisterEvents();
        }

        private void OnUpdate(int count)
        {
            UpdateRemainTime();
        }

        private void UpdatePage()
        {
            UpdateRedPacketState();
            UpdateRemainTime();
            UpdateDayItems();
            UpdateElementItems();
        }

        private void UpdateRedPacketState()
        {
            int progress = Data.NewPlayerTaskData.Progress.Value;
            int maxProgress = NewPlayerTaskSystem.max_red_packet_progress;
            TxtRedPacketProgress.text = $"{progress}/{maxProgress}";
            ImgRedPacketProgress.fillAmount = (float)progress / maxProgress;
            // For example, 150 gives "150/200", a fill of 0.75 and a disabled button. Only exactly
            // 200, the cap GetAward keeps, enables it.
            BtnGetRedPacket.interactable = progress == maxProgress;
        }

        private void UpdateRemainTime()
        {
            System.TimeSpan remainTime = Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance.RemainTime;
            // Only the days, hours and minutes parts of the span are shown; seconds are dropped.
            TxtRemainTime.text = $"{remainTime.Days}天{remainTime.Hours}时{remainTime.Minutes}分后关闭";
        }

        private void UpdateDayItems()
        {
            foreach (UINewPlayerTaskDayItem item in DayItems)
            {
                item.SetSelected(item.Day == _curSelectDay);
            }
        }

        private void UpdateScrollBarValue()
        {
            // The scroll position follows the day: day 1 maps to 0, day 3 to 3/7 ≈ 0.43 and day 7
            // to 1.
            float value = _curSelectDay == 1 ? 0f : _curSelectDay / (float)(NewPlayerTaskSystem.activity_day);
            DayItemsScrollRect.horizontalScrollbar.value = value;
        }

        private void UpdateElementItems()
        {
            Data.NewPlayerTaskEntity entity = Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance.TaskData.GetNewPlayerTaskEntity(_curSelectDay);
            // With more tasks than rows, the list is left as it was instead of being partly drawn.
            if(entity.elements.Count > Elementitems.Length)
            {
                Debug.LogError("UINewPlayerTask elements too much");
                return;
            }
            List<Data.NewPlayerTaskElement> infos = entity.elements;
            // List.Sort reorders entity.elements itself, highest Weight first.
            infos.Sort(CompareTaskInfo);
            for (int i = 0; i < infos.Count; i++)
            {
                Data.NewPlayerTaskElement info = infos[i];
                UINewPlayerTaskElementItem item = Elementitems[i];
                item.gameObject.SetActive(true);
                item.UpdateState(info);
            }
            for (int i = infos.Count; i < Elementitems.Length; i++)
            {
                Elementitems[i].gameObject.SetActive(false);
            }
        }

        private static int CompareTaskInfo(Data.NewPlayerTaskElement left, Data.NewPlayerTaskElement right)
        {
            // Sorts by Weight, highest first. With left 2 and right 5 this returns 3, so left
            // sorts after right.
            return right.Weight - left.Weight;
        }

        private void OnClickDayItem(int day)
        {
            Data.NewPlayerTaskEntity entity = Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance.TaskData.GetNewPlayerTaskEntity(day);
            // Days after CurrentDay have no entity yet, so their clicks are ignored and the
            // selection stays.
            if (entity == null)
                return;

            _curSelectDay = day;
            UpdateDayItems();
            UpdateElementItems();
        }

        private void OnClickGoto(Data.NewplayerTaskType taskType)
        {
            switch(taskType)
            {
                case Data.NewplayerTaskType.UseDoubleAward:
                    TaskUtility.OpenDoubleAward();
                    break;
                case Data.NewplayerTaskType.GetFansGift:
                    UIToastPopup.Show("连续购买粉丝可触发粉丝礼包~");
                    break;
                case Data.NewplayerTaskType.GiveStarAward:
                    Peach.OpenPageAsyncForget("StarGift/Prefabs/UIStarGift");
                    break;
                case Data.NewplayerTaskType.UseRedPacketBox:
                    // This also publishes event_use_red_packet_box, which NewPlayerTaskSystem
                    // counts as progress for this task type.
                    Singleton.CSharpSingleton<Figure.PopupManager>.Instance.OpenRed(0);
                    Peach.PublishEvent("event_use_red_packet_box");
                    break;
            }
            // Every choice closes the page, including the case that only shows a toast.
            Close();
        }

        private void OnGetAward(int taskId)
        {
            StartGetAward(taskId);
        }

        private async void StartGetAward(int taskId)
        {
            // Nothing is granted unless ShowAd reports success.
            bool success = await Singleton.CSharpSingleton<Ads.AdsManager>.Instance.ShowAd("ad_common");
            if (!success)
                return;

            // The row belongs to the day on display, so _curSelectDay is the day passed on.
            Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance.GetAward(_curSelectDay, taskId);
        }
    }
}
