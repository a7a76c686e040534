/*
 * A reward line that counts up. UpdateItem fills in the name, the "送出" reward text and the sprite,
 * and sets the starting and maximum counts. Update then adds one each second, plays anim and hides
 * the item once the count reaches the maximum. Hide clears the texts and the image and stops the
 * counting, but leaves the GameObject active.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using PFramework;

namespace Velrafen
{
    public class RewardItem : MonoBehaviour
    {
        public TextMeshProUGUI txtName;
        public TextMeshProUGUI txtReward;
        public Image imgReward;
        public TextMeshProUGUI txtCount;
        public Image image;
        public Animation anim;

        private float _timer;
        private int _curCount;
        private int _maxCount;

        private bool _isHide;
        
        private void Update()
        {
            if (_isHide)
            {
                return;
            }
            _timer += Time.deltaTime;
            if (_timer > 1)
            {
                // Subtracting 1 keeps the remainder, so the pace stays at one per second even when
                // frame lengths vary.
                _timer -= 1;
                _curCount += 1;
                anim.Play();
                txtCount.text = "X" + _curCount;
                if (_curCount >= _maxCount)
                {
                    Hide();
                }
            }
        }

        public void UpdateItem(string name,string reward, Sprite sprite, int count, int curCount = 0)
        {
            // A negative curCount hides the item at once.
            if (curCount < 0)
            {
                Hide();
                return;
            }

            transform.SetActive(true);
            _isHide = false;
            txtName.text = name;
            txtReward.text = "送出" + reward;
            imgReward.sprite = sprite;
            _maxCount = count;
            // A curCount of 0 starts the count at zero. Otherwise it starts at count minus
            // curCount; for example, count 10 and curCount 3 start at 7 and reach 10 after three
            // seconds.
            if (curCount == 0)
            {
                _curCount = curCount;
            }               
            else _curCount = count - curCount;
            txtCount.text = "X" + _curCount;
            image.SetActive(true);
        }

        public void Hide()
        {
            _isHide = true;
            txtName.text = "";
            txtReward.text = "";
            imgReward.sprite = null;
            txtCount.text = "";
            image.SetActive(false);
        }
        
    }
}
