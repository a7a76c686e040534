/*
 * Shows one entry of the unlockable figure list and handles its clicks. SetData caches the item
 * and its slot, then picks which lock overlays to show. That choice uses the unlock flag, the
 * progress of the item before it (mLastId) and whether money covers the unlock cost. Clicking an
 * unlocked entry selects it through StarData.ID, and the unlock button runs FigureAction and may
 * advance the tutorial. Reward unlocks the item after an ad and redraws the same slot.
 */
using DG.Tweening;
using Figure;
using Movie.MyUtils;
using PFramework.Page;
using Velrafen;
using Velrafen.Ads;
using Singleton;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Role1Info : MonoBehaviour
{

    private Button thisBtn;
    public Image playImg;
    public TextMeshProUGUI goidText;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI levelText;
    public GameObject tipGame;
    public GameObject bgGame;
    public GameObject notUnlockGame;
    public Button unlockBtn;
    public GameObject videoGame;
    public GameObject clickGame;
    public TextMeshProUGUI notUnlockGoidNumText;
    public GameObject numUnlockGame;
    public TextMeshProUGUI numUnlockGoidNumText;

    private ItemDate _itemData;
    /// <summary>
    /// _itemIndex, _row and _column are kept only so Reward can call SetData again with the same
    /// slot arguments.
    /// </summary>
    private int _itemIndex;
    private int _row;
    private int _column;

    /// <summary>
    /// Passes the current money and the unlock cost, turned into a string, to IsMeet. The result
    /// chooses between the click and the video unlock views.
    /// </summary>
    private bool canAffordUnlock => FigureManager.Instance.IsMeet(PlayerDataManager.Instance.moneyData.Money, _itemData.mUnclkGoid.ToString());
    private bool isUnlockLevel
    {
        get
        {
            UnityEngine.Debug.Log(FigureManager.Instance.GetItemDate(_itemData.mLastId).mLevel + "==" + FigureManager.Instance.GetItemDate(_itemData.mLastId).mEndLevel);

            // True once the item named by mLastId has reached its end level, for example level 10
            // with mEndLevel 10. This decides which locked overlay is shown.
            return FigureManager.Instance.GetItemDate(_itemData.mLastId).mLevel >= FigureManager.Instance.GetItemDate(_itemData.mLastId).mEndLevel;
        }
    }

    private void Awake()
    {
        // thisBtn is only fetched here, so SetData must not run before Awake.
        thisBtn = GetComponent<Button>();
        thisBtn.onClick.AddListener(ItemOnClick);
        unlockBtn.onClick.AddListener(UnlockBtnOnClick);


    }


    void Start()
    {

    }



    public void SetData(ItemDate itemData, int itemIndex, int row, int column)
    {
        UnityEngine.Debug.Log(itemData.mEndLevel);
        _itemData = itemData;
        _itemIndex = itemIndex;
        _row = row;
        _column = column;
        // Locked entries cannot be clicked to select them. Both lock overlays are hidden once the
        // item is unlocked.
        thisBtn.interactable = itemData.mUnclk;

        bgGame.SetActive(!itemData.mUnclk);
        if (itemData.mUnclk)
        {
            notUnlockGame.SetActive(false);
            numUnlockGame.SetActive(false);
        }
        else
        {
            notUnlockGame.SetActive(isUnlockLevel);
            numUnlockGame.SetActive(!isUnlockLevel);
            videoGame.SetActive(!canAffordUnlock);
            clickGame.SetActive(canAffordUnlock);
        }

        goidText.text = FigureManager.Instance.ToMoneyShowStr(itemData.mUnclkGoid.ToString());
        nameText.text = itemData.mName;
        levelText.text = itemData.mLevel + "万";
        notUnlockGoidNumText.text = FigureManager.Instance.ToMoneyShowStr(itemData.mUnclkGoid.ToString());

        numUnlockGoidNumText.text = "测试";
        UnityEngine.Debug.Log(itemData.mPath);
        playImg.sprite = FigureManager.Instance.GetSprite(itemData.mPath);
    }
    private void ItemOnClick()
    {
        Debug.Log("切换主播");

        // This is reachable only for unlocked items, because SetData disables the button
        // otherwise.
        StarData.ID.Value = _itemData.mId;
    }

    private void UnlockBtnOnClick()
    {
        FigureManager.Instance.FigureAction?.Invoke();
        Debug.Log("解锁新主播");
        // Unlocking during tutorial step 0 moves the guide to step 1 and closes the streamer page;
        // at any other step only FigureAction runs.
        if (GuideData.Step.Value == 0)
        {
            GuideData.Step.Value = 1;
            GuideManager.Instance.CloseGuide();
            PageManager.Instance.FindPage("Figure/Prefab/Figure").Close();


        }


    }

    private async void Reward()
    {
        if (await AdsManager.Instance.ShowAd("ad_common"))
        {
            FigureManager.Instance.ItemUnlock(_itemData.mId);
            // Reads the item again by index after unlocking, so the redraw reflects the new unlock
            // state instead of the data passed in earlier.
            var itemDate = FigureManager.Instance.GetItemDataByIndex(_itemIndex);

            SetData(itemDate, _itemIndex, _row, _column);
        }
    }
}
