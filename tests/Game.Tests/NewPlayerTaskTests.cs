/*
 * Tests the new-player task feature in two ways. The first test drives the shared in-process
 * game's pages and checks the task system's finished count, award flag and progress value
 * directly. The other two tests start a separate player on a fresh data dir, feed it a command
 * script and split its output on "> screen" to inspect each screen dump. NewPlayer prepares that
 * data dir: it writes a new device id and moves the matching server-side user back in time. The
 * first test restores its pages in finally so that later tests start from the main page.
 */
using System;
using System.IO;
using System.Linq;
using Player;
using Temp;
using Velrafen;
using Velrafen.Data;
using Xunit;

namespace Game.Tests
{
    public class NewPlayerTaskTests
    {
        [Fact]
        public void DayOneTaskCountsItsEventAndPaysOnceWhileALaterDayStaysLocked()
        {
            TestGame.MainPage();
            // The game's frame loop as this thread's context, so that the game's async work goes
            // on in its frames (xunit would wait for it after the test otherwise).
            TestGame.Frames(1);
            var system = NewPlayerTaskSystem.Instance;
            // Day 1's task 103 has its counter and award flag cleared, so it starts unfinished and
            // unpaid whatever earlier tests did to it.
            var task = system.TaskData.GetNewPlayerTaskEntity(1).elements.First(element => element.taskId == 103);
            task.finishedCount = 0;
            task.hasGetAward = false;
            // Progress starts 5 below 200, so the award of 10 would pass 200 and the assertion
            // shows it stopping there.
            NewPlayerTaskData.Progress.Value = 195;
            try
            {
                // Clicks the gift entry, waits for the task page, selects the first day and
                // returns the visible row with the box task's description. It is called again
                // later to get the row for the award step.
                Func<UINewPlayerTaskElementItem> open = () =>
                {
                    Host.Click("btnGift/RootGo/BtnEntry");
                    TestGame.RunUntil(() => TestGame.Page<UINewPlayerTask>() != null);
                    Host.Click("DayItems0/BtnSelect");
                    return TestGame.Page<UINewPlayerTask>().Elementitems.First(item => item.gameObject.activeSelf && item.TxtDesc.text == "开启1次红包宝箱");
                };
                // The row's go button opens the box, which counts as the main page's box button does.
                open().BtnGoto.onClick.Invoke();
                // The counter rose during the Invoke itself, before any frame ran.
                Assert.Equal(1, task.finishedCount);
                // The opened box brings up a RedPack page, which is closed so that the main page's
                // box button can be clicked.
                TestGame.RunUntil(() => TestGame.Page<RedPack>() != null);
                TestGame.Page<RedPack>().Close();
                // Cleared again, so the next assertion shows that the btnBox click alone counts
                // one.
                task.finishedCount = 0;
                Host.Click("btnBox");
                Assert.Equal(1, task.finishedCount);

                var row = open();
                var page = TestGame.Page<UINewPlayerTask>();
                RewardVideoData.LastRvTime.Value = 0;
                row.BtnGetAward.onClick.Invoke();
                // The award arrives asynchronously, so frames run until the flag is set.
                TestGame.RunUntil(() => task.hasGetAward);
                // 195 + 10, up to the 200 of the red packet.
                Assert.Equal(200, NewPlayerTaskData.Progress.Value);
                Assert.Equal("200/200", page.TxtRedPacketProgress.text);
                // Once paid, the row's award button is hidden.
                Assert.False(row.BtnGetAward.gameObject.activeSelf);

                NewPlayerTaskData.Progress.Value = 0;
                // A second GetAward for the same day and task leaves progress at 0, because the
                // task pays only once.
                system.GetAward(1, 103);
                Assert.Equal(0, NewPlayerTaskData.Progress.Value);

                // Day items are 0-based, so for current day 1 the later day is 2, its entity is
                // null, and the click goes to DayItems1; the first day stays selected.
                int later = system.CurrentDay + 1;
                Assert.Null(system.TaskData.GetNewPlayerTaskEntity(later));
                Host.Click($"DayItems{later - 1}/BtnSelect");
                Assert.False(page.DayItems[later - 1].SelectedGo.activeSelf);
                Assert.True(page.DayItems[0].SelectedGo.activeSelf);
            }
            finally
            {
                // Closes the task page and every RedPack page, however many are stacked, then runs
                // a frame so the closing is done before the next test.
                TestGame.Page<UINewPlayerTask>()?.Close();
                while (TestGame.Page<RedPack>() != null)
                {
                    TestGame.Page<RedPack>().Close();
                }
                TestGame.Frames(1);
            }
        }

        /// <summary>
        /// A new player whose first login was the given days ago and who logs in on day loginDay.
        /// </summary>
        static string NewPlayer(int daysAgo, int loginDay)
        {
            string dir = TestGame.NewDataDir(true);
            string id = Guid.NewGuid().ToString("N");
            // A fresh id makes the player a new user on the server.
            File.WriteAllText(Path.Combine(dir, "device_id.txt"), id);
            // ObtaBex.Utility.GetDeviceId off Android.
            TestGame.Server.EditUser(id + "nasa18", user =>
            {
                // Each day is 86400 seconds, so daysAgo 9 moves the first login back 777600
                // seconds.
                user.FirstLogin -= daysAgo * 86400;
                // One below loginDay, so that, as the summary says, the coming login falls on day
                // loginDay.
                user.LoginDays = loginDay - 1;
            });
            return dir;
        }

        [Fact]
        public void SecondLoginDayUnlocksDayTwoAndDayOneShowsOnlyItsOwnTasks()
        {
            // Three screens are taken: after opening on day 2, after selecting the third day, and
            // after selecting the first day.
            string output = TestGame.RunPlayer(NewPlayer(1, 2), TestGame.StartCommands + "click btnGift/RootGo/BtnEntry;wait 1;screen;"
                + "click DayItems2/BtnSelect;screen;click DayItems0/BtnSelect;screen");
            // The text before the first "> screen" lands in screens[0], so the three dumps are
            // screens[1] to screens[3].
            string[] screens = output.Split("> screen");

            Assert.Contains("TxtDay2 \"第2天\"", screens[1]);
            Assert.Contains("领取1次粉丝礼包", screens[1]);
            // Elementitems3 shows on day 2 but not on day 1, so day 2 has at least four rows and
            // day 1 has fewer.
            Assert.Contains("Elementitems3", screens[1]);
            // Day 3 is not reached yet.
            Assert.Contains("TxtDay2 \"第2天\"", screens[2]);

            Assert.Contains("TxtDay2 \"第1天\"", screens[3]);
            Assert.Contains("使用1次双倍收益", screens[3]);
            Assert.DoesNotContain("Elementitems3", screens[3]);
            Assert.DoesNotContain("开启2次红包宝箱", screens[3]);
        }

        [Fact]
        public void EntryIsGoneOnceTheNinthDayIsOver()
        {
            // First login nine days ago, logging in on day 10.
            string dir = NewPlayer(9, 10);
            string output = TestGame.RunPlayer(dir, TestGame.StartCommands + "screen");
            string screen = output.Split("> screen")[1];
            // The other main-page text shows, so the page did load while the new-player entry is
            // absent.
            Assert.Contains("打赏礼物", screen);
            Assert.DoesNotContain("新手任务", screen);
        }
    }
}
