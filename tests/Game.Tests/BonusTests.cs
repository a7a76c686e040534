/*
 * Runs the bonus feature end to end against TestGame.Server. Each test edits this device's server
 * user, resets the game's cached bonus state, clicks through the bonus entry and page, then
 * asserts on both the server record and the UI. SetUpYesterdaysBonus has to run before OpenBonus
 * so that BonusSystem already holds freshly fetched info. Tests that change shared state restore
 * it in finally blocks: streamer unlocks, the server URL, the server log hook and console output.
 * Later tests therefore see the game as it was.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Figure;
using GameServerStandIn;
using PFramework;
using PFramework.Page;
using Player;
using Velrafen;
using Velrafen.Server;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    public class BonusTests
    {
        /// <summary>
        /// Read on each use, so it always reflects the id the game holds at that moment.
        /// </summary>
        static string DeviceId => ObtaBex.Utility.GetDeviceId();

        /// <summary>
        /// Looked up again on each access, so an assert placed after a RunUntil sees the server's
        /// current record for this device.
        /// </summary>
        static ServerUser User => TestGame.Server.FindUser(DeviceId);

        /// <summary>
        /// The date part of the server's clock, so qualification and withdraw days are compared
        /// against the server's day rather than the machine's.
        /// </summary>
        static DateTime Today => TestGame.Server.Now.Date;

        static void Start()
        {
            TestGame.MainPage();
            // A frame first, so the game's async code runs on the frame loop and not on xunit's context.
            TestGame.Frames(1);
        }

        /// <summary>
        /// This player qualified yesterday, bound or not; the game's bonus info loaded again from the server.
        /// </summary>
        static void SetUpYesterdaysBonus(bool bound, Action<ServerUser> edit = null)
        {
            Start();
            // Qualifying yesterday with no withdraw day leaves yesterday's bonus to be taken. The
            // optional edit runs last so a test can override any of these fields, for example by
            // setting BonusWithdrawDay to today.
            TestGame.Server.EditUser(DeviceId, u =>
            {
                u.IsBind = bound;
                u.QualificationDay = Today.AddDays(-1);
                u.BonusWithdrawDay = null;
                edit?.Invoke(u);
            });
            // The game's own bind flag is set to match the server: 1 when bound, 0 when not.
            PlayerDataManager.Instance.UserInfo.account_type = bound ? 1 : 0;
            // Drops the cached bonus info so that the GetInfo call below fetches the edited
            // record.
            BonusSystem.Instance.ClearCache();
            // Toasts still open from before would be reused (and closed) under this test's messages.
            Close(PageManager.Instance.OpenPages.OfType<UIToastPopup>().ToArray());
            // The task is polled through its awaiter while frames run. Blocking on it would stall
            // the frame loop that the game's continuations run on.
            var info = BonusSystem.Instance.GetInfo().GetAwaiter();
            TestGame.RunUntil(() => info.IsCompleted);
        }

        static UIBonus OpenBonus()
        {
            Host.Click("BonusEntry/BtnEntry");
            // Waits until the page exists and its loaded prefab is active, because the page object
            // can appear before its content does.
            TestGame.RunUntil(() => TestGame.Page<UIBonus>() != null && TestGame.Page<UIBonus>().loadedGo.activeSelf);
            return TestGame.Page<UIBonus>();
        }

        [Fact]
        public void AfterAVideoUnlockingTheLastStreamerTakesTheQualification()
        {
            Start();
            TestGame.Server.EditUser(DeviceId, u => u.QualificationDay = null);
            BonusSystem.Instance.BonusInfo.has_get_qualification = 0;
            var streamers = FigureManager.Instance.useItemDate.useItemDateList;
            // The unlock flags are saved first and put back in finally, since this test rewrites
            // the shared streamer list.
            bool[] unlocked = streamers.Select(s => s.mUnclk).ToArray();
            try
            {
                // Every streamer except the last is unlocked, so unlocking the last one is the
                // only step left.
                streamers.ForEach(s => s.mUnclk = s != streamers.Last());
                // The reward-video event on its own grants nothing: half a second later the server
                // still has no qualification day.
                Peach.PublishEvent("event_rewrd_video");
                Host.Wait(0.5f);
                Assert.Null(User.QualificationDay);

                FigureManager.Instance.ItemUnlock(streamers.Last().mId);
                // With a video counted, unlocking the last streamer qualifies the player for
                // today, both on the server and in the game's bonus info.
                TestGame.RunUntil(() => User.QualificationDay == Today && BonusSystem.Instance.BonusInfo.HasGetQualification);
            }
            finally
            {
                for (int i = 0; i < streamers.Count; i++)
                {
                    streamers[i].mUnclk = unlocked[i];
                }
                // Saving persists the restored flags, so later tests start with the original
                // unlocks.
                FigureManager.Instance.Save();
                Close(TestGame.Page<Temp.RedPack>());
            }
        }

        [Fact]
        public void WithoutAVideoUnlockingTheLastStreamerTakesNoQualification()
        {
            // A separate player run gets a fresh data directory and a random device id, so its
            // user has watched no video.
            string dataDir = TestGame.NewDataDir(true);
            string deviceId = Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(dataDir, "device_id.txt"), deviceId);
            // Builds ten streamers with ids 100010 to 100100 in steps of 10. Only i = 1 (id
            // 100010) is locked, so a single unlock completes the list.
            var all = Enumerable.Range(1, 10).Select(i => $"{{\"mId\":{100000 + i * 10},\"mLevel\":1,\"mUnclk\":{(i > 1 ? "true" : "false")}}}");
            // The server keys this user by the device id plus the suffix as it stands. Its saved
            // data holds the list built above.
            TestGame.Server.EditUser(deviceId + "nasa18", u => u.Data = $"{{\"useItemDateServerList\":[{string.Join(",", all)}],\"useItemLevel\":[]}}");

            // Opens the streamer list and presses unlock, which can only unlock id 100010.
            TestGame.RunPlayer(dataDir, TestGame.StartCommands + "click btnStarList;wait 1;click unlockBtn;wait 2");

            var user = TestGame.Server.FindUser(deviceId + "nasa18");
            // The unlock reached the server, but the video count stays 0 and no qualification day
            // is set.
            Assert.Contains("{\"mId\":100010,\"mLevel\":1,\"mUnclk\":true}", user.Data);
            Assert.Equal(0, user.RvCount);
            Assert.Null(user.QualificationDay);
        }

        [Fact]
        public void WithoutBonusInfoTheEntryOpensThePageOnlyOnceTheInfoCame()
        {
            Start();
            int port = TestGame.FreePort();
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            // Pointing the server URL at a free local port makes the info request fail, so
            // BonusSystem is left without bonus info.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", $"http://127.0.0.1:{port}/");
            try
            {
                var info = BonusSystem.Instance.GetInfo().GetAwaiter();
                TestGame.RunUntil(() => info.IsCompleted);
                // GetResult rethrows any exception GetInfo ended with, so the failed fetch has to
                // complete without throwing for the test to go on.
                info.GetResult();
                Host.Click("BonusEntry/BtnEntry");
                // With no info, the entry click shows only the loading toast, and one second later
                // there is still no bonus page.
                TestGame.RunUntil(() => TestGame.Toast("数据获取中..."));
                Host.Wait(1);
                Assert.Null(TestGame.Page<UIBonus>());
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
            }
            // After the URL is restored, the same entry opens the page, because the info can now
            // be fetched.
            Close(OpenBonus());
        }

        [Fact]
        public void TodaysPlayersComeFiveAPageAndPagesSeenAreNotFetchedAgain()
        {
            Start();
            // Six other users qualify today. At five players a page, that makes at least two
            // pages.
            string[] others = Enumerable.Range(0, 6).Select(i => "bonus-page-" + i).ToArray();
            foreach (string other in others)
            {
                TestGame.Server.EditUser(other, u =>
                {
                    u.QualificationDay = Today;
                    u.QualificationTime = TestGame.Server.Now;
                });
            }
            int requests = 0;
            var log = TestGame.Server.Log;
            // Wraps the log hook to count requests to the today list while still forwarding every
            // line to the previous hook. Interlocked keeps the count correct if the server logs
            // from another thread.
            TestGame.Server.Log = line =>
            {
                if (line.Contains("/api/bonus/today"))
                {
                    Interlocked.Increment(ref requests);
                }
                log?.Invoke(line);
            };
            UIBonus page = null;
            try
            {
                page = OpenBonus();
                int pages = BonusSystem.Instance.BonusInfo.today_qualification.total_page;
                Assert.True(pages >= 2);
                Assert.Equal($"1/{pages}", page.TxtCurrentPage.text);
                Assert.All(page.PlayerInfoItems.Take(5), item => Assert.True(item.gameObject.activeSelf));

                Host.Click("BtnNextPage");
                // Going to page 2 and back to page 1 must cost exactly two requests: page 1 on
                // open and page 2 on next. The return to page 1 is served from what was already
                // fetched.
                TestGame.RunUntil(() => page.TxtCurrentPage.text == $"2/{pages}");
                Host.Click("BtnlastPage");
                TestGame.RunUntil(() => page.TxtCurrentPage.text == $"1/{pages}");
                Assert.Equal(2, requests);
            }
            finally
            {
                // Restores the hook and unqualifies the six users, so other tests' page counts are
                // unaffected.
                TestGame.Server.Log = log;
                foreach (string other in others)
                {
                    TestGame.Server.EditUser(other, u => u.QualificationDay = null);
                }
                Close(page);
            }
        }

        [Fact]
        public void AnUnboundAccountIsBoundAndTheWithdrawSucceeds()
        {
            SetUpYesterdaysBonus(false);
            var page = OpenBonus();
            try
            {
                Assert.True(page.BtnWithDraw.gameObject.activeSelf);
                Host.Click("BtnWithDraw");
                // One click on an unbound account first shows the bind prompt, then binds and
                // finishes the withdraw with no further click.
                TestGame.RunUntil(() => Toast("请先绑定微信"));
                TestGame.RunUntil(() => User.BonusWithdrawDay == Today && Toast("提现成功"));

                Assert.True(User.IsBind);
                Assert.True(ServerManager.IsBind);
                // The server amount is divided by 100 for display, so a stored 30 reads as 0.3
                // followed by the unit.
                Assert.Equal($"{User.BonusWithdrawAmount / 100f}元", page.TxtBonusAmount.text);
                Assert.Equal(BonusStatus.HasGet, BonusSystem.Instance.BonusInfo.BonusStatus);
                Assert.False(page.BtnWithDraw.gameObject.activeSelf);
            }
            finally
            {
                Close(page);
            }
        }

        [Fact]
        public void ARefusedWithdrawAnswersItsErrorCodeAndMessage()
        {
            // Withdrawn today already, while the game still shows the bonus as to be taken.
            SetUpYesterdaysBonus(true, u => u.BonusWithdrawDay = Today);
            // The cached status is forced to CanGet so the button is offered even though the
            // server will refuse.
            BonusSystem.Instance.BonusInfo.status = (int)BonusStatus.CanGet;
            var page = OpenBonus();
            var log = new StringWriter();
            var console = Console.Out;
            // Console output is captured because the refusal shows up only in log lines.
            Console.SetOut(log);
            try
            {
                Host.Click("BtnWithDraw");
                TestGame.RunUntil(() => log.ToString().Contains("BounsWithdraw failed"));
                Assert.True(page.BtnWithDraw.gameObject.activeSelf);
            }
            finally
            {
                Console.SetOut(console);
                Close(page);
            }

            // Server code 20202 appears in the game's log as WithdrawTooMuch. No success toast
            // appears, and the cached status stays CanGet.
            Assert.Contains("/api/bonus/withdraw: code 20202 bonus already withdrawn today", log.ToString());
            Assert.Contains($"BonusSystem BounsWithdraw failed {BonusWithdrawErrorCode.WithdrawTooMuch}", log.ToString());
            Assert.False(Toast("提现成功"));
            Assert.Equal(BonusStatus.CanGet, BonusSystem.Instance.BonusInfo.BonusStatus);
        }
    }
}
