/*
 * Shows yesterday's earnings and withdrawable bonus, the star collection progress, and a paged
 * list of players who qualify today. Opening the page refreshes all three, resetting the list to
 * page 1 and clearing BonusSystem's cache first. The page buttons keep _curPage between 1 and
 * total_page and fetch again. Because _curPage changes before each request, an older response that
 * arrives late is dropped. Withdrawing binds the account first when needed, then refreshes the
 * whole page.
 */
using System.Collections.Generic;
using Figure;
using TMPro;
using PFramework;
using PFramework.Page;
using Velrafen.Server;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UIBonus : PageBase
    {
        public TMP_Text TxtEarnings;
        public TMP_Text TxtBonusAmount;
        public Button BtnWithDraw;

        public TMP_Text TxtCollectProgress;
        public Image ImgCollectProgress;
        public Button BtnOpenStarCollectPage;

        public Button BtnHelp;

        public GameObject loadingGo;
        public GameObject loadedGo;

        // List info
        public GameObject EmptyGo;   // 排行榜无人进入
        public GameObject NotemptyGo; // 排行榜有人进入

        public Button BtnlastPage;
        public Button BtnNextPage;
        public TMP_Text TxtCurrentPage;
        public UIBonusPlayerInfo[] PlayerInfoItems;

        // Bottom
        public Button BtnClose;

        // 当前页
        int _curPage = 0;

        protected override void OnPageAwake()
        {
            base.OnPageAwake();

            BtnWithDraw.onClick.AddListener(OnClickWithdraw);

            BtnOpenStarCollectPage.onClick.AddListener(OnClickOpenStarCollectPage);
            BtnHelp.onClick.AddListener(OnClickHelp);

            BtnClose.onClick.AddListener(Close);
            BtnlastPage.onClick.AddListener(OnClickLastPage);
            BtnNextPage.onClick.AddListener(OnClickNextPage);
        }

        protected override void OnPageCreate(Arguments args)
        {
            base.OnPageCreate(args);
            // The close button is hidden at first and reappears after the delay set in the game
            // settings.
            BtnClose.DelayShow();
            UpdatePage();
        }

        /// <summary>
        /// 开启这个界面时会更新界面数据
        /// </summary>
        void UpdatePage()
        {
            // 收益 可提现
            UpdateBonusAmount();

            // 算力收集
            UpdateStarCollectProgress();

            // 在线玩家奖励
            _curPage = 1;
            BonusSystem.Instance.ClearCache();
            UpdatePlayerInfos(_curPage);
        }

        /// <summary>
        /// 获取奖励金额
        /// </summary>
        void UpdateBonusAmount()
        {
            var info = BonusSystem.Instance.BonusInfo;

            // Amounts are held in hundredths of a yuan, so for example 1234 shows as 12.34元.
            TxtEarnings.text = $"{info.yesterday_earnings / 100f}元";
            TxtBonusAmount.text = $"{info.yesterday_bonus_amount / 100f}元";

            BtnWithDraw.gameObject.SetActive(info.BonusStatus == BonusStatus.CanGet);
        }

        /// <summary>
        /// 更新明星收集进度
        /// </summary>
        void UpdateStarCollectProgress()
        {
            int total = FigureManager.Instance.useItemDate.useItemDateList.Count;
            int unlocked = FigureManager.Instance.useItemDate.GetUnlockedStarCount();

            TxtCollectProgress.text = $"{unlocked}/{total}";
            // The cast gives a real fraction: 3 of 10 unlocked fills 0.3 of the bar, where integer
            // division would give 0.
            ImgCollectProgress.fillAmount = (float)unlocked / total;

            BtnHelp.gameObject.SetActive(unlocked == total); // 全部明星解锁时显示帮助按钮
        }

        /// <summary>
        /// 更新当日排行榜
        /// </summary>
        async void UpdatePlayerInfos(int page)
        {
            loadingGo.SetActive(true);
            loadedGo.SetActive(false);
            // The loading view stays up until the request returns; rapid page clicks can start
            // several requests that finish in any order, and only the current page's is shown.
            var playerInfos = (await BonusSystem.Instance.GetBonusTodayQualification(page)).items;
            if (page != _curPage)
                return;
            loadingGo.SetActive(false);
            loadedGo.SetActive(true);

            // An empty result shows the empty-state view and leaves the page label as it was.
            if (playerInfos.Length == 0)
            {
                EmptyGo.SetActive(true);
                NotemptyGo.SetActive(false);
            }
            else
            {
                EmptyGo.SetActive(false);
                NotemptyGo.SetActive(true);

                // 显示内容
                for (int i = 0; i < playerInfos.Length; i++)
                {
                    // Entries fill the slots in order. The server list must not be longer than
                    // PlayerInfoItems, or this index goes out of range.
                    var finalItem = PlayerInfoItems[i];
                    finalItem.gameObject.SetActive(true);
                    finalItem.Init(playerInfos[i]);
                }

                //  没有数据的items直接隐藏
                for (int i = playerInfos.Length; i < PlayerInfoItems.Length; i++)
                {
                    PlayerInfoItems[i].gameObject.SetActive(false);
                }

                // For example, page 2 with total_page 5 shows "2/5".
                TxtCurrentPage.text = $"{page}/{BonusSystem.Instance.BonusInfo.today_qualification.total_page}";
            }
        }

        /// <summary>
        /// 点击提现 若未绑定微信则绑定再提现 绑定微信失败则无法提现
        /// </summary>
        async void OnClickWithdraw()
        {
            // 优先判断是否绑定
            if (ServerManager.IsBind)
            {
                // The page is refreshed after every withdraw result, success or not, so the button
                // and amounts follow the new status. Only success shows a toast.
                var status = await BonusSystem.Instance.BonusWithdraw();
                if (status == BonusWithdrawErrorCode.Success)
                {
                    UIToastPopup.Show("提现成功");
                }

                UpdatePage();
            }
            else
            {
                UIToastPopup.Show("请先绑定微信");
                // A null bind result means binding failed. Withdrawal is then not attempted and
                // the page is not refreshed.
                var info = await ServerManager.Bind();
                if (info == null)
                {
                    UIToastPopup.Show("绑定微信失败");
                    return;
                }

                var status = await BonusSystem.Instance.BonusWithdraw();
                if (status == BonusWithdrawErrorCode.Success)
                {
                    UIToastPopup.Show("提现成功");
                }

                UpdatePage();
            }
        }

        /// <summary>
        /// Opens the star collection page by its prefab path without waiting for it to finish
        /// opening.
        /// </summary>
        void OnClickOpenStarCollectPage()
        {
            PFramework.Peach.OpenPageAsync("StarCollect/Prefabs/UIStarCollect");
        }

        void OnClickHelp()
        {
            PFramework.Peach.OpenPageAsync("Bonus/Prefabs/UIBonusHelp");
        }

        // 排行榜
        // 上一页
        void OnClickLastPage()
        {
            // Pages start at 1, so the click does nothing on the first page.
            if (_curPage > 1)
            {
                _curPage--;
                UpdatePlayerInfos(_curPage);
            }
        }

        // 下一页
        void OnClickNextPage()
        {
            // total_page comes from the bonus info BonusSystem currently holds. On the last page
            // the click is ignored.
            int totalPages = BonusSystem.Instance.BonusInfo.today_qualification.total_page;

            if (_curPage < totalPages)
            {
                _curPage++;
                UpdatePlayerInfos(_curPage);
            }
        }
    }
}
