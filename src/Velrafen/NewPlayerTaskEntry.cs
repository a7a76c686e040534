/*
 * Entry button for the newbie task activity. It opens the task page on click and refreshes on
 * every task update or close event, hiding itself once the activity is closed and otherwise
 * showing a tip marker while an award can be claimed.
 */
using PFramework;
using PFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class NewPlayerTaskEntry : MonoBehaviour
    {
        public GameObject RootGo;
        public Button BtnEntry;
        public GameObject InfoTipGo;

        private void Awake()
        {
            BtnEntry.onClick.AddListener(OnClickEntry);
            Peach.RegisterEvent("event_new_player_task_update", (EventArguments x) => { UpdateState(); });
            Peach.RegisterEvent("event_new_player_task_close", (EventArguments x) => { UpdateState(); });
            UpdateState();
        }

        private void UpdateState()
        {
            NewPlayerTaskSystem system = Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance;
            // This is checked first because TaskData is never loaded when Init finds the activity
            // already over; nothing here shows RootGo again.
            if(!system.IsOpen)
            {
                RootGo.SetActive(false);
                return;
            }
            bool canGetAward = system.TaskData.CanGetAward;
            InfoTipGo.SetActive(canGetAward);
        }

        private void OnClickEntry()
        {
            Peach.OpenPageAsync("NewPlayerTask/Prefabs/UINewPlayerTask");
        }
    }
}
