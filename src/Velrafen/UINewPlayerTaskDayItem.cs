/*
 * One day selector on the task page. It shows its day in both the selected and unselected look,
 * switches between them on SetSelected and reports its day through ClickEvent when tapped. Every
 * 0.1 s it polls the task data to show a tip when that day has an award to claim.
 */
using PFramework;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UINewPlayerTaskDayItem : MonoBehaviour
    {
        public GameObject NotSelectedGo;
        public Button BtnSelect;
        public TMP_Text TxtDay1;
        public GameObject SelectedGo;
        public TMP_Text TxtDay2;
        public GameObject InfotipGo;

        public event Action<int> ClickEvent;

        private int _day = 0;
        public int Day => _day;

        private void Awake()
        {
            BtnSelect.onClick.AddListener(OnSelect);
            // Polling starts here in Awake, before Init sets the day.
            Peach.Interval(0.1f, OnUpdate);
        }

        private void OnUpdate(int count)
        {
            Data.NewPlayerTaskEntity entity = Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance.TaskData.GetNewPlayerTaskEntity(_day);
            // Days not yet unlocked have no entity, so the tip stays hidden.
            if (entity == null)
            {
                InfotipGo.SetActive(false);
                return;
            }

            InfotipGo.SetActive(entity.CanGetAward);
        }

        public void Init(int day)
        {
            _day = day;
            TxtDay1.text = $"第{day}天";
            TxtDay2.text = $"第{day}天";
        }

        public void SetSelected(bool isSelected)
        {
            if(isSelected)
            {
                NotSelectedGo.SetActive(false);
                SelectedGo.SetActive(true);
            }else
            {
                NotSelectedGo.SetActive(true);
                SelectedGo.SetActive(false);
            }
        }

        private void OnSelect()
        {
            ClickEvent?.Invoke(_day);
        }
    }
}
