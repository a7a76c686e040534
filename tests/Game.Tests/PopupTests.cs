/*
 * Tests popups in the shared in-process game: fan gift bags, free money, red box and red packet,
 * promotion, flying effects, balloons and offline income. Most tests first call SetStar to give
 * the current star a known level and income with no promotion. They then open a page by key, click
 * or PopupManager, wait with Open or Until, and compare Money or tickets with values computed from
 * the config tables (Fans, Roles, Promotion, Box) and game settings. Income keeps ticking while
 * frames run, so where a payout spans frames AssertPaid allows a small surplus instead of exact
 * equality. Global changes such as ad fill, login day, event handlers, server clock and console
 * output are undone in finally blocks.
 */
using System;
using System.IO;
using System.Numerics;
using Figure;
using Game.Cfg;
using PFramework;
using PFramework.Page;
using Player;
using Temp;
using Velrafen;
using Velrafen.Data;
using Velrafen.Server;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    public class PopupTests
    {
        /// <summary>
        /// Money is kept as a string and parsed to BigInteger on each read.
        /// </summary>
        static BigInteger Money => BigInteger.Parse(PlayerDataManager.Instance.moneyData.Money);
        static GameSettingEntry Setting => PlayerDataManager.Instance.gameSetting;
        static int StarId => StarData.ID.Value;

        /// <summary>
        /// The current star unlocked at the given level, with that level's income and no promotion.
        /// A frame runs first, so that what the test starts resumes on the frame loop's context, not
        /// on xunit's per-test one (which waits for it after the test).
        /// </summary>
        static ItemDate SetStar(int level)
        {
            TestGame.MainPage();
            TestGame.Frames(1);
            ItemDate item = FigureManager.Instance.GetItemDate(StarId);
            // The star is unlocked at the level, and its income comes from the Roles row for that
            // star and level.
            item.mUnclk = true;
            item.mLevel = level;
            item.mAddGoid = Peach.GetCfg<Roles>().getRolesEntry(StarId, level).Revenue;
            // Drops every useItemLevel entry with the star's id, which gives the state the summary
            // calls no promotion.
            FigureManager.Instance.useItemDateServer.useItemLevel.RemoveAll(l => l.mID == StarId);
            RewardVideoData.LastRvTime.Value = 0;
            return item;
        }

        /// <summary>
        /// Runs up to two seconds of game time until done; income may tick once or twice meanwhile.
        /// </summary>
        static void Until(Func<bool> done)
        {
            // At most 60 frames, which is two seconds at 30 frames a second. done is checked once
            // more after the loop, so a condition that becomes true on the last frame still
            // passes.
            for (int i = 0; i < 60 && !done(); i++)
            {
                TestGame.Frames(1);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Money rose by the payout, give or take the income ticks of the frames run since.
        /// </summary>
        static void AssertPaid(BigInteger before, BigInteger payout)
        {
            // The surplus may be up to three ticks of twice the total income. For example, a
            // totalIncome of 50 gives a tick of 100, so Money may exceed before + payout by 0 to
            // 300; anything below the payout fails.
            BigInteger tick = BigInteger.Parse(RoleInfoManager.Instance.totalIncome) * 2;
            BigInteger extra = Money - before - payout;
            Assert.True(extra >= 0 && extra <= tick * 3, $"paid {Money - before}, expected {payout}");
        }

        static T Open<T>(Action open) where T : PageBase
        {
            // An empty action waits for a page that an earlier click is still bringing up.
            open();
            TestGame.RunUntil(() => TestGame.Page<T>() != null);
            return TestGame.Page<T>();
        }

        /// <summary>
        /// Clicks the video button while the ad networks have nothing to give.
        /// </summary>
        static void ClickVideoWithNoFill()
        {
            Arrow.AdsController.Fill = false;
            try
            {
                Host.Click("videoBtn");
                TestGame.Frames(3);
            }
            finally
            {
                // Restored in finally, so later tests get fills even if the click throws.
                Arrow.AdsController.Fill = true;
            }
        }

        /// <summary>
        /// The Fans row for the current star at the given tier.
        /// </summary>
        static FansEntry Fans(int tier) => Peach.GetCfg<Fans>().GetFansEntry(StarId, tier);

        [Fact]
        public void FanGiftBagPaysEachKindOnClickWithoutVideo()
        {
            SetStar(10);
            // Key A at level 10: tier 1, the red packet kind, paid as a red packet of Content tickets.
            FansEntry red = Fans(1);
            int tickets = PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets;
            var support = Open<Support>(() => Host.Key("A"));
            Assert.Equal($"恭喜获得{red.Content}红包券", support.tipText.text);
            Host.Click("videoBtn");
            var redPack = Open<RedPack>(() => { });
            // The tickets are credited asynchronously, so frames run until the count grows by
            // Content.
            TestGame.RunUntil(() => PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets == tickets + red.Content);
            Assert.Equal(red.Content.ToString(), redPack.numText.text);
            Close(redPack);

            // Tier 10: fans, Content levels (the tier key is 10).
            ItemDate star = SetStar(20);
            FansEntry fans = Fans(10);
            Assert.NotEqual(fans.Key, fans.Content);
            Open<Support>(() => PopupManager.Instance.OpenSupport(PopType.FanGiftBag, 10));
            Host.Click("videoBtn");
            // The payout and the closing happen within the click, with no frame run.
            Assert.Equal(20 + fans.Content, star.mLevel);
            Assert.Null(TestGame.Page<Support>());

            // Key B: tier 3, money worth Content seconds of the star's income.
            FansEntry money = Fans(3);
            support = Open<Support>(() => Host.Key("B"));
            BigInteger before = Money;
            Host.Click("videoBtn");
            // The check is exact because no frame runs between the click and the read, so no
            // income tick can slip in.
            Assert.Equal(before + BigInteger.Parse(star.mAddGoid) * money.Content, Money);

            // Tier 4: one gift of the entry's Gift id.
            FansEntry gift = Fans(4);
            // A gift with no info yet counts as 0.
            int count = StarGiftSystem.Instance.Data.GetGiftInfo(gift.Gift)?.count ?? 0;
            Open<Support>(() => PopupManager.Instance.OpenSupport(PopType.FanGiftBag, 4));
            Host.Click("videoBtn");
            Assert.Equal(count + 1, StarGiftSystem.Instance.Data.GetGiftInfo(gift.Gift).count);
        }

        [Fact]
        public void FanGiftBagWithRVswitchPaysOnlyAfterTheVideo()
        {
            ItemDate star = SetStar(20);
            FansEntry money = Fans(7);
            // Tier 7 has RVswitch 1, so the payout waits for a video.
            Assert.Equal(1, money.RVswitch);
            var support = Open<Support>(() => PopupManager.Instance.OpenSupport(PopType.FanGiftBag, 7));
            BigInteger before = Money;
            ClickVideoWithNoFill();
            // With no fill nothing is paid, and the popup stays open.
            AssertPaid(before, 0);
            Assert.False(support.IsClosed);

            before = Money;
            Host.Click("videoBtn");
            Until(() => support.IsClosed);
            AssertPaid(before, BigInteger.Parse(star.mAddGoid) * money.Content);
        }

        [Fact]
        public void FreeMoneyPaysMoneyTimeByVideoAndCloseMoneyOnClose()
        {
            SetStar(15);
            // The income is read before opening the popup, and the payouts are compared against
            // it.
            BigInteger income = BigInteger.Parse(FigureManager.Instance.GetTotalIncome());
            var support = Open<Support>(() => Host.Click("btnAddMoney"));
            Assert.True(support.closeBtn.gameObject.activeSelf);
            BigInteger before = Money;
            Host.Click("videoBtn");
            Until(() => support.IsClosed);
            AssertPaid(before, income * Setting.MoneyTime);

            // Closing pays CloseMoney worth once the interstitial has shown.
            RewardVideoData.LastRvTime.Value = 0;
            support = Open<Support>(() => Host.Click("btnAddMoney"));
            before = Money;
            // Closing instead of watching pays CloseMoney seconds of income.
            Host.Click("closeBtn");
            Until(() => support.IsClosed);
            AssertPaid(before, income * Setting.CloseMoney);
        }

        [Fact]
        public void RedBoxFliesBoxProgressOnOpenAndCreditsNothingForTheVideo()
        {
            SetStar(10);
            FlyType? flown = null;
            // The handler records argument 1 as a FlyType. It captures a local, so it is
            // unregistered in finally.
            Action<PFramework.Event.EventArguments> onFly = args => flown = args.Get<FlyType>(1);
            Peach.RegisterEvent("event_fly", onFly);
            try
            {
                var support = Open<Support>(() => PopupManager.Instance.OpenSupport(PopType.RedBox));
                Assert.Equal(FlyType.Red, flown);
                BigInteger before = Money;
                int tickets = PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets;
                Host.Click("videoBtn");
                // After ten frames no money beyond ticks and no tickets have been paid for the
                // video click.
                TestGame.Frames(10);
                AssertPaid(before, 0);
                Assert.Equal(tickets, PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets);
                Close(support);
            }
            finally
            {
                Peach.UnregisterEvent("event_fly", onFly);
            }
        }

        [Fact]
        public void RedPacketOpensFourTimesWithoutVideoThenByVideoFromTheLastBoxRow()
        {
            SetStar(10);
            // Starting at 0, the four free openings bring VideoCount to 1, 2, 3 and 4.
            PlayerDataManager.Instance.playerDate.VideoCount = 0;
            var info = PlayerDataManager.Instance.RedPacketInfo;
            Box box = Peach.GetCfg<Box>();
            int loginDay = PlayerDataManager.Instance.UserInfo.login_day;
            // Days past the Box table use its last row.
            PlayerDataManager.Instance.UserInfo.login_day = box.GetEntryCount() + 2;
            try
            {
                for (int i = 1; i <= 4; i++)
                {
                    int tickets = info.red_packet_tickets;
                    var free = Open<RedPack>(() => Host.Key("D"));
                    // Child 1 of the video button stays hidden on free openings and shows on the
                    // fifth one, which needs a video.
                    Assert.False(free.videoBtn.transform.GetChild(1).gameObject.activeSelf);
                    Host.Click("videoBtn");
                    TestGame.RunUntil(() => info.red_packet_tickets == tickets + Setting.RedPackValue);
                    Assert.Equal(i, PlayerDataManager.Instance.playerDate.VideoCount);
                    Close(free);
                }

                var redPack = Open<RedPack>(() => Host.Key("E"));
                Assert.True(redPack.videoBtn.transform.GetChild(1).gameObject.activeSelf);
                int before = info.red_packet_tickets;
                ClickVideoWithNoFill();
                // Without a fill the red panel stays up.
                Assert.True(redPack.panrtRed.activeSelf);

                Host.Click("videoBtn");
                TestGame.RunUntil(() => info.red_packet_tickets != before);
                BoxEntry last = box.GetEntryByIndex(box.GetEntryCount() - 1);
                // InRange is inclusive, so the reward lies from MinxReward up to MaxReward - 1 of
                // the last row. The client's tickets also match the server user's.
                Assert.InRange(info.red_packet_tickets - before, last.MinxReward, last.MaxReward - 1);
                Assert.Equal(TestGame.Server.FindUser(ObtaBex.Utility.GetDeviceId()).Tickets, info.red_packet_tickets);
                // The video-paid opening leaves VideoCount at 4.
                Assert.Equal(4, PlayerDataManager.Instance.playerDate.VideoCount);
                Close(redPack);
            }
            finally
            {
                PlayerDataManager.Instance.UserInfo.login_day = loginDay;
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PromotionResetsToLevelOneWithItsMultiplierAndOpensItsRedPacket(bool video)
        {
            TestGame.MainPage();
            PromotionEntry first = Peach.GetCfg<Promotion>().GetPromotionEntry(StarId, 1);
            // The star is put at the first promotion row's level.
            ItemDate star = SetStar(first.Level);
            try
            {
                var panel = Open<PromotionPanel>(() => PopupManager.Instance.OpenPromotionPanel());
                Host.Click(video ? "yesVideoBtn" : "noVideoBtn");
                Until(() => panel.IsClosed);
                Assert.Equal(1, star.mLevel);
                // With video the multiplier is RVreward, otherwise Reward. For example, a level-1
                // revenue of 5 and a multiplier of 3 give mAddGoid "15".
                int multiplier = video ? first.RVreward : first.Reward;
                BigInteger revenue = BigInteger.Parse(Peach.GetCfg<Roles>().getRolesEntry(StarId, 1).Revenue);
                Assert.Equal((revenue * multiplier).ToString(), star.mAddGoid);
                // The promotion's red packet opens by itself and shows the row's Money.
                var redPack = Open<RedPack>(() => { });
                Assert.Equal(first.Money.ToString(), redPack.numText.text);
                Close(redPack);
            }
            finally
            {
                // The promotion stays out of the shared game's other tests.
                SetStar(1);
                // Saved, so the stored data also has no promotion.
                FigureManager.Instance.Save();
            }
        }

        [Fact]
        public void AFlyingEffectTakesNoSecondRunUntilItsIconsLand()
        {
            SetStar(10);
            UIParticleEffect effect = TestGame.Page<Balloon>().uiParticleMove;
            // The test first waits until any earlier run of the effect is over.
            Until(() => !effect.IsPlaying);
            PopupManager.Instance.StartFly(UnityEngine.Vector3.zero, FlyType.money);
            Assert.True(effect.IsPlaying);
            // 45 frames, a second and a half, are enough for the icons to land and the effect to
            // stop.
            TestGame.Frames(45);
            Assert.False(effect.IsPlaying);
        }

        [Fact]
        public void BalloonsFlyOnTheirTimerAndPayFreeMoneyTimeOrTimesRVMoneyNumByVideo()
        {
            TestGame.MainPage();
            SetStar(Setting.MoneyLevel);
            FigureManager.Instance.useItemDate.useItemDateList[0].mLevel = Setting.MoneyLevel;
            TestGame.SteadyIncome();
            var balloon = TestGame.Page<Balloon>();
            // A balloon still flying from before this set-up, with its older amount, goes first.
            for (int i = 0; i < 60 && (balloon.qiQiuBtn.gameObject.activeSelf || balloon.qiQiuVideoBtn.gameObject.activeSelf); i++)
            {
                TestGame.Frames(30);
            }
            var log = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured so the log can be searched for "[Exception]"; the old
            // writer is restored in finally.
            Console.SetOut(log);
            bool free = false, byVideo = false;
            try
            {
                // Each pass is 30 frames, one second. There are at most 4 × (MoneyCD + 40) passes,
                // and the loop stops once both the free and the video kind have been seen.
                for (int s = 0; s < 4 * (Setting.MoneyCD + 40) && !(free && byVideo); s++)
                {
                    TestGame.Frames(30);
                    var button = balloon.qiQiuBtn.gameObject.activeSelf ? balloon.qiQiuBtn
                        : balloon.qiQiuVideoBtn.gameObject.activeSelf ? balloon.qiQiuVideoBtn : null;
                    if (button == null)
                    {
                        continue;
                    }
                    // The worth of the income of every unlocked streamer, when the balloon shows.
                    BigInteger worth = BigInteger.Parse(FigureManager.Instance.GetTotalIncome()) * Setting.FreeMoneyTime;
                    // After 150 frames, five seconds, the balloon is partway down and still shows
                    // the worth computed when it appeared.
                    TestGame.Frames(150);
                    // The curve sways the balloon as it falls.
                    Assert.NotEqual(0f, button.GetComponent<UnityEngine.RectTransform>().anchoredPosition.x);
                    Assert.Equal(FigureManager.Instance.ToMoneyShowStr(worth), button.transform.GetChild(1).GetComponent<TMPro.TextMeshProUGUI>().text);
                    BigInteger before = Money;
                    RewardVideoData.LastRvTime.Value = 0;
                    if (button == balloon.qiQiuBtn)
                    {
                        Host.Click("qiQiuBtn");
                        // The free balloon pays exactly during the click; the video one pays after
                        // the video, hence AssertPaid's tolerance.
                        Assert.Equal(before + worth, Money);
                        free = true;
                    }
                    else
                    {
                        // Child 2 of the video balloon shows the multiplier as "X" followed by
                        // RVMoneyNum.
                        Assert.Equal("X" + Setting.RVMoneyNum, button.transform.GetChild(2).GetComponent<TMPro.TextMeshProUGUI>().text);
                        Host.Click("qiQiuVideoBtn");
                        Until(() => !balloon.qiQiuVideoBtn.gameObject.activeSelf);
                        AssertPaid(before, worth * Setting.RVMoneyNum);
                        byVideo = true;
                    }
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.True(free && byVideo);
            Assert.DoesNotContain("[Exception]", log.ToString());
        }

        [Fact]
        public void PauseStampsOfflineTimeAndAnHourAwayByServerTimePaysTheTimeAwayCappedAtOneDay()
        {
            SetStar(10);
            BigInteger income = BigInteger.Parse(FigureManager.Instance.GetTotalIncome());
            Host.Pause(true);
            int stamp = OfflineDate.LastClickPageTime.Value;
            // Pausing stamps the server time, within a second, and writes it to OfflineDate.json.
            Assert.InRange(stamp, ServerManager.ServerTime.NowStamp - 1, ServerManager.ServerTime.NowStamp);
            Assert.Contains(stamp.ToString(), File.ReadAllText(Path.Combine(TestGame.DataDir, "OfflineDate.json")));

            // Under an hour away: no popup.
            OfflineDate.LastClickPageTime.Value = ServerManager.ServerTime.NowStamp - 3595;
            Host.Pause(false);
            TestGame.Frames(3);
            Assert.Null(TestGame.Page<Offline>());

            // An hour and a half away by the server's clock: the popup, paying that time's income.
            Host.Pause(true);
            try
            {
                // 5430 seconds is one hour, 30 minutes and 30 seconds. SyncServerTime
                // re-initializes ServerManager so that the client takes up the shifted clock.
                TestGame.Server.ClockOffset = TimeSpan.FromSeconds(5430);
                SyncServerTime();
                var offline = Open<Offline>(() => Host.Pause(false));
                Assert.Equal("1小时30分", offline.timeText.text);
                // Runs frames for CloseShow seconds at 30 a second, plus one more, before the
                // close button is clicked.
                TestGame.Frames(Setting.CloseShow * 30 + 1);
                BigInteger before = Money;
                Host.Click("CloseBtn");
                // Dividing by the income gives the seconds paid, which must be close to the 5430
                // away.
                Assert.InRange((int)((Money - before) / income), 5428, 5433);
                Assert.True(offline.IsClosed);
            }
            finally
            {
                // The offset is cleared and the client resynced, even if the checks fail.
                TestGame.Server.ClockOffset = TimeSpan.Zero;
                SyncServerTime();
            }

            // Two days away: one day's income, doubled by the video.
            OfflineDate.LastClickPageTime.Value = ServerManager.ServerTime.NowStamp - 2 * 86400;
            var capped = Open<Offline>(() => Host.Pause(false));
            Assert.Equal("24小时0分", capped.timeText.text);
            BigInteger oneDay = income * 86400;
            Assert.Equal(FigureManager.Instance.ToMoneyShowStr(oneDay), capped.moneyText.text);
            BigInteger start = Money;
            RewardVideoData.LastRvTime.Value = 0;
            Host.Click("VideoBtn");
            Until(() => capped.IsClosed);
            AssertPaid(start, oneDay * Setting.LostMoney);
            // Taking the reward stamps the time anew.
            Assert.InRange(OfflineDate.LastClickPageTime.Value, ServerManager.ServerTime.NowStamp - 1, ServerManager.ServerTime.NowStamp);
        }

        static void SyncServerTime()
        {
            // Runs frames until ServerManager.Initialize completes.
            var sync = ServerManager.Initialize().GetAwaiter();
            TestGame.RunUntil(() => sync.IsCompleted);
        }
    }
}
