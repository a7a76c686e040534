/*
 * Shows a scrolling column of buff and gift items for the current star, kept as a ring of item
 * slots indexed by _head and _tail. UpdateReward fills the slots backward from the one before
 * _tail with the star's valid buffs, hides the rest, and runs again whenever switch_Figure fires.
 * When a star award event arrives, AddBuff looks up the gift, and ShowGiftAsync scrolls the column
 * up, slides the gift into the _tail slot and then moves both indices on around the ring.
 */
using DG.Tweening;
using PFramework;
using PFramework.Event;
using PFramework.Page;
using System;
using UnityEngine;
using UnityEngine.U2D;

namespace Velrafen
{
    public class UIReward : PageBase
    {
        private int _tail = 4;
        public RewardItem[] _rewardItems;
        private SpriteAtlas _atlas;

        private bool _isComplete;
        private Game.Cfg.Gift _gift;
        private Game.Cfg.GiftEntry _curGift;
        private int _head;
        private bool _isMoving;

        private void Awake()
        {
            // With _head at 0 and _tail at the last slot, the _tail slot is kept free for an
            // incoming gift and the other slots hold buffs.
            _tail = _rewardItems.Length - 1;
            _gift = Peach.GetCfg<Game.Cfg.Gift>();
            Peach.RegisterEvent("event_give_star_award", AddBuff, this);
            Peach.RegisterEvent("switch_Figure", UpdateReward, this);
        }
        void Start()
        {
            UpdateReward(null);
        }
        private void UpdateReward(EventArguments arguments)
        {
            var list = Singleton.CSharpSingleton<RoleInfoManager>.Instance.roleInfoList[StarData.ID.Value].buffList;
            // With five slots, _head 0 and _tail 4, filling starts at slot 3 and stops on reaching
            // slot 4, so slots 3, 2, 1 and 0 take at most four buffs.
            int index = _tail - 1;
            int curIndex = _head - 1;
            if (curIndex < 0)
            {
                curIndex = _rewardItems.Length - 1;
            }

            if (index < 0)
            {
                index = _rewardItems.Length - 1;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].isInvalid)
                {
                    _rewardItems[index].UpdateItem("粉丝A", list[i].Name, Singleton.CSharpSingleton<AtlasManager>.Instance.GetSprite(Type.UI, list[i].Icon), Mathf.FloorToInt(list[i].Duration),
                        Mathf.FloorToInt(list[i].EndTime - Singleton.CSharpSingleton<RoleInfoManager>.Instance.curTime));
                    index--;
                    if (index < 0)
                    {
                        index = _rewardItems.Length - 1;
                    }
                    if (index == curIndex)
                        break;
                }
            }
            // The slots left between the last filled one and the stop slot are hidden.
            while (index != curIndex)
            {
                _rewardItems[index].Hide();
                index--;
                if (index < 0)
                {
                    index = _rewardItems.Length - 1;
                }
            }
        }

        private void AddBuff(EventArguments arguments)
        {
            int id = arguments.Get<int>(0);
            _curGift = _gift.GetGift(id);
            ShowGiftAsync();
        }

        private async void LoadSprite()
        {
            _atlas = new SpriteAtlas();
            _atlas = await Peach.LoadAsync<SpriteAtlas>("Main/Atlas/UIAtlas");
            Debug.Log("加载图集完成4");
            _isComplete = true;
        }

        /// <summary>
        /// Scrolls every slot from _head up to just before _tail up by 130 units, then slides the
        /// new gift into _tail from the left. A gift that comes while another is moving in waits
        /// for it to end.
        /// </summary>
        private async void ShowGiftAsync()
        {
            // Copied before waiting, because a later AddBuff overwrites _curGift while this call
            // waits.
            Game.Cfg.GiftEntry curGift = _curGift;
            while (_isMoving)
                await Delay(0.1f);
            _isMoving = true;
            #region 上移
            int slot = _head;
            while (slot != _tail)
            {
                _rewardItems[slot].transform.DOLocalMove(_rewardItems[slot].transform.localPosition + Vector3.up * 130, 1);
                slot++;
                slot %= _rewardItems.Length;
            }
            #endregion
            _rewardItems[_head].SetActive(false);
            _rewardItems[_tail].UpdateItem("粉丝A", curGift.Name, Singleton.CSharpSingleton<AtlasManager>.Instance.GetSprite(Type.UI, curGift.icon), curGift.Time, 0);
            _rewardItems[_tail].transform.localPosition = new Vector3(-500, -130, 0);
            _rewardItems[_tail].transform.DOLocalMoveX(-280, 1);
            await Delay(1.1f);
            // Moves the slot that left the top back down by (Length-1)*130, which is 520 units
            // with five slots, so it sits at the bottom ready for reuse.
            _rewardItems[_head].transform.localPosition -= Vector3.up * (_rewardItems.Length - 1) * 130;
            _head++;
            _head %= _rewardItems.Length;
            // Both indices wrap modulo the slot count; with five slots, a _tail of 4 becomes 0.
            _tail++;
            _tail %= _rewardItems.Length;
            _isMoving = false;
        }
    }
}
