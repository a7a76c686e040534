/*
 * Holds the persisted state of new-player tasks, grouped into one entity per day of elements. Each
 * element tracks a completion count against a target and whether its award was claimed. The entity
 * and whole-data CanGetAward properties roll that status up. A static Progress property, recreated
 * on each load, writes changes back into the serialized field and saves.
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
    public class NewPlayerTaskEntity{
        /// <summary>
        /// True if any element is finished and unclaimed. An empty element list gives false.
        /// </summary>
        public bool CanGetAward{
            get{
                foreach(var v in elements){
                    if(v.CanGetAward){return true;}
                }
                return false;
            }
        }

        [SerializeField]
        public int day;
        [SerializeField]
        public List<NewPlayerTaskElement> elements = new List<NewPlayerTaskElement>();
    }

    [Serializable]
    public class NewPlayerTaskElement{

        /// <summary>
        /// Uses equality, so a finishedCount that overshoots targetCount (for example 4 of 3) does
        /// not count as finished.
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
        public NewplayerTaskType taskType;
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
    public class NewPlayerTaskData:DataBase
    {
        public override string DataPath => "NewPlayerTaskData";
        public List<NewPlayerTaskEntity> Tasks=>_tasks;
        /// <summary>
        /// Static, so it is replaced by whichever instance loads last. It stays null until OnLoad
        /// runs.
        /// </summary>
        public static ReactiveProperty<int> Progress { get; protected set; }
        public bool CanGetAward{
            get{
                foreach(var task in _tasks){
                    if(task.CanGetAward){return true;}
                }
                return false;
            }
        }


        [SerializeField]
        private List<NewPlayerTaskEntity> _tasks = new List<NewPlayerTaskEntity>();
        [SerializeField]
        private int _progress;

        protected override void OnLoad()
        {
            base.OnLoad();
            Progress = new ReactiveProperty<int>(_progress);

            // A UniRx ReactiveProperty pushes its current value on subscribe, so this also saves
            // once during load.
            Progress.Subscribe(value => 
            {
                _progress = value;
                Save();
            });
        }

        /// <summary>
        /// Takes a 1-based day and reads by list position, not by the entity's day field. Day 1
        /// gives _tasks[0], and a day past the count gives null. The day must be at least 1.
        /// </summary>
        public NewPlayerTaskEntity GetNewPlayerTaskEntity(int day)
        {
            if (_tasks.Count >= day)
            {
                return _tasks[day - 1];
            }
            else
            {
                return null;
            }
        }

        public override string ToString()
        {
            var sbState = new StringBuilder();
            sbState.AppendLine("=====NewPlayerTaskData=====");
            sbState.AppendLine($"progress {_progress}");

            for(int i =0;i<_tasks.Count;++i){
                var entity = _tasks[i];
                sbState.AppendLine("Task " + entity.day);
                foreach(var ele in entity.elements)
                {
                    sbState.AppendLine("element "+ele.ToString());
                }
            }

            sbState.AppendLine("=====NewPlayerTaskData=====");

            return sbState.ToString();
        }
    }
}
