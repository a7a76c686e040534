/*
 * Tests the main page's money loop and buttons in-process. SetUp puts the first streamer (100010)
 * at level 11, sets the money and calls TestGame.SteadyIncome. Tests then run frames and compare
 * money, income and page texts. Money and income are strings, parsed as BigInteger on every read.
 * NextTick runs frames until the money changes and returns that step. Frame counts are based on 30
 * frames a second: 90 frames give three income ticks.
 */
using System.Numerics;
using Arrow;
using Figure;
using ObtaBex;
using PFramework;
using Player;
using Temp;
using UnityEngine.EventSystems;
using Velrafen;
using Velrafen.Data;
using Xunit;

namespace Game.Tests
{
    public class MainPageTests
    {
        const int Star = 100010;

        static BigInteger Money => BigInteger.Parse(PlayerDataManager.Instance.moneyData.Money);
        static BigInteger Income => BigInteger.Parse(RoleInfoManager.Instance.totalIncome);
        static ItemDate Item => FigureManager.Instance.GetItemDate(Star);

        /// <summary>
        /// The main page on the first star, unlocked at level 11 (no level popup near), with the
        /// given money, no buff, no automatic star gift to come and no double income.
        /// </summary>
        static UIMain SetUp(string money)
        {
            UIMain page = TestGame.MainPage();
            StarData.ID.Value = Star;
            Item.mUnclk = true;
            Item.mLevel = 11;
            PlayerDataManager.Instance.moneyData.Money = money;
            TestGame.SteadyIncome();
            return page;
        }

        /// <summary>
        /// Runs frames up to the next change of the money and gives that change.
        /// </summary>
        static BigInteger NextTick()
        {
            BigInteger before = Money;
            // At most 31 frames, just over one second, so an income that never arrives returns 0
            // instead of looping.
            for (int i = 0; i < 31 && Money == before; i++)
            {
                TestGame.Frames(1);
            }
            return Money - before;
        }

        [Fact]
        public void MoneyGrowsByTheTotalIncomeEverySecond()
        {
            UIMain page = SetUp("0");
            Assert.True(Income > 0);
            // Aligning to a tick first means the next 90 frames contain exactly three ticks.
            NextTick();
            BigInteger start = Money;
            TestGame.Frames(90);
            Assert.Equal(start + 3 * Income, Money);
            Assert.Equal(FigureManager.Instance.ToMoneyShowStr(Money), page.txtMoney.text);
            Assert.Equal(PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets.ToString(), page.txtCash.text);
        }

        [Fact]
        public void BuyingAFanChargesThePriceLevelsTheStreamerAndAddsRedPacketProgress()
        {
            UIMain page = SetUp("1000000");
            string deviceId = Utility.GetDeviceId();
            // Packet 1 fills at its amount times 50. Setting progress one short means the next
            // purchase crosses it.
            int full = GameServerStandIn.GameServer.RedPacketAmounts[0] * 50;
            TestGame.Server.EditUser(deviceId, user => { user.Progress = full - 1; user.CurrentSku = 1; });
            PlayerDataManager.Instance.RedPacketInfo.sku_id = 1;
            int tickets = TestGame.Server.FindUser(deviceId).Tickets;
            int freeMoney = PlayerDataManager.Instance.gameSetting.FreeMoney;
            BigInteger price = BigInteger.Parse(RoleInfoManager.Instance.GetCurRoleInfo().Expend);

            Host.Click("btnBuyFan");

            // The price read before the click is charged, and the fan count, price and income
            // texts move to level 12's values.
            Assert.Equal(1000000 - price, Money);
            Assert.Equal(12, Item.mLevel);
            RoleInfo role = RoleInfoManager.Instance.GetCurRoleInfo();
            Assert.Equal("12万", page.txtFanCount.text);
            Assert.Equal(FigureManager.Instance.ToMoneyShowStr(BigInteger.Parse(role.Expend)), page.txtPrice.text);
            Assert.Equal(FigureManager.Instance.ToMoneyShowStr(BigInteger.Parse(role.Revenue)) + "/秒", page.txtIncome.text);
            // The purchase fills the first red packet, and the game goes on to the second with the server.
            TestGame.RunUntil(() => PlayerDataManager.Instance.RedPacketInfo.sku_id == 2);
            // The purchase adds freeMoney progress: one point fills packet 1 and the rest carries
            // to packet 2. For example, freeMoney 10 leaves 9, while the server gains freeMoney
            // tickets.
            Assert.Equal(freeMoney - 1, PlayerDataManager.Instance.RedPacketInfo.current_progress);
            Assert.Equal(tickets + freeMoney, TestGame.Server.FindUser(deviceId).Tickets);
        }

        [Fact]
        public void WithTooLittleMoneyBuyingOpensTheFreeMoneyPopupAndChargesNothing()
        {
            SetUp("0");
            Host.Click("btnBuyFan");
            // With zero money the purchase charges nothing and keeps level 11, opening the
            // free-money popup instead.
            Assert.Equal(0, Money);
            Assert.Equal(11, Item.mLevel);
            TestGame.RunUntil(() => TestGame.Page<Support>() != null);
            Support popup = TestGame.Page<Support>();
            Assert.StartsWith("获得免费金币", popup.tipText.text);
            popup.Close();
            TestGame.Frames(1);
        }

        [Fact]
        public void HoldingTheBuyButtonBuysAgainFasterUntilReleased()
        {
            UIMain page = SetUp("1000000000");
            BuyFanBtn button = page.btnBuyFan.GetComponent<BuyFanBtn>();
            // Holding the button repeats the buy. After 40 frames there is one buy, and after 20
            // more the second. Once released, 60 frames buy nothing more.
            button.OnPointerDown(new PointerEventData(null));
            TestGame.Frames(40);
            Assert.Equal(12, Item.mLevel);
            // The second buy comes 0.8 s after the first.
            TestGame.Frames(20);
            Assert.Equal(13, Item.mLevel);
            button.OnPointerUp(new PointerEventData(null));
            TestGame.Frames(60);
            Assert.Equal(13, Item.mLevel);
        }

        /// <summary>
        /// Amounts below ten thousand show as they are. Larger ones are scaled into units with up
        /// to two decimals, for example 12000 as 1.2 of the ten-thousand unit and 123456789012 as
        /// 1.23a.
        /// </summary>
        [Theory]
        [InlineData("9999", "9999")]
        [InlineData("12000", "1.2万")]
        [InlineData("105000000", "1.05亿")]
        [InlineData("123456789012", "1.23a")]
        [InlineData("1" + "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000", "1aa")]
        public void LargeSumsAreShownInUnits(string money, string shown)
        {
            UIMain page = SetUp(money);
            // The money-change event makes the page redraw its money text at once, without waiting
            // for a tick.
            Peach.PublishEvent("event_money_change");
            Assert.Equal(shown, page.txtMoney.text);
        }

        [Fact]
        public void DoubleIncomeIsFreeFirstThenByVideoAndEndsAfterItsTime()
        {
            UIMain page = SetUp("0");
            StarData.FreeDouble.Value = true;
            Host.Click("btnDouble");
            // The free double uses up the free flag, locks the button, shows the mark and doubles
            // the next tick.
            Assert.False(StarData.FreeDouble.Value);
            Assert.False(page.btnDouble.interactable);
            Assert.True(page.doubleMark.activeSelf);
            Assert.Equal(2 * Income, NextTick());

            // 300 seconds at 30 frames a second, plus two frames, lets the double time end, after
            // which the income is single again.
            TestGame.Frames(300 * 30 + 2);
            Assert.True(page.btnDouble.interactable);
            Assert.False(page.doubleMark.activeSelf);
            Assert.Equal(Income, NextTick());

            // LastRvTime is zeroed so this video press is not held back by an earlier video's
            // time.
            RewardVideoData.LastRvTime.Value = 0;
            Host.Click("btnDouble");
            TestGame.RunUntil(() => !page.btnDouble.interactable);
            Assert.Equal(2 * Income, NextTick());
            // Ends the doubling so it does not carry into later tests.
            Peach.PublishEvent("event_double_off");
        }

        [Fact]
        public void AFailedVideoLeavesTheIncomeSingle()
        {
            UIMain page = SetUp("0");
            StarData.FreeDouble.Value = false;
            RewardVideoData.LastRvTime.Value = 0;
            // With Fill false the video fails. Fill is restored in finally, since it is static and
            // shared with later tests.
            AdsController.Fill = false;
            try
            {
                Host.Click("btnDouble");
                TestGame.Frames(2);
            }
            finally
            {
                AdsController.Fill = true;
            }
            Assert.True(page.btnDouble.interactable);
            Assert.Equal(Income, NextTick());
            // The toast that tells of the failure closes itself.
            TestGame.Frames(46);
        }

        [Fact]
        public void AStarGiftRaisesTheStreamersIncomeWhileItsBuffRuns()
        {
            UIMain page = SetUp("0");
            BigInteger revenue = BigInteger.Parse(RoleInfoManager.Instance.GetCurRoleInfo().Revenue);
            UIBuffItem buffItem = page.transform.Find("UIBuff").GetComponent<UIBuff>().uIBuffItems[0];
            RewardItem[] ring = page.transform.Find("UIReward").GetComponent<UIReward>()._rewardItems;

            // Gift 1001 (荧光棒): +1 x revenue for 60 s.
            StarGiftSystem.Instance.Data.GetStarGiftEntity(Star).GetElement(1001).cdEndTime = 0;
            StarGiftSystem.Instance.GiveStarGift(1001);
            // Gift 1001 adds one times the revenue, doubling it while the buff runs and showing
            // the buff item and a ring row.
            Assert.Equal(2 * revenue, BigInteger.Parse(RoleInfoManager.Instance.GetCurRoleInfo().Revenue));
            Assert.True(buffItem.gameObject.activeSelf);
            RewardItem shown = System.Array.Find(ring, item => item.txtReward.text == "送出荧光棒");
            Assert.NotNull(shown);

            // 62 seconds covers the 60-second buff with a margin, after which the revenue and buff
            // item are back.
            TestGame.Frames(62 * 30);
            Assert.Equal(revenue, BigInteger.Parse(RoleInfoManager.Instance.GetCurRoleInfo().Revenue));
            Assert.False(buffItem.gameObject.activeSelf);
            // Its row of the ring has counted to the end and is blank.
            Assert.Equal("", shown.txtCount.text);
        }

        [Fact]
        public void TwoStarGiftsInARowEachTakeARowOfTheRing()
        {
            UIMain page = SetUp("0");
            // The ring has been filled at its start.
            TestGame.Frames(1);
            RewardItem[] ring = page.transform.Find("UIReward").GetComponent<UIReward>()._rewardItems;
            // Every ring row is hidden, so each gift must fill a row of its own to be found.
            foreach (RewardItem item in ring)
            {
                item.Hide();
            }

            Peach.PublishEvent("event_give_star_award", 1001, false);
            Peach.PublishEvent("event_give_star_award", 1002, false);
            TestGame.Frames(90);
            Assert.Contains(ring, item => item.txtReward.text == "送出荧光棒");
            Assert.Contains(ring, item => item.txtReward.text == "送出小心心");
            // Called again so the gifts' buffs do not reach later tests.
            TestGame.SteadyIncome();
        }
    }
}
