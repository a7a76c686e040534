/*
 * Holds the persisted daily and achievement task lists with per-task progress and claim status,
 * plus the time of the last task refresh. Lookups and the award check choose a list by tab.
 * IsTodayUpdate compares the stored refresh time with the server date, and the instance
 * LastUpdateTime property mirrors its changes into that field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObtaBex;
using PFramework.Data;
using Velrafen.Server;
using UniRx;
using UnityEngine;
namespace Velrafen.Data
{
    [Serializable]
    public class TaskInfo
    {
        /// <summary>
        /// Equality test, so counts beyond the target are not treated as finished.
        /// </summary>
        public bool IsFinished => finishedCount == targetCount;

        public bool CanGetAward => IsFinished && !hasGetAward;
        /// <summary>
        /// Returns 1 for finished and unclaimed, 0 for unfinished and −1 for claimed.
        /// </summary>
        public int Weight{
            get{
                if(!IsFinished){return 0;}
                return hasGetAward ? -1 : 1; 
            }
        }

        [SerializeField]
        public int taskId;
        [SerializeField]
        public TaskType taskType;
        [SerializeField]
        public int finishedCount;
        [SerializeField]
        public int targetCount;
        [SerializeField]
        public bool hasGetAward;

        public override string ToString()
        {
            return $" taskId {taskId} taskType {taskType} finishedCount {finishedCount} targetCount {targetCount} hasgetAward {hasGetAward}";
        }
    }

    [Serializable]
    public class TaskData:DataBase
    {
        public override string DataPath => "TaskData";

        /// <summary>
        /// Unlike the other data classes' reactive properties, this one is per instance, not
        /// static.
        /// </summary>
        public ReactiveProperty<int> LastUpdateTime { get; private set; }

        public List<TaskInfo> DailyTaskInfos => _dailyTaskInfos;
        public List<TaskInfo> AchievementTaskInfos => _achievementTaskInfos;

        /// <summary>
        /// Reads the serialized field, which stays in step with LastUpdateTime through the
        /// subscription in OnLoad.
        /// </summary>
        public bool IsTodayUpdate
        {
            get
            {
                var nowTime = ServerManager.ServerTime.Now;
                var lastTime = _lastUpdateTime.UnixTimeStampToDateTime();

                return nowTime.Year == lastTime.Year && nowTime.Month == lastTime.Month && nowTime.Day == lastTime.Day;
            }
        }

        [SerializeField]
        private List<TaskInfo> _dailyTaskInfos = new List<TaskInfo>();
        [SerializeField]
        private List<TaskInfo> _achievementTaskInfos = new List<TaskInfo>();

        [SerializeField]
        private int _lastUpdateTime;

        /// <summary>
        /// Any tab other than DailyTask selects the achievement list. Returns the first matching
        /// task or null.
        /// </summary>
        public TaskInfo GetTaskInfo(int taskId,TaskTabType tabType)
        {
            List<TaskInfo> infos = tabType == TaskTabType.DailyTask ? _dailyTaskInfos : _achievementTaskInfos;
            foreach (var info in infos)
            {
                if (info.taskId == taskId)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// True if any task in the chosen list is finished and unclaimed. An empty list gives
        /// false.
        /// </summary>
        public bool CanGetAward(TaskTabType taskTab)
        {
            List<TaskInfo> infos = taskTab == TaskTabType.DailyTask ? _dailyTaskInfos : _achievementTaskInfos;
            foreach (var info in infos)
            {
                if (info.CanGetAward)
                {
                    return true;
                }
            }

            return false;
        }

        protected override void OnLoad()
        {
            base.OnLoad();
            LastUpdateTime = new ReactiveProperty<int>(_lastUpdateTime);

            // Only mirrors the value into the serialized field and does not call Save.
            LastUpdateTime.Subscribe(x => 
            {
                _lastUpdateTime = x;

            });

        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("DailyTaskInfos");
            foreach (var info in DailyTaskInfos)
            {
                sb.AppendLine(info.ToString());
            }
            sb.AppendLine("AchievementTaskInfos");
            foreach(var info in AchievementTaskInfos)
            {
                sb.AppendLine(info.ToString());
            }

            return sb.ToString();
        }

    }

   


}
