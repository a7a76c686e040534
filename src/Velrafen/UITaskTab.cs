/*
 * One tab button of the task page. It raises ClickEvent with its TabType, toggles its selected and
 * unselected visuals when UITask calls UpdateSelectState, and polls every 0.1 seconds to show a
 * tip marker.
 */
using System;
using Velrafen.Data;
using UnityEngine;
using UnityEngine.UI;
using PFramework;
using Singleton;

namespace Velrafen
{
    public class UITaskTab : MonoBehaviour
    {
        public TaskTabType TabType;

        public GameObject SelectedGo;

        public GameObject NotSelectedGo;

        public Button BtnEntry;

        public GameObject InfotipGo;

        public event Action<TaskTabType> ClickEvent;

        private void Awake()
        {
            BtnEntry.onClick.AddListener(OnClick);
            Peach.Interval(0.1f, OnUpdate);
        }

        private void OnUpdate(int count)
        {
            // The marker shows whether this tab's list has an award ready, whether or not the tab
            // is selected.
            var hasTipInfo = TaskSystem.Instance.TaskData.CanGetAward(TabType);
            InfotipGo.SetActive(hasTipInfo);
        }

        public void UpdateSelectState(bool isSelected)
        {
            SelectedGo.SetActive(isSelected);
            NotSelectedGo.SetActive(!isSelected);
        }

        private void OnClick()
        {
            ClickEvent?.Invoke(TabType);
        }
    }
}
