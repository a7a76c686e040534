/*
 * One task row on the task page. UpdateState stores the element and fills the texts from its
 * NewbieTask config entry, and the two buttons raise events carrying the element's task type or id
 * for the page to handle.
 */
using Game.Cfg;
using PFramework;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UINewPlayerTaskElementItem : MonoBehaviour
    {
        public TMP_Text TxtDesc;
        public TMP_Text TxtCurrentprogress;
        public TMP_Text TxtRedPacketProgressAdd;
        public Button BtnGoto;
        public Button BtnGetAward;
        public GameObject HasFinishedGo;

        public event Action<Data.NewplayerTaskType> GoToEvent;
        public event Action<int> GetAwardEvent;

        private Data.NewPlayerTaskElement _element;

        private void Awake()
        {
            BtnGoto.onClick.AddListener(OnClickGoto);
            BtnGetAward.onClick.AddListener(OnClickGetAward);
        }

        public void UpdateState(Data.NewPlayerTaskElement element)
        {
            _element = element;
            NewbieTaskEntry entry = Peach.GetCfg<Game.Cfg.NewbieTask>().GetEntryByKey(element.taskId);
            // The config Task text is used as a format string, with TargetCount as its only
            // argument.
            TxtDesc.text = string.Format(entry.Task, entry.TargetCount);
            TxtCurrentprogress.text = $"({element.finishedCount}/{entry.TargetCount})";
            TxtRedPacketProgressAdd.text = $"+{entry.Progress}";

            // These states are read from the element, so the row only changes when UpdateState
            // runs again; the page does this on its update events.
            BtnGoto.SetActive(!element.IsFinished);
            BtnGetAward.SetActive(element.CanGetAward);
            HasFinishedGo.SetActive(element.hasGetAward);
        }

        private void OnClickGoto()
        {
            GoToEvent?.Invoke(_element.taskType);
        }

        private void OnClickGetAward()
        {
            GetAwardEvent?.Invoke(_element.taskId);
        }
    }
}
