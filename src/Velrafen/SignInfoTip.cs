/*
 * Holds a reference to a tip GameObject and calls UpdateInfo once during Awake.
 */
using UnityEngine;
using Singleton;

namespace Velrafen
{
    public class SignInfoTip : MonoBehaviour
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
