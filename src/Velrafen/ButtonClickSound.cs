/*
 * On Awake, adds a listener to the required Button that plays the fixed Audio/Click sound through
 * Peach on every press.
 */
using PFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    [RequireComponent(typeof(Button))]
    public class ButtonClickSound : MonoBehaviour
    {
        public string SoundName = string.Empty;

        void Awake()
        {
            var btn = GetComponent<Button>();
            btn.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            Peach.PlaySound("Audio/Click");
        }
    }
}
