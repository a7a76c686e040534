/*
 * Calls UpdateInfo from Awake and holds a reference to an info tip object assigned in the
 * inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class BoxInfoTip : MonoBehaviour
    {
        public GameObject InfoTipGo;

        private void Awake()
        {
            UpdateInfo();
        }
        void UpdateInfo()
        {

        }
    }
}
