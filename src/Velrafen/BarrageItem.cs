/*
 * Fills one chat line with a level label, a colored name-and-message string and an optional level
 * icon. It then sizes the background box from the character count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class BarrageItem : MonoBehaviour
    {
        public RectTransform rtBG;//背景框

        public Image ImgLV;

        public TextMeshProUGUI txtLV;
        public TextMeshProUGUI txtComment;

        private int _charCount;
        Vector2 _bgSize = Vector2.zero;

        public void UpdateItem(string lv, string name, string chat, Sprite sprite = null)
        {
            txtLV.text = lv;
            txtComment.text = "<color=#18ebed>" + name + ":</color><color=#FFFFFF>" + chat + "</color>";
            // Rich-text tags are not counted. For example, a 3-letter name and a 5-letter chat
            // give 11, so the box is 220 wide and 33 tall. A count above 48 doubles the height to
            // 66.
            _charCount = name.Length + chat.Length + 3;
            if (_charCount > 48)
            {
                _bgSize.y = 66;
            }
            else
            {
                _bgSize.y = 33;
            }
            _bgSize.x = _charCount * 20;
            rtBG.sizeDelta = _bgSize;
            if (sprite != null)
            {
                ImgLV.sprite = sprite;
            }
        }
    }
}
