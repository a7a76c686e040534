using UnityEngine;
using Singleton;

namespace Velrafen
{
    /// <summary>
    /// Shows the task info tip; the refresh does nothing yet.
    /// </summary>
    public class TaskInfoTip : MonoBehaviour
    {
        public GameObject InfoTipGo;

        private void Awake()
        {
            UpdateInfo();
        }
        
        private void UpdateInfo()
        {
        }
    }
}
