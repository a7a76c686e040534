/*
 * Fan gift page. OpenPage creates the clickable gift once, binds the page to a slot index and
 * shows that slot's stored progress from FanRewardManager. Each click adds 5 percent, grants the
 * current role's Income and publishes "event_click_fan_gift". At 100 percent, further progress is
 * locked and OpenBox opens the gift popup, clears the slot, and after a one-second delay destroys
 * the gift and hides the page. Progress is stored in the manager, so it is kept when the page
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PFramework;
using PFramework.Page;
using Cysharp.Threading.Tasks;
using UniRx;
using Singleton;
using Figure;

namespace Velrafen
{
    public class FanReward : PageBase
    {
        public Image imgBG;

        public Image imgProgress;
        public TextMeshProUGUI txtProgress;

        public Button btnClick;
        public GameObject gift;
        private GameObject _giftGO;

        private float _timer;

        private bool _lock;
        private int _index;
        
        private void Awake()
        {

        }

        /// <summary>
        /// Progress is capped at 100, and _lock blocks further additions until OpenPage clears it.
        /// For example, at 95 an addition of 5 reaches 100, locks the page and opens the box.
        /// </summary>
        public void AddProgress(int percent)
        {
            if(_lock)
                return;
            FanRewardManager.Instance._giftProgress[_index] += (percent);
            if (FanRewardManager.Instance._giftProgress[_index] >= 100)
            {
                FanRewardManager.Instance._giftProgress[_index] = 100;
                _lock = true;
            }
            txtProgress.text = FanRewardManager.Instance._giftProgress[_index] + "%";
            // Converts the 0–100 progress into the 0–1 range that fillAmount uses.
            imgProgress.fillAmount = FanRewardManager.Instance._giftProgress[_index] / 100;
            if (_lock)
                 OpenBox();
        }
        
        private void OnClickButton()
        {
            AddProgress(5);
            CSharpSingleton<PlayerDataManager>.Instance.AddMoney(CSharpSingleton<RoleInfoManager>.Instance.GetCurRoleInfo().Income);
            Peach.PublishEvent("event_click_fan_gift");
            // The first click also ends the first fan-avatar guide. The guided transform is
            // restored before the guide closes.
            if (!GuideData.FanGuide.Value) //第一次粉丝头像引导
            {
                GuideData.FanGuide.Value = true;
                CSharpSingleton<GuideManager>.Instance.RestoreTransform();
                CSharpSingleton<GuideManager>.Instance.CloseGuide();
            }
        }

        private async void OpenBox()
        {
            // The button is disabled first so that clicks during the delay have no effect. The
            // slot's flag and progress are then reset for its next round.
            btnClick.interactable = false;
            CSharpSingleton<PopupManager>.Instance.OpenSupport(PopType.FanGiftBag);
            FanRewardManager.Instance._roleGift[_index] = false;
            FanRewardManager.Instance._giftProgress[_index] = 0;
            
            await Delay(1);
            // Destroying the gift and setting _giftGO to null makes the next OpenPage create a
            // fresh gift and bind its button again.
            Destroy(_giftGO);
            _giftGO = null;
            transform.SetActive(false);
        }

        public void OpenPage(int index)
        {
            // The gift is instantiated only once. Its Button then replaces whatever btnClick held
            // before.
            if (_giftGO == null)
            {
                _giftGO = GameObject.Instantiate(gift, transform);
                _giftGO.transform.localPosition = new Vector3(0,20,0);
                btnClick = _giftGO.GetComponent<Button>();
                btnClick.AddButtonClick(()=>OnClickButton(), this);
            }
            transform.SetActive(true);
            btnClick.interactable = true;
            _index = index;
            txtProgress.text = FanRewardManager.Instance._giftProgress[_index] + "%";
            imgProgress.fillAmount = FanRewardManager.Instance._giftProgress[_index] / 100;
            // Unlocks progress so the newly bound slot can advance.
            _lock = false;
        }
    }
}
