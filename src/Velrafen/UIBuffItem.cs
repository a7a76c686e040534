/*
 * One buff slot. UpdateBuff shows the icon and starts a countdown when the time is positive, and
 * hides the slot otherwise. Update counts down every frame, shows whole seconds followed by "s"
 * and hides the slot once the time reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using PFramework;

namespace Velrafen
{
    public class UIBuffItem : MonoBehaviour
    {
        public Image imgIcon;
        public TextMeshProUGUI txtCD;

        private float _countDownTime;
        private void Update()
        {
            _countDownTime -= Time.deltaTime;
            // Rounds down, for example 9.6 → "9s".
            txtCD.text = Mathf.Floor(_countDownTime) + "s";
            if (_countDownTime <= 0)
            {
                transform.SetActive(false);
            }
        }

        public void UpdateBuff(Sprite sprite, float time)
        {
            // When the time is zero or less, the slot is hidden at once.
            if (time > 0)
            {
                transform.SetActive(true);
                imgIcon.sprite = sprite;
                _countDownTime = time;
            }
            else
            {
                transform.SetActive(false);
            }
        }
    }
}
