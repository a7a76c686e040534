/*
 * Drives one cell of the streamer grid. Init wires the cell's two buttons once, and SetData runs
 * every time the grid fills or recycles the cell, caching the item and redrawing its state from
 * it. Clicking an unlocked cell makes it the current streamer through StarData.ID and publishes
 * event_update_figure, after which the hosting page calls ItemTipKuangShow on visible cells to
 * move the selection frame. A locked cell unlocks either by paying mUnclkGoid coins or, when money
 * falls short, by watching an ad; both paths reload the item by its index and call SetData again.
 */
using Figure;
using ObtaBex;
using PFramework;
using Velrafen;
using Velrafen.Ads;
using Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FigureMessage
{
    public class FigureItem : MonoBehaviour
    {
        /// <summary>
        /// Taken from this GameObject in Init, and SetData uses it, so Init must run before
        /// SetData.
        /// </summary>
        Button thisBtn;
        public Image playImg;
        public TextMeshProUGUI goidText;
        public TextMeshProUGUI nameText;
        public TextMeshProUGUI levelText;
        public GameObject tipKuang;
        public GameObject tipGame;
        public GameObject bgGame;
        public GameObject notUnlockGame;
        public Button unlockBtn;
        public GameObject videoGame;
        public GameObject clickGame;
        public TextMeshProUGUI notUnlockGoidNumText;
        public GameObject numUnlockGame;
        public TextMeshProUGUI numUnlockGoidNumText;
        /// <summary>
        /// Cached by SetData; the unlock paths reuse the index, row and column to reload the item
        /// and redraw after it changes.
        /// </summary>
        Figure.ItemDate _itemData;
        int _itemIndex;
        /// <summary>
        /// Row and column are only kept to pass back into SetData on a redraw.
        /// </summary>
        int _row;
        int _column;
        /// <summary>
        /// True when current money meets the unlock cost, compared through FigureManager.IsMeet
        /// with the cost passed as a string, the same way the coin deduction passes it.
        /// </summary>
        bool canAffordUnlock { get { return FigureManager.Instance.IsMeet(PlayerDataManager.Instance.moneyData.Money, _itemData.mUnclkGoid.ToString()); } }
        bool isUnlockLevel 
        {
            get
            {
                // Character 100020 takes its prerequisite level from 100010 instead of from
                // mLastId. The unlock label in SetData follows the same rule.
                if(100020 == _itemData.mId)
                {
                    return FigureManager.Instance.GetItemDate(Consts.first_star_id).mLevel >= _itemData.mEndLevel;
                }
                else
                {
                    return FigureManager.Instance.GetItemDate(_itemData.mLastId).mLevel >= _itemData.mEndLevel;
                }
            }
        }
        /// <summary>
        /// Must run once per cell before SetData, and the grid guards this with
        /// IsInitHandlerCalled; a second call would add each listener again, so a click would fire
        /// its handler twice.
        /// </summary>
        public void Init()
        {
            thisBtn = this.GetComponent<Button>();
            thisBtn.onClick.AddListener(ItemOnClick);
            unlockBtn.onClick.AddListener(UnlockBtnOnClick);
            // Only the first item to run Init is bound to FigureAction, and later items do not
            // replace it.
            if(FigureManager.Instance.FigureAction == null)
            {
                FigureManager.Instance.FigureAction = UnlockBtnOnClick;
            }
        }
        public void SetData(Figure.ItemDate itemData,int itemIndex , int row,int column)
        {
            _itemData = itemData;
            _itemIndex = itemIndex;
            _row = row;
            _column = column;

            // Locked cells cannot be selected; they react only through unlockBtn.
            thisBtn.interactable = itemData.mUnclk;
            bgGame.SetActive(!itemData.mUnclk);
            if (itemData.mUnclk)
            {
                notUnlockGame.SetActive(false);
                numUnlockGame.SetActive(false);
                // The selection frame marks the cell whose id equals the current streamer id.
                if(_itemData.mId == StarData.ID.Value)
                {
                    tipKuang.SetActive(true);
                }else
                {
                    tipKuang.SetActive(false);
                }
            }else
            {
                // The two panels are exclusive: notUnlockGame once the prerequisite streamer's
                // level reaches mEndLevel, numUnlockGame with the level requirement otherwise.
                notUnlockGame.SetActive(isUnlockLevel);
                numUnlockGame.SetActive(!isUnlockLevel);
                // videoGame and clickGame are also exclusive, chosen by whether current money
                // covers the cost, which matches the branch UnlockBtnOnClick will take.
                videoGame.SetActive(!canAffordUnlock);
                clickGame.SetActive(canAffordUnlock);
                tipKuang.SetActive(false);
            }
            goidText.text = FigureManager.Instance.ToMoneyShowStr(itemData.mLevelGoid);
            nameText.text = itemData.mName;
            // Level is shown with the 万 suffix, so level 12 displays as 12万.
            levelText.text = itemData.mLevel + "万";
            notUnlockGoidNumText.text = FigureManager.Instance.ToMoneyShowStr(itemData.mUnclkGoid.ToString());
            string name = FigureManager.Instance.GetItemDate(_itemData.mLastId).mName;
            if (100020 == _itemData.mId) 
            {
                name = FigureManager.Instance.GetItemDate(Consts.first_star_id).mName;
            }
            // The requirement text names the prerequisite streamer and mEndLevel, with mEndLevel
            // looked up again by id instead of read from itemData.
            numUnlockGoidNumText.text = string.Format("{0}粉丝数达到{1}万可解锁", name, FigureManager.Instance.GetItemDate(_itemData.mId).mEndLevel);
            playImg.sprite = FigureManager.Instance.GetSprite(itemData.mPath);
            // Resizes the image to the sprite just assigned, so each sprite keeps its own pixel
            // size.
            playImg.SetNativeSize();
            tipGame.SetActive(FigureManager.Instance.IsPromotionShow(_itemData.mId, _itemData.mLevel));
        }
        /// <summary>
        /// Same selection-frame rule as SetData, but applied to the cached item, so it can run
        /// after StarData.ID changes without redrawing anything else.
        /// </summary>
        public void ItemTipKuangShow()
        {
            if (_itemData.mUnclk)
            {
                if (_itemData.mId == StarData.ID.Value)
                {
                    tipKuang.SetActive(true);
                }
                else
                {
                    tipKuang.SetActive(false);
                }
            }
            else
            {
                tipKuang.SetActive(false);
            }
        }
        void ItemOnClick()
        {
            Debug.Log("切换主播");
            // Changing StarData.ID switches the current streamer, and the event lets the page
            // refresh the frame on every visible cell.
            StarData.ID.Value = _itemData.mId;
            Peach.PublishEvent("event_update_figure");
        }
        void UnlockBtnOnClick()
        {
            Debug.Log(canAffordUnlock);
            // Cost not met, so the ad unlock is used instead.
            if (!canAffordUnlock)
            {
                Reward();
                Debug.Log("观看广告");
            }
            else
            {
                Debug.Log("解锁新主播");
                // Affordability is checked again right before the coins are deducted.
                if (FigureManager.Instance.IsMeet(PlayerDataManager.Instance.moneyData.Money, _itemData.mUnclkGoid.ToString()))
                {
                    FigureManager.Instance.MoneyRemove(PlayerDataManager.Instance.moneyData.Money, _itemData.mUnclkGoid.ToString(), false);
                    FigureManager.Instance.ItemUnlock(_itemData.mId);
                    // Unlocking with coins also makes the new streamer current; the ad path in Reward
                    // does not.
                    StarData.ID.Value = _itemData.mId;
                    // Reloads by index instead of reusing _itemData, so the redraw reflects the
                    // unlocked state held by FigureManager.
                    Figure.ItemDate itemData = FigureManager.Instance.GetItemDataByIndex(_itemIndex);
                    SetData(itemData, _itemIndex, _row, _column);
                }
            }
        }
        //智能广告
        async void Reward()
        {
            // Unlocks only if ShowAd reports success; otherwise the cell stays as it was.
            if (await AdsManager.Instance.ShowAd("ad_common"))
            {
                FigureManager.Instance.ItemUnlock(_itemData.mId);
                Figure.ItemDate itemData = FigureManager.Instance.GetItemDataByIndex(_itemIndex);
                SetData(itemData, _itemIndex, _row, _column);
            }
        }
    }
}
