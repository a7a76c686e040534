/*
 * Keeps the saved daily and achievement task lists and advances them from game events. Init loads
 * the data, rebuilds daily tasks when they are empty or not from today, and seeds achievements
 * once. It then subscribes to eight events, each of which adds one to a task type through
 * UpdateTask. GetAward marks a task as claimed, shows its reward and, for achievements, moves the
 * slot on to the next config id. Every change is saved and followed by "event_task_update", which
 * the task page listens to.
 */
using System.Collections.Generic;
using Figure;
using Game.Cfg;
using PFramework;
using PFramework.Event;
using Velrafen.Data;
using Velrafen.Server;
using Singleton;

namespace Velrafen
{
    public class TaskSystem : CSharpSingleton<TaskSystem>
    {
        /// <summary>
        /// 任务数据
        /// </summary>
        private TaskData _taskData;

        /// <summary>
        /// Stays null until Init runs, and TaskEntry, UITaskTab and UITask all read it.
        /// </summary>
        public TaskData TaskData => _taskData;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            _taskData = Peach.LoadData<TaskData>();

            // Rebuilding replaces any stored daily progress. The timestamp written next marks the
            // lists as built today.
            if (_taskData.DailyTaskInfos.Count == 0 || _taskData.IsTodayUpdate == false)
            {
                CreateTask(TaskTabType.DailyTask, _taskData.DailyTaskInfos);
                _taskData.LastUpdateTime.Value = ServerManager.ServerTime.NowStamp;
            }

            // Achievements are built only while the list is empty, so their progress and chain
            // position persist across days.
            if (_taskData.AchievementTaskInfos.Count == 0)
            {
                CreateTask(TaskTabType.Achievement, _taskData.AchievementTaskInfos);
            }

            _taskData.Save();
            RegisterEvents();
        }

        private void CreateTask(TaskTabType tabType, List<TaskInfo> taskInfos)
        {
            // Clears first, so calling this again never leaves entries from the last build.
            taskInfos.Clear();
            var list = Peach.GetCfg<Duties>().GetEntryList();

            for (int index = 0; index < list.Count; index++)
            {
                var entry = list[index];
                if ((int)tabType != entry.TabType)
                {
                    continue;
                }

                // Achievements are seeded only from ids divisible by 100. With ids 100, 101 and
                // 200, slots start at 100 and 200, and 101 is reached later through GetAward.
                if (tabType == TaskTabType.Achievement && entry.Id % 100 != 0)
                {
                    continue;
                }

                var taskInfo = new TaskInfo();
                taskInfo.taskId = entry.Id;
                taskInfo.taskType = (TaskType)entry.TaskType;
                taskInfo.targetCount = entry.TargetCount;
                taskInfos.Add(taskInfo);
            }
        }

        /// <summary>
        /// 注册监听
        /// </summary>
        private void RegisterEvents()
        {
            Peach.RegisterEvent("event_get_free_money", OnGetFreeMoney);
            Peach.RegisterEvent("event_star_level_up", OnStarLevelUp);
            Peach.RegisterEvent("event_give_star_award", OnGiveStarAward);
            Peach.RegisterEvent("event_sign_in", OnSignIn);
            Peach.RegisterEvent("event_double_on", OnUseDoubleAward);
            Peach.RegisterEvent("event_use_red_packet_box", OnUseRedPacketBox);
            Peach.RegisterEvent("event_get_fans_gift", OnGetFansGift);
            Peach.RegisterEvent("event_get_real_money", OnGetRealMoney);
        }

        private void OnGetFreeMoney(EventArguments args)
        {
            UpdateTask(TaskType.GetFreeMoney, 1);
        }

        private void OnStarLevelUp(EventArguments args)
        {
            UpdateTask(TaskType.StarLevelUp, 1);
        }

        private void OnGiveStarAward(EventArguments args)
        {
            // Reads the argument at index 1. When it is true, no progress is added.
            var isSystemSend = args.Get<bool>(1);
            if (isSystemSend == false)
            {
                UpdateTask(TaskType.GiveStarAward, 1);
            }
        }

        private void OnSignIn(EventArguments args)
        {
            UpdateTask(TaskType.SignIn, 1);
        }
        
        private void OnUseDoubleAward(EventArguments args)
        {
            UpdateTask(TaskType.UseDoubleAward, 1);
        }
        
        private void OnUseRedPacketBox(EventArguments args)
        {
            UpdateTask(TaskType.UseRedPacketBox, 1);
        }
        
        private void OnGetFansGift(EventArguments args)
        {
            UpdateTask(TaskType.GetFansGift, 1);
        }
        
        private void OnGetRealMoney(EventArguments args)
        {
            UpdateTask(TaskType.GetRealMoney, 1);
        }

        /// <summary>
        /// 更新任务
        /// </summary>
        private void UpdateTask(TaskType taskType, int count)
        {
            foreach (var item in _taskData.DailyTaskInfos)
            {
                // Only the first unfinished task of this type in each list receives the count. The
                // break statements end the loop whether or not the task completed.
                if (item.taskType == taskType && item.IsFinished == false)
                {
                    item.finishedCount += count;
                    if (item.IsFinished == false)
                    {
                        break;
                    }

                    // Analytics are logged only when this increment completes the task. The suffix
                    // is the enum value plus one, so value 0 logs suffix 1.
                    EventUtility.LogEvent("cus_meirirenwu_click_" + ((int)taskType + 1));
                    EventUtility.LogEvent("cus_meriirenwu _shiyong_click");
                    break;
                }
            }

            foreach (var item in _taskData.AchievementTaskInfos)
            {
                if (item.taskType == taskType && item.IsFinished == false)
                {
                    item.finishedCount += count;
                    if (item.IsFinished == false)
                    {
                        break;
                    }

                    EventUtility.LogEvent("cus_chengjiurenwu_click_" + ((int)taskType + 1));
                    EventUtility.LogEvent("cus_meriirenwu _shiyong_click");
                    break;
                }
            }

            _taskData.Save();
            Peach.PublishEvent("event_task_update");
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="tabType"></param>
        public void GetAward(int taskId, TaskTabType tabType)
        {
            var taskInfo = _taskData.GetTaskInfo(taskId, tabType);
            var taskType = taskInfo.taskType;
            // For daily tasks this claimed flag stays set until Init rebuilds the list.
            taskInfo.hasGetAward = true;
            var dutiesEntry = Peach.GetCfg<Duties>().GetEntryByKey(taskId);
            var reward = dutiesEntry.Reward;
            PopupManager.Instance.OpenRed(reward);

            if (tabType == TaskTabType.Achievement)
            {
                // Achievement slots advance through consecutive ids. After claiming 100 the slot
                // becomes 101 if the config has it. With no next entry, the slot stays claimed.
                var nextTaskId = taskId + 1;
                var entry = Peach.GetCfg<Duties>().GetEntryByKey(nextTaskId);
                if (entry != null)
                {
                    taskInfo.taskId = nextTaskId;
                    taskInfo.taskType = (TaskType)entry.TaskType;
                    taskInfo.targetCount = entry.TargetCount;
                    taskInfo.hasGetAward = false;
                    // Progress carries over when the next step counts the same task type: 3
                    // finished toward 100 still counts toward 101. A different type starts again
                    // from 0.
                    if (taskInfo.taskType != taskType)
                    {
                        taskInfo.finishedCount = 0;
                    }
                }
            }

            _taskData.Save();
            Peach.PublishEvent("event_task_update");
        }
    }
}
