/*
 * Entry button for the task page, with a tip marker that appears whenever either the daily tab or
 * the achievement tab holds a claimable award. The marker is polled from TaskSystem's data every
 * 0.1 seconds.
 */
using PFramework;
using Singleton;
using Velrafen.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class TaskEntry : MonoBehaviour
    {
        public Button BtnEntry;

        public GameObject InfoTipGo;

        private void Awake()
        {
            BtnEntry.onClick.AddListener(OnClickEntry);
            // Runs once straight away, so the marker is correct before the first interval tick.
            OnUpdate(1);
            Peach.Interval(0.1f, OnUpdate);
        }

        private void OnUpdate(int count)
        {
            var taskData = TaskSystem.Instance.TaskData;
            var canGetAward = taskData.CanGetAward(TaskTabType.DailyTask) || taskData.CanGetAward(TaskTabType.Achievement);
            InfoTipGo.SetActive(canGetAward);
        }

        private void OnClickEntry()
        {
            Peach.OpenPageAsync("Task/Prefabs/UITask");
        }
    }
}
