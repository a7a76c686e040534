/*
 * One task row. Init fills the description and progress from the Duties config and the task's
 * saved counts, and picks which of the go-to button, claim button and claimed marker to show.
 * Clicks raise GoToEvent with the task type or GetAwardEvent with the task id, both handled by
 * UITask.
 */
using System;
using Game.Cfg;
using PFramework;
using Velrafen.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UITaskItem : MonoBehaviour
    {
        public TMP_Text TxtDesc;

        public TMP_Text TxtCurrentProgress;

        public Image ImgCurrentProgress;

        public Button BtnGoto;

        public Button BtnGetAward;

        public GameObject HasFinishedGo;

        private TaskInfo _taskInfo;

        public event Action<TaskType> GoToEvent;

        public event Action<int> GetAwardEvent;

        private void Awake()
        {
            BtnGoto.onClick.AddListener(OnClickGoto);
            BtnGetAward.onClick.AddListener(OnClickGetAward);
        }

        public void Init(TaskInfo taskInfo)
        {
            _taskInfo = taskInfo;
            var dutiesEntry = Peach.GetCfg<Duties>().GetEntryByKey(taskInfo.taskId);
            TxtDesc.text = string.Format(dutiesEntry.Task, dutiesEntry.TargetCount);
            // For example, 3 finished of 4 gives 0.75, shown as 75% with a fill of 0.75. The int
            // cast truncates, so 2 of 3 shows 66%.
            var progress = (float)taskInfo.finishedCount / taskInfo.targetCount;
            TxtCurrentProgress.text = $"{(int)(progress * 100)}%";
            ImgCurrentProgress.fillAmount = progress;
            // Go-to is shown only while the task is unfinished. Claiming and the claimed marker
            // follow the task's own flags.
            BtnGoto.SetActive(taskInfo.IsFinished == false);
            BtnGetAward.SetActive(taskInfo.CanGetAward);
            HasFinishedGo.SetActive(taskInfo.hasGetAward);
        }

        private void OnClickGoto()
        {
            GoToEvent?.Invoke(_taskInfo.taskType);
        }

        private void OnClickGetAward()
        {
            GetAwardEvent?.Invoke(_taskInfo.taskId);
        }
    }
}
