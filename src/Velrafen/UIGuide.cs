/*
 * A tutorial overlay that shows a speech line, a pointer figure and swipe hints, chosen by
 * GuideData.Step and the requested GuideType. AddTransform moves a target element out of its
 * parent into outTransform and places the pointer above it. Closing the page puts that element
 * back under its original parent. Clicking the page moves the guide from step 3 to 4, or marks the
 * switch-role hint as seen, and closes the page.
 */
using PFramework.Page;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.SceneManagement;
using PFramework;
using Figure;
using TMPro;

namespace Velrafen
{
    public class UIGuide : PageBase
    {
        public TextMeshProUGUI txtChat;
        public Button btnAny;
        public Transform figure;
        public Transform outTransform;
        public Transform roletransform;
        public Animation figure2;
        public RectTransform left;
        public RectTransform up;

        Transform _transformParent;
        Transform _newTransform;

        GuideType _type;

        protected override void OnPageAwake()
        {
            btnAny.AddButtonClick(ClosePage, this, 0.25f);
        }

        protected override void OnPageStart()
        {
        }

        protected override void OnPageCreate(Arguments args)
        {
            UpdatePage();
        }

        protected override void OnPageClose()
        {
            RestoreTransform();
        }

        protected override void OnPageDestroy()
        {
        }

        // For None UI
        public void UpdatePage()
        {
            // Everything is hidden first, so each step shows only its own parts. A step outside 0
            // to 3 leaves them all hidden and the text unchanged.
            roletransform.SetActive(false);
            figure.SetActive(false);
            figure2.SetActive(false);
            left.SetActive(false);
            up.SetActive(false);
            switch (GuideData.Step.Value)
            {
                case 0:
                    roletransform.SetActive(true);
                    txtChat.text = "主人！点击解锁按钮获得我吧～";
                    figure.localPosition = roletransform.localPosition;
                    figure.SetActive(true);
                    break;

                case 1:
                    txtChat.text = "购买更多粉丝可以提升收益还可以解锁更高级的主播哦～";
                    figure.SetActive(true);
                    break;

                case 2:
                    txtChat.text = "升级成功！！记住长按可以持续升级哦～";
                    figure.SetActive(true);
                    break;

                case 3:
                    txtChat.text = "左滑可以快速打开主播列表哦～快去试试吧～";
                    left.SetActive(true);
                    figure2.SetActive(true);
                    figure2.Play("zuo");
                    break;
            }
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless UpdatePage above, so this one runs
        /// only when a GuideType is passed. It also records the type that ClosePage checks.
        /// </summary>
        public void UpdatePage(GuideType guide = GuideType.Null)
        {
            _type = guide;
            if (guide == GuideType.SwitchRole)
            {
                txtChat.text = "上下滑动可以快速切换不同的主播哦";
                up.SetActive(true);
                figure2.SetActive(true);
                figure2.Play("shang");
            }
        }

        public void AddTransform(Transform trans, GuideType guide = GuideType.Null)
        {
            // The speech line is chosen by the target's GameObject name. Any other name keeps the
            // previous text.
            if (trans.name == "BtnLVUp")
            {
                txtChat.text = "晋级高级主播后我会有更大的潜力，来为主人赚取更多的收益哦～";
            }
            else if (trans.name == "FanReward")
            {
                txtChat.text = "点击增加进度～";
            }

            _type = guide;
            if (guide == GuideType.SwitchRole)
            {
                txtChat.text = "上下滑动可以快速切换不同的主播哦";
                up.SetActive(true);
                figure2.SetActive(true);
                figure2.Play("shang");
            }

            // A repeat call for the element already moved only repositions the pointer.
            // Reparenting again would store outTransform as the original parent, and
            // RestoreTransform could not put the element back.
            if (_newTransform == trans)
            {
                figure.SetActive(true);
                figure.transform.localPosition = trans.localPosition + Vector3.up * 50;
                return;
            }

            _newTransform = trans;
            _transformParent = trans.parent;
            trans.SetParent(outTransform);

            figure.SetActive(true);
            // SetParent keeps world position by default, so this localPosition is in
            // outTransform's space. For example, a target at (0, 200) puts the pointer at (0,
            // 250).
            figure.transform.localPosition = trans.localPosition + Vector3.up * 50;
            Debug.Log(trans.name);
        }

        public void RestoreTransform()
        {
            if (_newTransform != null)
            {
                _newTransform.parent = _transformParent;
            }
        }

        void ClosePage()
        {
            // After step 3 moves to 4, the check below runs in the same click, so a pending
            // switch-role hint can be marked seen here too.
            if (GuideData.Step.Value == 3)
            {
                GuideData.Step.Value = 4;
                Close();
            }

            if (GuideData.Step.Value > 3)
            {
                switch (_type)
                {
                    case GuideType.SwitchRole
                        when GuideData.SwitchGuide.Value == false:
                        GuideData.SwitchGuide.Value = true;
                        Close();
                        break;
                }
            }
        }
    }
}
