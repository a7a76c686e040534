/*
 * Runs a seven-day newbie task activity that ends nine days after the player's first login. Init
 * opens it, checks the deadline at once, loads the saved task data and appends one entity per
 * unlocked day from the NewbieTask config, then polls the deadline every second and listens to
 * four gameplay events. Each event adds progress through UpdateTask, and GetAward marks a task
 * claimed and raises a shared red packet progress capped at 200. Both methods save and publish
 * events that the entry button and pages react to.
 */
using PFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Cfg;

namespace Velrafen
{
    public class NewPlayerTaskSystem : Singleton.CSharpSingleton<NewPlayerTaskSystem>
    {
        public const int activity_day = 7;
        /// <summary>
        /// Length of the whole activity in days, counted from first_login in RemainTime.
        /// </summary>
        public const int activity_duration_day = 9;
        public const int max_red_packet_progress = 200;

        private Data.NewPlayerTaskData _taskData;
        private bool _isOpen = false;
        public Data.NewPlayerTaskData TaskData => _taskData;
        public bool IsOpen => _isOpen;
        /// <summary>
        /// login_day is capped at activity_day, so a player on login day 10 still gets day 7.
        /// </summary>
        public int CurrentDay => Mathf.Min(Singleton.CSharpSingleton<PlayerDataManager>.Instance.UserInfo.login_day, activity_day);
        public TimeSpan RemainTime
        {
            get
            {
                DateTime date = ObtaBex.Utility.UnixTimeStampToDateTime(Singleton.CSharpSingleton<PlayerDataManager>.Instance.UserInfo.first_login);
                DateTime now = Server.ServerManager.ServerTime.Now;
                // The deadline is first_login plus nine days; the span turns negative once it has
                // passed.
                return date.AddDays(activity_duration_day) - now;
            }
        }

        public void Init()
        {
            // _isOpen is set before the check because OnUpdate returns early when closed. If a
            // minute or less remains, OnUpdate clears it and publishes the close event, and Init
            // stops before loading data.
            _isOpen = true;
            OnUpdate(1);
            if (!_isOpen)
            {
                Debug.Log("NewPlayerTaskSystem not open!!!");
                return;
            }

            _taskData = Peach.LoadData<Data.NewPlayerTaskData>();
            // Earlier days are already saved, so only missing days are added. With 2 saved entries
            // and CurrentDay 4, days 3 and 4 are created.
            for (int i = _taskData.Tasks.Count; i < CurrentDay; i++)
            {
                _taskData.Tasks.Add(CreateNewPlayerTaskEntity(i + 1));
            }
            _taskData.Save();

            Peach.Interval(1f, OnUpdate);
            Peach.RegisterEvent("event_double_on", OnUseDoubleAward);
            Peach.RegisterEvent("event_get_fans_gift", OnGetFansGift);
            Peach.RegisterEvent("event_give_star_award", OnGiveStarAward);
            Peach.RegisterEvent("event_use_red_packet_box", OnUseRedPacketBox);
        }

        private void OnUseDoubleAward(PFramework.Event.EventArguments args)
        {
            UpdateTask(Data.NewplayerTaskType.UseDoubleAward, 1);
        }

        private void OnGetFansGift(PFramework.Event.EventArguments args)
        {
            UpdateTask(Data.NewplayerTaskType.GetFansGift, 1);
        }

        private void OnGiveStarAward(PFramework.Event.EventArguments args)
        {
            // Argument 1 flags a system-sent award, and only awards not sent by the system count
            // toward the task.
            bool isSystemSend = args.Get<bool>(1);
            if(!isSystemSend)
                UpdateTask(Data.NewplayerTaskType.GiveStarAward, 1);
        }

        private void OnUseRedPacketBox(PFramework.Event.EventArguments args)
        {
            UpdateTask(Data.NewplayerTaskType.UseRedPacketBox, 1);
        }

        private void OnUpdate(int count)
        {
            if (!_isOpen)
            {
                Debug.Log("NewPlayerTaskSystem not open!!!");
                return;
            }

            // The activity closes once a minute or less remains. The interval stays registered,
            // but later ticks stop at the _isOpen check.
            if (RemainTime.TotalMinutes <= 1)
            {
                Debug.Log("NewPlayerTaskSystem close task!!!");
                _isOpen = false;
                Peach.PublishEvent("event_new_player_task_close");
            }
        }

        private Data.NewPlayerTaskEntity CreateNewPlayerTaskEntity(int day)
        {
            Data.NewPlayerTaskEntity entity = new Data.NewPlayerTaskEntity();
            entity.day = day;
            List<NewbieTaskEntry> entries = Peach.GetCfg<Game.Cfg.NewbieTask>().GetNewbieTaskEntryList(day);
            for(int i = 0; i < entries.Count; i++)
            {
                NewbieTaskEntry cfgEntry = entries[i];
                // The config TaskType is cast straight to NewplayerTaskType, so their numbers have
                // to line up.
                Data.NewPlayerTaskElement element = new Data.NewPlayerTaskElement()
                {
                    taskId = cfgEntry.Id,
                    taskType = (Data.NewplayerTaskType)cfgEntry.TaskType,
                    targetCount = cfgEntry.TargetCount
                };

                entity.elements.Add(element);
            }
            return entity;
        }

        private void UpdateTask(Data.NewplayerTaskType taskType, int count)
        {
            if (!_isOpen)
            {
                Debug.Log("NewPlayerTaskSystem not open!!!");
                return;
            }

            List<Data.NewPlayerTaskEntity> tasks = _taskData.Tasks;
            for (int i = 0; i < tasks.Count; i++)
            {
                List<Data.NewPlayerTaskElement> elements = tasks[i].elements;
                foreach (Data.NewPlayerTaskElement element in elements)
                {
                    // break leaves only the inner loop. Each day's first unfinished element of
                    // this type gains count, so one event can advance several days.
                    if (element.taskType == taskType && !element.IsFinished)
                    {
                        element.finishedCount += count;
                        break;
                    }
                }
            }

            // This runs even when no element matched.
            _taskData.Save();
            Peach.PublishEvent("event_new_player_task_update");
        }

        public void GetAward(int day, int taskId)
        {
            if (!_isOpen)
            {
                Debug.Log("NewPlayerTaskSystem not open!!!");
                return;
            }

            // day is 1-based: index 0 holds day 1.
            List<Data.NewPlayerTaskElement> elements = _taskData.Tasks[day - 1].elements;
            for(int i = 0; i < elements.Count; i++)
            {
                Data.NewPlayerTaskElement element = elements[i];
                // Only an unclaimed element with this id pays out, and the break limits that to
                // one per call.
                if (element.taskId == taskId && !element.hasGetAward)
                {
                    int addProgress = Peach.GetCfg<Game.Cfg.NewbieTask>().GetEntryByKey(taskId).Progress;
                    int lastProgress = Velrafen.Data.NewPlayerTaskData.Progress.Value;
                    int newProgress = lastProgress + addProgress;
                    // For example, 190 saved plus a task worth 30 gives 220, which is stored as
                    // 200.
                    newProgress = Mathf.Min(newProgress, max_red_packet_progress);
                    Velrafen.Data.NewPlayerTaskData.Progress.Value = newProgress;

                    element.hasGetAward = true;

                    Peach.PublishEvent("event_new_player_task_progress_update", lastProgress);

                    break;
                }
            }

            _taskData.Save();
        }
    }
}
