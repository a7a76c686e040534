/*
 * Tests the red packet cash-out list against TestGame.Server. SetUp places the server user on a
 * given red packet with a ticket count and bind state, and mirrors that bind state into the game.
 * OpenList opens the list page and waits until the rows carry prices. OpenFirstRow then opens the
 * withdraw popup from a row's get button. Each test checks both the server record (withdrawn
 * packets, tickets, bind) and the row texts, and closes its pages in finally.
 */
using System;
using System.Linq;
using GameServerStandIn;
using PFramework;
using PFramework.Event;
using PFramework.Page;
using Player;
using SignInSdk;
using Velrafen;
using Velrafen.Server;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    public class CashOutTests
    {
        static string DeviceId => ObtaBex.Utility.GetDeviceId();

        /// <summary>
        /// Evaluated on each access, so asserts see the server's current record.
        /// </summary>
        static ServerUser User => TestGame.Server.FindUser(DeviceId);

        /// <summary>
        /// Red packet currentSku in progress (the ones before it withdrawable), none withdrawn, and
        /// the account bound or not, on the server and in the game.
        /// </summary>
        static void SetUp(int currentSku, int tickets, bool bound)
        {
            TestGame.MainPage();
            // A frame first, so the game's async code runs on the frame loop and not on xunit's context.
            TestGame.Frames(1);
            // CurrentSku 2 leaves packet 1 withdrawable and packet 2 in progress at zero. Clearing
            // Withdrawn makes every earlier packet still open.
            TestGame.Server.EditUser(DeviceId, u =>
            {
                u.CurrentSku = currentSku;
                u.Progress = 0;
                u.Withdrawn.Clear();
                u.Tickets = tickets;
                u.IsBind = bound;
            });
            // The game's bind flag follows the server: 1 when bound, 0 when not.
            PlayerDataManager.Instance.UserInfo.account_type = bound ? 1 : 0;
            // Toasts still open from before would be reused (and closed) under this test's messages.
            Close(PageManager.Instance.OpenPages.OfType<UIToastPopup>().ToArray());
        }

        static StageRedPack OpenList()
        {
            Host.Click("btnWithdrawal");
            // Also waits for row 0's price text, since the page can exist before its rows are
            // filled.
            TestGame.RunUntil(() => TestGame.Page<StageRedPack>() != null && !string.IsNullOrEmpty(Row(0).price.text));
            return TestGame.Page<StageRedPack>();
        }

        static RedPackItem Row(int index)
        {
            // Rows are the children of itemParent in list order, so index 0 is packet 1 and index
            // 1 is packet 2.
            return TestGame.Page<StageRedPack>().itemParent.GetChild(index).GetComponent<RedPackItem>();
        }

        static UIMoney OpenFirstRow()
        {
            Host.Click("buttonGet");
            TestGame.RunUntil(() => TestGame.Page<UIMoney>() != null);
            return TestGame.Page<UIMoney>();
        }

        [Fact]
        public void WithTooFewTicketsTheWithdrawIsRefused()
        {
            // 100 tickets are not enough to withdraw packet 1, whose popup shows 0.3.
            SetUp(2, 100, true);
            var list = OpenList();
            try
            {
                Assert.Equal("可提现", Row(0).buttonState.text);
                var money = OpenFirstRow();
                Assert.Equal("0.3", money.textprice.text);
                Host.Click("WithdrawalBtn");
                // The refusal opens a tip page and a failure toast, and leaves the server record
                // and the row unchanged.
                TestGame.RunUntil(() => TestGame.Page<UITip>() != null && Toast("提现失败"));

                Assert.Empty(User.Withdrawn);
                Assert.Equal(100, User.Tickets);
                Assert.Equal("可提现", Row(0).buttonState.text);
            }
            finally
            {
                Close(TestGame.Page<UITip>(), TestGame.Page<UIMoney>(), list);
            }
        }

        [Fact]
        public void BoundAndWithEnoughTicketsTheWithdrawIsPaidAndTheListChanges()
        {
            // 3000 tickets pay for packet 1. Afterwards the tickets drop to 0 and the real-money
            // event fires exactly once.
            SetUp(2, 3000, true);
            int realMoneyEvents = 0;
            Action<EventArguments> onRealMoney = _ => realMoneyEvents++;
            Peach.RegisterEvent("event_get_real_money", onRealMoney);
            var list = OpenList();
            try
            {
                OpenFirstRow();
                Host.Click("WithdrawalBtn");
                // Once the row reads as withdrawn, its mark shows and its get button hides.
                TestGame.RunUntil(() => Row(0).buttonState.text == "已提现");

                Assert.Equal(new[] { 1 }, User.Withdrawn);
                Assert.Equal(0, User.Tickets);
                Assert.Equal(1, realMoneyEvents);
                Assert.True(Row(0).mark.gameObject.activeSelf);
                Assert.False(Row(0).buttonGet.gameObject.activeSelf);
                Assert.Null(TestGame.Page<UITip>());
            }
            finally
            {
                // The counting handler is unregistered even on failure, so it doesn't count events
                // from later tests.
                Peach.UnregisterEvent("event_get_real_money", onRealMoney);
                Close(TestGame.Page<UIMoney>(), list);
            }
        }

        [Fact]
        public void AnUnboundAccountIsBoundFirstAndNothingIsWithdrawn()
        {
            SetUp(2, 3000, false);
            var list = OpenList();
            var money = OpenFirstRow();
            try
            {
                // With Declined set, sign-in refuses, so the first attempt fails at binding and
                // the server stays unbound.
                SignInProvider.Declined = true;
                Host.Click("WithdrawalBtn");
                TestGame.RunUntil(() => Toast("绑定失败"));
                Assert.False(User.IsBind);
                Assert.False(ServerManager.IsBind);

                SignInProvider.Declined = false;
                // The second attempt binds and stops there: nothing is withdrawn and all 3000
                // tickets remain.
                Host.Click("WithdrawalBtn");
                TestGame.RunUntil(() => Toast("绑定成功"));
                Assert.True(User.IsBind);
                Assert.True(ServerManager.IsBind);
                Assert.Empty(User.Withdrawn);
                Assert.Equal(3000, User.Tickets);
            }
            finally
            {
                // Reset here as well, since a failed assert above would otherwise leave sign-in
                // refusing for later tests.
                SignInProvider.Declined = false;
                Close(money, list);
            }
        }

        [Fact]
        public void ARowThatMovesFromLockedToInProgressGetsAWorkingButton()
        {
            // On packet 1 with no tickets, row 1 (packet 2) is locked and its button cannot be
            // used.
            SetUp(1, 0, true);
            var list = OpenList();
            try
            {
                Assert.Equal("未解锁", Row(1).buttonState.text);
                Assert.False(Row(1).buttonGet.interactable);

                TestGame.Server.EditUser(DeviceId, u => u.CurrentSku = 2);
                // Moving the server to packet 2 and publishing the update event refreshes the open
                // list without reopening it.
                Peach.PublishEvent("event_redpacket_update");
                TestGame.RunUntil(() => Row(1).buttonState.text == "未完成");

                Assert.True(Row(1).buttonGet.interactable);
                Assert.Equal("可提现", Row(0).buttonState.text);
            }
            finally
            {
                Close(list);
            }
        }
    }
}
