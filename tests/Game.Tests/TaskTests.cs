/*
 * Tests daily tasks and achievements through their events, the task page and the server user's
 * ticket count. Each test picks a task from TaskSystem's lists by type and sets its counts by
 * hand. It then publishes the events that count for it, finds the row on UITask by its description
 * and claims with a rewarded video. Finally it waits until the server user's tickets rise by the
 * reward. CloseTaskPages closes the task page and every red packet page in finally, so the next
 * test starts on the main page. The last test runs the player on a prepared TaskData.json to check
 * the daily reset against the server day.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using ObtaBex;
using PFramework;
using Player;
using Temp;
using Velrafen;
using Velrafen.Data;
using Xunit;

namespace Game.Tests
{
    public class TaskTests
    {
        /// <summary>
        /// The main page, with the game's frame loop as this thread's context, so that the game's
        /// async work goes on in its frames (xunit would wait for it after the test otherwise).
        /// </summary>
        static void Start()
        {
            TestGame.MainPage();
            TestGame.Frames(1);
        }

        static TaskInfo Task(System.Collections.Generic.List<TaskInfo> list, TaskType type)
        {
            // First throws if the list has no task of that type, which fails the test.
            return list.First(task => task.taskType == type);
        }

        /// <summary>
        /// Opens UITask from its entry (on the achievement tab when asked) and gives the row showing desc.
        /// </summary>
        static UITaskItem OpenRow(string desc, bool achievement = false)
        {
            Host.Click("btnTask/BtnEntry");
            TestGame.RunUntil(() => TestGame.Page<UITask>() != null);
            if (achievement)
            {
                Host.Click("TabItems1/BtnEntry");
            }
            // The achievement tab is clicked before the rows are read, since Rows reads whatever
            // the task page is showing at that moment.
            return Rows().First(item => item.TxtDesc.text == desc);
        }

        static UITaskItem[] Rows()
        {
            var content = TestGame.Page<UITask>().ScrollRect.content;
            return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<UITaskItem>())
                .Where(item => item.gameObject.activeSelf).ToArray();
        }

        static void CloseTaskPages()
        {
            TestGame.Page<UITask>()?.Close();
            // A loop, because more than one red packet page can be open, and each pass closes the
            // one found.
            while (TestGame.Page<RedPack>() != null)
            {
                TestGame.Page<RedPack>().Close();
            }
            TestGame.Frames(1);
        }

        /// <summary>
        /// Clicks a button that shows a rewarded video, past the 5 s between videos.
        /// </summary>
        static void Video(UnityEngine.UI.Button button)
        {
            RewardVideoData.LastRvTime.Value = 0;
            button.onClick.Invoke();
        }

        /// <summary>
        /// The user is looked up again on each read, so Tickets always gives the server's current
        /// count.
        /// </summary>
        static GameServerStandIn.ServerUser User => TestGame.Server.FindUser(Utility.GetDeviceId());

        static int Tickets => User.Tickets;

        [Fact]
        public void DailyTaskCountsItsEventsAndPaysItsRewardOnceAfterTheVideo()
        {
            Start();
            var task = Task(TaskSystem.Instance.TaskData.DailyTaskInfos, TaskType.GetFreeMoney);
            // One short of the target of 3: the first event makes 2, which can't be claimed, and
            // the second makes 3, which can.
            task.finishedCount = 1;
            task.hasGetAward = false;
            try
            {
                Peach.PublishEvent("event_get_free_money");
                Assert.False(task.CanGetAward);
                Peach.PublishEvent("event_get_free_money");
                Assert.True(task.CanGetAward);

                var row = OpenRow("领取3次免费钞票");
                Assert.True(row.BtnGetAward.gameObject.activeSelf);
                Assert.False(row.BtnGoto.gameObject.activeSelf);

                int tickets = Tickets, videos = User.RvCount;
                Video(row.BtnGetAward);
                // The claim is complete once the server's ticket count has risen by 300 and its
                // video count by one.
                TestGame.RunUntil(() => Tickets == tickets + 300 && User.RvCount == videos + 1);
                Assert.True(task.hasGetAward);
                row = Rows().First(item => item.TxtDesc.text == "领取3次免费钞票");
                Assert.False(row.BtnGetAward.gameObject.activeSelf);
                Assert.True(row.HasFinishedGo.activeSelf);

                // A finished task counts no further.
                Peach.PublishEvent("event_get_free_money");
                Assert.Equal(3, task.finishedCount);
            }
            finally
            {
                CloseTaskPages();
            }
        }

        [Fact]
        public void BoxOpenedFromTheTaskPageCountsForTheBoxTask()
        {
            Start();
            var task = Task(TaskSystem.Instance.TaskData.DailyTaskInfos, TaskType.UseRedPacketBox);
            task.finishedCount = 0;
            task.hasGetAward = false;
            try
            {
                // The box task's Goto opens a red packet, and that opening alone brings the count
                // to 1.
                OpenRow("开启2次红包宝箱").BtnGoto.onClick.Invoke();
                TestGame.RunUntil(() => TestGame.Page<RedPack>() != null);
                Assert.Equal(1, task.finishedCount);
            }
            finally
            {
                CloseTaskPages();
            }
        }

        [Fact]
        public void ClaimedAchievementMovesToTheNextStepOfItsChainAndTheLastStepStaysClaimed()
        {
            Start();
            var chain = Task(TaskSystem.Instance.TaskData.AchievementTaskInfos, TaskType.GetFreeMoney);
            // Step 200 is set at 4 of 5; the event below makes it 5 of 5, and the claim pays 500.
            chain.taskId = 200;
            chain.targetCount = 5;
            chain.finishedCount = 4;
            chain.hasGetAward = false;
            try
            {
                Peach.PublishEvent("event_get_free_money");
                int tickets = Tickets;
                Video(OpenRow("累计领取5次免费钞票", true).BtnGetAward);
                TestGame.RunUntil(() => Tickets == tickets + 500);

                // Claiming moves the chain to step 201 with a target of 20 and keeps the count, so
                // the row shows 5 of 20 as 25%.
                Assert.Equal(201, chain.taskId);
                Assert.Equal(20, chain.targetCount);
                Assert.Equal(5, chain.finishedCount);
                Assert.False(chain.hasGetAward);
                Assert.Contains(Rows(),
                    item => item.TxtDesc.text == "累计领取20次免费钞票" && item.TxtCurrentProgress.text == "25%");

                // Step 202 is set at 50 of 50 as the last step; claiming it keeps the ID, marks it
                // claimed and pays 1500.
                chain.taskId = 202;
                chain.targetCount = chain.finishedCount = 50;
                tickets = Tickets;
                TaskSystem.Instance.GetAward(202, TaskTabType.Achievement);
                Assert.Equal(202, chain.taskId);
                Assert.True(chain.hasGetAward);
                TestGame.RunUntil(() => Tickets == tickets + 1500);
            }
            finally
            {
                CloseTaskPages();
            }
        }

        [Fact]
        public void StarGiftTheStreamerGetsFromThePlayerCountsButNotTheAutomaticOne()
        {
            Start();
            var task = Task(TaskSystem.Instance.TaskData.DailyTaskInfos, TaskType.GiveStarAward);
            task.finishedCount = 0;
            task.hasGetAward = false;
            var gift = StarGiftSystem.Instance.Data.GetStarGiftEntity(StarData.ID.Value).GetElement(1001);
            gift.cdEndTime = 0;
            try
            {
                // As StarGiftSystem's automatic gift publishes it.
                Peach.PublishEvent("event_give_star_award", 1001, true);
                Assert.Equal(0, task.finishedCount);

                // A gift given by the player publishes the event that the task counts.
                StarGiftSystem.Instance.GiveStarGift(1001);
                Assert.Equal(1, task.finishedCount);
            }
            finally
            {
                gift.cdEndTime = 0;
                StopBuffs();
            }
        }

        /// <summary>
        /// Ends the gift buffs the test started, so that the income is back to its base.
        /// </summary>
        static void StopBuffs()
        {
            foreach (var buff in RoleInfoManager.Instance.GetCurRoleInfo().buffList)
            {
                buff.EndTime = -1;
            }
            Peach.PublishEvent("event_star_income_chagne");
        }

        [Fact]
        public void DailyProgressStaysForTheSameDayAndResetsOnANewServerDayWhileAchievementsStay()
        {
            string dir = TestGame.NewDataDir(true);
            // One fan bought earlier today.
            File.WriteAllText(Path.Combine(dir, "TaskData.json"), new JObject
            {
                ["_dailyTaskInfos"] = new JArray(new JObject { ["taskId"] = 2, ["taskType"] = 1, ["finishedCount"] = 1, ["targetCount"] = 20 }),
                ["_achievementTaskInfos"] = new JArray(new JObject { ["taskId"] = 100, ["taskType"] = 1, ["finishedCount"] = 1, ["targetCount"] = 10 }),
                ["_lastUpdateTime"] = (int)new DateTimeOffset(TestGame.Server.Now).ToUnixTimeSeconds(),
            }.ToString());
            Func<JObject> saved = () => JObject.Parse(File.ReadAllText(Path.Combine(dir, "TaskData.json")));

            TestGame.RunPlayer(dir, TestGame.StartCommands + "click btnBuyFan;wait 1");
            // One click of btnBuyFan raises both counts from 1 to 2, because the daily task and
            // the achievement count the same purchase.
            Assert.Equal(2, (int)saved()["_dailyTaskInfos"][0]["finishedCount"]);
            Assert.Equal(2, (int)saved()["_achievementTaskInfos"][0]["finishedCount"]);

            // Moves the server clock one day ahead; finally moves it back so later tests run on
            // the real day.
            TestGame.Server.ClockOffset += TimeSpan.FromDays(1);
            string output;
            try
            {
                output = TestGame.RunPlayer(dir, TestGame.StartCommands + "click btnTask/BtnEntry;wait 1;screen");
            }
            finally
            {
                TestGame.Server.ClockOffset -= TimeSpan.FromDays(1);
            }
            var data = saved();
            // A new server day rebuilds the daily list as 8 tasks all at 0, while the achievement
            // keeps its 2.
            Assert.Equal(8, data["_dailyTaskInfos"].Count());
            Assert.All(data["_dailyTaskInfos"], task => Assert.Equal(0, (int)task["finishedCount"]));
            Assert.Equal(2, (int)data["_achievementTaskInfos"][0]["finishedCount"]);
            Assert.Contains("购买20次粉丝", output);
            // Carried-over progress of 2 of 20 would show as 10%, so its absence shows that daily
            // progress was reset.
            Assert.DoesNotContain("TxtCurrentProgress \"10%\"", output);
        }
    }
}
