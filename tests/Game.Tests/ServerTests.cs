/*
 * Tests the client's requests to the test server held in TestGame.Server. The sign-in, withdraw
 * and reward-video tests edit the server-side user for this device id and then call ServerManager
 * directly, with Run driving frames until each answer arrives. The login tests instead start
 * player processes on prepared data dirs and check the screen dumps in their output. Tests that
 * edit the shared user put its fields back in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using GameServerStandIn;
using ObtaBex;
using UniRx.Async;
using UnityEngine;
using Velrafen.Server;
using Xunit;

namespace Game.Tests
{
    public class ServerTests
    {
        /// <summary>
        /// Runs the request to its answer; call TestGame.Frames(1) before starting it, so that its
        /// awaits resume on the game's frame loop.
        /// </summary>
        static T Run<T>(UniTask<T> task)
        {
            var awaiter = task.GetAwaiter();
            // Frames run until the task completes; GetResult then returns the answer or throws the
            // task's exception.
            TestGame.RunUntil(() => awaiter.IsCompleted);
            return awaiter.GetResult();
        }

        [Fact]
        public void LoginBringsTheServersPlayerToTheMainPage()
        {
            TestGame.MainPage();
            string dir = TestGame.NewDataDir();
            string raw = "login-" + Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(dir, "device_id.txt"), raw);
            // The device id the game sends is built from the kept one as Utility builds it.
            string deviceId = Utility.GetDeviceId().Replace(SystemInfo.deviceUniqueIdentifier, raw);
            // A distinctive ticket count that the main page's cash text must then show.
            TestGame.Server.EditUser(deviceId, u => u.Tickets = 4321);

            string output = TestGame.RunPlayer(dir, TestGame.StartCommands + "screen");

            int uid = TestGame.Server.FindUser(deviceId).Uid;
            // The loading-success event carries the server's uid followed by an underscore.
            Assert.Contains($"LogEvent cus_loading_success {uid}_", output);
            // Only the last screen is searched.
            Assert.Contains("txtCash \"4321\"", output.Substring(output.LastIndexOf("> screen")));
        }

        [Fact]
        public void SignInIsTakenOnceADay()
        {
            TestGame.MainPage();
            TestGame.Frames(1);
            string id = Utility.GetDeviceId();
            // Two days signed and no last day: the first sign-in makes 3 and leaves can_sign_in at
            // 0, a second one on the same day is refused with null, and a day later it makes 4.
            TestGame.Server.EditUser(id, u => { u.SignInDays = 2; u.LastSignInDay = null; });
            try
            {
                var signed = Run(ServerManager.StartSignIn());
                Assert.Equal(3, signed.already_sign_in_day);
                Assert.Equal(0, signed.can_sign_in);
                Assert.Null(Run(ServerManager.StartSignIn()));

                TestGame.Server.ClockOffset = TimeSpan.FromDays(1);
                Assert.Equal(4, Run(ServerManager.StartSignIn()).already_sign_in_day);
            }
            finally
            {
                TestGame.Server.ClockOffset = TimeSpan.Zero;
                TestGame.Server.EditUser(id, u => u.LastSignInDay = null);
            }
        }

        [Fact]
        public void WithdrawIsRefusedWhileTicketsAreShort()
        {
            TestGame.MainPage();
            TestGame.Frames(1);
            string id = Utility.GetDeviceId();
            // The cost is the first red packet amount times 100 tickets. The user is bound with
            // sku 2 and starts one ticket short.
            int cost = GameServer.RedPacketAmounts[0] * 100;
            TestGame.Server.EditUser(id, u =>
            {
                u.IsBind = true;
                u.CurrentSku = 2;
                u.Withdrawn.Clear();
                u.Tickets = cost - 1;
            });
            try
            {
                Assert.Null(Run(ServerManager.Withdraw(1)));

                TestGame.Server.EditUser(id, u => u.Tickets = cost);
                var list = Run(ServerManager.Withdraw(1));
                // With exactly enough tickets the withdraw goes through with status 3 and the
                // tickets drop to 0.
                Assert.Equal(3, list.items[0].status);
                Assert.Equal(0, TestGame.Server.FindUser(id).Tickets);
            }
            finally
            {
                TestGame.Server.EditUser(id, u =>
                {
                    u.IsBind = false;
                    u.CurrentSku = 1;
                    u.Withdrawn.Clear();
                    u.Tickets = 0;
                });
            }
        }

        [Fact]
        public void RewardVideosStopAtTheDailyLimit()
        {
            TestGame.MainPage();
            string id = Utility.GetDeviceId();
            // Two below the limit on today's UTC date: the first post still allows videos, the
            // second reaches the limit and reports it as today_count, and a third is refused as
            // well.
            TestGame.Server.EditUser(id, u => { u.RvCount = Velrafen.Consts.max_rv_count - 2; u.RvDay = DateTime.UtcNow.Date; });
            try
            {
                Assert.True(Run(ServerManager.RewardVideoPost()).CanRv);
                var last = Run(ServerManager.RewardVideoPost());
                Assert.False(last.CanRv);
                Assert.Equal(Velrafen.Consts.max_rv_count, last.today_count);
                Assert.False(Run(ServerManager.RewardVideoPost()).CanRv);
            }
            finally
            {
                TestGame.Server.EditUser(id, u => u.RvCount = 0);
            }
        }

        /// <summary>
        /// The loading page of a Player whose server is down at first shows the retry toast; once
        /// the server is up, the start button logs in and enters the main page.
        /// </summary>
        [Fact]
        public void LoadingRetriesTheLoginAfterTheServerWasDown()
        {
            // The player gets a free port on which no server listens yet, so its first login
            // fails.
            int port = TestGame.FreePort();
            var server = new GameServer();
            string dir = TestGame.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), "{\"privacy_local_key\":\"privacy_local_key\"}");

            var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Player.dll")}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // The environment points the player at that port and the fresh data dir.
            info.Environment["GAME_SERVER_URL"] = $"http://127.0.0.1:{port}/";
            info.Environment["GAME_DATA_DIR"] = dir;
            using var process = Process.Start(info);
            try
            {
                // The login at the start fails first; the toast of the retried one lasts a second.
                process.StandardInput.Write("wait 1\nclick BtnStartGame\nwait 0.5\nscreen\nwait 0\n");
                process.StandardInput.Flush();
                var down = new StringBuilder();
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null && line != "> wait 0")
                {
                    down.AppendLine(line);
                }
                // Only the last screen of the first part is checked.
                string downScreen = down.ToString().Substring(down.ToString().LastIndexOf("> screen"));
                Assert.Contains("TxtMessage \"获取玩家信息失败，请点击重试!\"", downScreen);
                Assert.Contains("BtnStartGame [button]", downScreen);

                server.Start(port);
                process.StandardInput.Write("click BtnStartGame\nwait 5\nscreen\nquit\n");
                // Closing the input after quit lets ReadToEnd return once the player exits, and
                // the exit must come within 60 seconds.
                process.StandardInput.Close();
                string up = process.StandardOutput.ReadToEnd();
                Assert.Contains("UIMain", up.Substring(up.LastIndexOf("> screen")));
                Assert.True(process.WaitForExit(60000));
            }
            finally
            {
                // The server is stopped and a player still running is killed, even if a check
                // failed.
                server.Stop();
                if (!process.HasExited)
                {
                    process.Kill();
                }
            }
        }
    }
}
