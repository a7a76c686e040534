/*
 * Hosts the streamer list as a sliding page: on open it offsets mMovePanrt by half the screen
 * width and slides it in, and on close it slides back before calling Close. The LoopGridView asks
 * OnGetItemByRowColumn for each visible cell, which initializes each pooled FigureItem once and
 * fills it every time. When a cell changes the current streamer, event_update_figure arrives here
 * and UpdateFigure refreshes the selection frame on active cells.
 */
using DG.Tweening;
using Figure;
using FigureMessage;
using ObtaBex;
using SuperScrollView;
using Newtonsoft.Json;
using PFramework;
using PFramework.Event;
using PFramework.Page;
using Velrafen;
using Singleton;
using UnityEngine;
using UnityEngine.UI;

namespace Temp
{
    public class Figure : PageBase
    {
        float startPosX;
        public LoopGridView mLoopGridView;
        public RectTransform mMovePanrt;
        public Button closeBtn;
        public Transform content;
        public RectTransform figureItem;
        /// <summary>
        /// Read once, when the page object is created.
        /// </summary>
        int screenWidth = Screen.width;
        protected override void OnPageAwake()
        {
            int posX = screenWidth / 2;
            mMovePanrt.anchoredPosition = new Vector2(posX, 0);
            // The local X after the offset is stored so CloseBtnOnClick can tween back to the same
            // spot.
            startPosX = mMovePanrt.localPosition.x;
            mMovePanrt.DOLocalMoveX(0, 0.5f);
            closeBtn.onClick.AddListener(CloseBtnOnClick);
            mLoopGridView.InitGridView(10, OnGetItemByRowColumn);
            if(GuideData.Step.Value == 0)
            {
                GuideManager.Instance.OpenGuidePage();
            }
            Peach.RegisterEvent("event_update_figure", UpdateFigure);
        }

        protected override void OnPageCreate(Arguments args)
        {
            int minIndex = 2;
            int maxIndex = FigureManager.Instance.useItemDate.useItemDateList.Count - 2;
            int Id = args.Get<int>(0);
            // Only ids strictly between 2 and the count minus 2 scroll: Id 5 sets the content Y to
            // (5 - 2) * 263 = 789, while ids near either end leave the scroll where it is.
            if (Id > minIndex && Id < maxIndex)
            {
                float posY =( Id - minIndex) * 263;
                content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, posY);
            }
        }

        protected override void OnPageClose()
        {
            // The return event and the handler removal happen only when IsClosePop allows it;
            // otherwise UpdateFigure stays registered.
            if (PopupManager.Instance.IsClosePop())
            {
                Peach.PublishEvent("event_return_main_page", this);
                Peach.UnregisterEvent("event_update_figure", UpdateFigure);
            }
        }
        public void CloseBtnOnClick()
        {
            mMovePanrt.DOLocalMoveX(startPosX, 0.5f).OnComplete(() =>
            {
                Close();
            });
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="args"></param>
        public void UpdateFigure(EventArguments args)
        {
            for (int i = 0; i < content.childCount; i++)
            {
                if(content.GetChild(i) != null)
                {
                    // Inactive children are skipped; SetData redraws their frame when they are
                    // shown again.
                    if (content.GetChild(i).gameObject.activeInHierarchy)
                    {
                        FigureItem figureItem = content.GetChild(i).GetComponent<FigureItem>();
                        if(figureItem != null)
                        {
                            figureItem.ItemTipKuangShow();
                        }
                    }
                }
            }
        }
        LoopGridViewItem OnGetItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
        {
            global::Figure.ItemDate itemData = FigureManager.Instance.GetItemDataByIndex(itemIndex);
            // An index with no data yields no cell.
            if (itemData == null)
            {
                return null;
            }
            LoopGridViewItem item = gridView.NewListViewItem("FigureItem");
            FigureItem itemView = item.GetComponent<FigureItem>();
            // IsInitHandlerCalled lives on the pooled item, so Init runs once per item even as the
            // item is recycled for other indices.
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
                itemView.Init();
            }
            itemView.SetData(itemData, itemIndex, row, column);
            return item;
        }
    }
}
