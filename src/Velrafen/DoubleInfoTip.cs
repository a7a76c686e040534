/*
 * Shows a 300-second countdown while double mode is on and a plain tip while it is off. The state
 * is switched by the "event_double_on" and "event_double_off" events and copied into
 * PlayerDataManager.isDoubleOn. Awake applies the off state before registering, so the tip starts
 * visible and the countdown hidden.
 */
using UnityEngine;
using TMPro;
using PFramework;
using PFramework.Event;
using Singleton;
namespace Velrafen
{
    public class DoubleInfoTip : MonoBehaviour
    {
        public GameObject InfoTipGo;
        public TextMeshProUGUI txtCD;
        public GameObject goCD;

        private float _countDown;
        private bool _doubleOn;
        private void Awake()
        {
            DoubleOff(null);
            Peach.RegisterEvent("event_double_on", DoubleOn, this);
            Peach.RegisterEvent("event_double_off", DoubleOff, this);
        }

        private void Update()
        {
            if (_doubleOn)
            {
                _countDown -= Time.deltaTime;
                // Shows whole seconds rounded down, for example 12.7 → "12".
                txtCD.text = Mathf.Floor(_countDown).ToString();
                if (_countDown <= 0)
                {
                    // The off event is published instead of calling DoubleOff directly, so every
                    // other listener also sees that double mode has ended.
                    Peach.PublishEvent("event_double_off");
                }
            }
        }

        private void DoubleOn(EventArguments arguments)
        {
            // Every on event restarts the countdown at 300. A second activation resets the time
            // rather than adding to it.
            _countDown = 300;
            _doubleOn = true;
            InfoTipGo.SetActive(false);
            goCD.SetActive(true);
            CSharpSingleton<PlayerDataManager>.Instance.isDoubleOn = true;
        }
        
        private void DoubleOff(EventArguments arguments)
        {
            _doubleOn = false;
            InfoTipGo.SetActive(true);
            goCD.SetActive(false);
            CSharpSingleton<PlayerDataManager>.Instance.isDoubleOn = false;
        }
    }
}
