/*
 * Exercises the current streamer's star gift page and the star collection page. Data and Gifts
 * read StarGiftSystem's state for StarData.ID. Tests change that state in place (cooldowns, stock,
 * unlocked elements, automatic gift count) and restore it in finally blocks, since later tests see
 * the same game. OpenRow opens UIStarGift and finds a gift row by its shown name, Count counts
 * event publications during an action, and StopBuffs returns income to its base. The tests cover
 * income doubling and its expiry, paying by video versus from stock, locked gifts, and slot order
 * in the collection.
 */
using System;
using System.Linq;
using System.Numerics;
using Figure;
using PFramework;
using PFramework.Event;
using Player;
using Velrafen;
using Velrafen.Data;
using Xunit;

namespace Game.Tests
{
    public class StarGiftTests
    {
        static StarGiftData Data => StarGiftSystem.Instance.Data;

        /// <summary>
        /// Reads the entity of whichever streamer is current at each access, so it follows any
        /// change of StarData.ID.
        /// </summary>
        static StarGiftEntity Gifts => Data.GetStarGiftEntity(StarData.ID.Value);

        /// <summary>
        /// The main page, with the game's frame loop as this thread's context, so that the game's
        /// async work goes on in its frames (xunit would wait for it after the test otherwise).
        /// </summary>
        static UIMain Start()
        {
            var main = TestGame.MainPage();
            TestGame.Frames(1);
            return main;
        }

        /// <summary>
        /// Opens UIStarGift from its entry and gives the row of the named gift.
        /// </summary>
        static UIStarGiftItem OpenRow(string name)
        {
            Host.Click("btnReward/BtnEntry");
            TestGame.RunUntil(() => TestGame.Page<UIStarGift>() != null);
            var parent = TestGame.Page<UIStarGift>().PrefabParent;
            // Only active rows are searched, and First throws if no active row shows the name,
            // which fails the test.
            return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).GetComponent<UIStarGiftItem>())
                .First(item => item.gameObject.activeSelf && item.TxtName.text == name);
        }

        static void ClosePage()
        {
            TestGame.Page<UIStarGift>()?.Close();
            TestGame.Frames(1);
        }

        /// <summary>
        /// Ends the gift buffs of the current streamer, so that the income is back to its base.
        /// </summary>
        static void StopBuffs()
        {
            foreach (var buff in RoleInfoManager.Instance.GetCurRoleInfo().buffList)
            {
                // Setting each buff's end time to -1 and then publishing the income change event
                // is how these tests bring role.Revenue back to its unbuffed value, as the later
                // asserts check.
                buff.EndTime = -1;
            }
            Peach.PublishEvent("event_star_income_chagne");
        }

        /// <summary>
        /// Counts the times the event is published while the action runs.
        /// </summary>
        static int Count(string eventName, Action action)
        {
            int count = 0;
            Action<EventArguments> handler = args => count++;
            Peach.RegisterEvent(eventName, handler);
            // The handler is removed in finally, so a failing action leaves no counter subscribed
            // to the event.
            try
            {
                action();
            }
            finally
            {
                Peach.UnregisterEvent(eventName, handler);
            }
            return count;
        }

        [Fact]
        public void FreeGiftDoublesTheIncomeForItsTimeAndThenWaitsForItsCooldown()
        {
            var main = Start();
            var gift = Gifts.GetElement(1001);
            gift.cdEndTime = 0;
            // No automatic gift in between.
            var auto = Data.GetAutoGiftInfo(StarData.ID.Value);
            // A missing record is created and added so its count can be set; the previous count is
            // kept to restore afterwards.
            if (auto == null)
            {
                auto = new AutoGiftInfo { starId = StarData.ID.Value };
                Data.AutoGiftInfos.Add(auto);
            }
            int autoCount = auto.giftCount;
            auto.giftCount = PlayerDataManager.Instance.gameSetting.GiftNumber;
            StopBuffs();
            var role = RoleInfoManager.Instance.GetCurRoleInfo();
            var income = BigInteger.Parse(role.Revenue);
            string shown = main.txtIncome.text;
            // A zero income would let the doubling checks below pass without showing anything.
            Assert.True(income > 0);
            try
            {
                var row = OpenRow("荧光棒");
                Assert.True(row.FreeGo.activeSelf);
                float given = RoleInfoManager.Instance.curTime;
                Assert.Equal(1, Count("event_give_star_award", () => row.BtnGiveGift.onClick.Invoke()));
                Assert.Null(TestGame.Page<UIStarGift>());
                // A free gift with its cooldown cleared closes the page when given and doubles the
                // revenue, for example from 150 to 300 per second.
                Assert.Equal(income * 2, BigInteger.Parse(role.Revenue));
                Assert.Equal(FigureManager.Instance.ToMoneyShowStr(income * 2) + "/秒", main.txtIncome.text);

                // On its cooldown the gift can't be given again.
                Assert.False(OpenRow("荧光棒").BtnGiveGift.interactable);
                Assert.Equal(0, Count("event_give_star_award", () => StarGiftSystem.Instance.GiveStarGift(1001)));
                ClosePage();

                // Up to the gift's 60th second on the buff clock, which the pages above also ran.
                TestGame.Frames(30 * (int)(given + 60 - RoleInfoManager.Instance.curTime));
                Assert.Equal(income * 2, BigInteger.Parse(role.Revenue));
                TestGame.Frames(30 * 2);
                Assert.Equal(income, BigInteger.Parse(role.Revenue));
                Assert.Equal(shown, main.txtIncome.text);
            }
            finally
            {
                gift.cdEndTime = 0;
                auto.giftCount = autoCount;
                ClosePage();
                StopBuffs();
            }
        }

        [Fact]
        public void GiftWithoutStockNeedsAVideoAndOneInStockIsUsedInstead()
        {
            Start();
            // Unlocked as on the second login day.
            var gift = new StarGiftElement { id = 1002 };
            Gifts.elements.Add(gift);
            // No stock, whatever an earlier test paid out.
            Data.GiftInfos.RemoveAll(info => info.giftId == 1002);
            try
            {
                var row = OpenRow("小心心");
                // NotFreeGo shows for a gift with no stock, so giving it goes through a rewarded
                // video, which the video event counts.
                Assert.True(row.NotFreeGo.activeSelf);
                RewardVideoData.LastRvTime.Value = 0;
                Assert.Equal(1, Count("event_rewrd_video", () =>
                {
                    row.BtnGiveGift.onClick.Invoke();
                    TestGame.RunUntil(() => gift.RemainTime > 0);
                }));

                // A fan gift bag pays one into stock.
                gift.cdEndTime = 0;
                Peach.PublishEvent("event_get_fans_gift", 1002);
                row = OpenRow("小心心");
                Assert.Equal("1", row.TxtCurrentGiftCount.text);
                Assert.Equal(0, Count("event_rewrd_video", () =>
                {
                    row.BtnGiveGift.onClick.Invoke();
                    TestGame.Frames(10);
                }));
                Assert.True(gift.RemainTime > 0);
                // Giving from stock uses the one gift, so the count drops back to 0 and no video
                // is shown.
                Assert.Equal(0, Data.GetGiftCount(1002));
            }
            finally
            {
                Gifts.elements.Remove(gift);
                ClosePage();
                StopBuffs();
            }
        }

        [Fact]
        public void GiftOfALaterLoginDayIsLockedAndCannotBeGiven()
        {
            Start();
            Assert.Null(Gifts.GetElement(1007));
            try
            {
                var row = OpenRow("火箭");
                Assert.True(row.LockedGo.activeSelf);
                Assert.False(row.BtnGiveGift.gameObject.activeInHierarchy);
                // For example, on login day 3 the row reads 4天后解锁, since gift 1007 unlocks on day
                // 7.
                Assert.Equal($"{7 - PlayerDataManager.Instance.UserInfo.login_day}天后解锁", row.TxtUnlockDay.text);
                Assert.Equal(0, Count("event_give_star_award", () => StarGiftSystem.Instance.GiveStarGift(1007)));
            }
            finally
            {
                ClosePage();
            }
        }

        [Fact]
        public void StarCollectionFromTheBonusPageShowsEachStreamerInItsSlot()
        {
            Start();
            var first = FigureManager.Instance.GetItemDate(100010);
            bool unlocked = first.mUnclk;
            first.mUnclk = true;
            try
            {
                Host.Click("BonusEntry/BtnEntry");
                TestGame.RunUntil(() => TestGame.Page<UIBonus>() != null);
                Host.Click("BtnOpenStarCollectPage");
                TestGame.RunUntil(() => TestGame.Page<UIStarCollect>() != null);
                var page = TestGame.Page<UIStarCollect>();

                // The progress text is the unlocked count over ten slots, for example 3/10.
                Assert.Equal($"{FigureManager.Instance.useItemDate.GetUnlockedStarCount()}/10", page.TxtCollectProgress.text);
                // The first streamer sits in the last slot, the tenth in the first.
                Assert.True(page.StarItems[9].UnlockedGo.activeSelf);
                Assert.False(page.StarItems[9].LockedGo.activeSelf);
                Assert.Equal(FigureManager.Instance.GetItemDate(100100).mUnclk, page.StarItems[0].UnlockedGo.activeSelf);
            }
            finally
            {
                // The saved flag is put back and both pages are closed, so later tests see the
                // collection as it was.
                first.mUnclk = unlocked;
                TestGame.Page<UIStarCollect>()?.Close();
                TestGame.Page<UIBonus>()?.Close();
                TestGame.Frames(1);
            }
        }
    }
}
