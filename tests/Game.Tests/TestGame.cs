using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServerStandIn;
using PFramework;
using PFramework.Page;
using Player;
using Velrafen;
using Velrafen.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The game, started once for the whole run as the Player starts it, against the game server
    /// stand-in on a free port; and the Player itself, run as a program for tests across starts.
    /// </summary>
    public static class TestGame
    {
        public static readonly GameServer Server = new GameServer();
        public static readonly string DataDir = NewDataDir(true);

        /// <summary>
        /// The Player's commands that go through the privacy popup and the loading page to the main page.
        /// </summary>
        public const string StartCommands = "wait 2;click agreeButton;click BtnStartGame;wait 3;";
        static bool _started;

        static TestGame()
        {
            DiagnosticListener.AllListeners.Subscribe(new Requests());
            Server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        }

        /// <summary>
        /// A new save folder; with guideDone the tutorial is saved as done, so that it does not
        /// cover the pages.
        /// </summary>
        public static string NewDataDir(bool guideDone = false)
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            if (guideDone)
            {
                File.WriteAllText(Path.Combine(dir, "GuideData.json"),
                    "{\"_step\":4,\"_fanGuide\":true,\"_switchGuide\":true,\"_promotionGuide\":true}");
            }
            return dir;
        }

        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// The main page of the in-process game: the first call plays through the privacy popup
        /// and the loading page. Its save folder has the tutorial done (GuideTests walk it in a
        /// Player of their own).
        /// </summary>
        public static UIMain MainPage()
        {
            // The game's async work started from here resumes on the frame loop, not on the test
            // runner's own context (which would wait for it at the end of the test).
            UnityEngine.EngineLoop.Install();
            if (!_started)
            {
                _started = true;
                Host.Start();
                RunUntil(() => Page<UILoading>() != null);
                Host.Click("agreeButton");
                RunUntil(() => PlayerDataManager.Instance.IsInitFinished);
                Host.Click("BtnStartGame");
                RunUntil(() => Page<UIMain>() != null);
            }
            // The requests an earlier test left under way land before this test sets up its state:
            // none in flight for ten frames, as each await after an answer resumes a frame later.
            int idleFrames = 0;
            RunUntil(() => (idleFrames = Requests.InFlight > 0 ? 0 : idleFrames + 1) >= 10);
            return Page<UIMain>();
        }

        /// <summary>
        /// Counts the HTTP requests of this process that have no answer yet, from HttpClient's diagnostics.
        /// </summary>
        sealed class Requests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public static int InFlight;

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(this);
                }
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                {
                    Interlocked.Increment(ref InFlight);
                }
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    Interlocked.Decrement(ref InFlight);
                }
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }

        public static T Page<T>() where T : PageBase
        {
            return PageManager.Instance.OpenPages.OfType<T>().LastOrDefault(page => !page.IsClosed);
        }

        /// <summary>
        /// Holds the current streamer's income steady: its buffs ended, no automatic star gift to
        /// come (the day's count used up) and no double income.
        /// </summary>
        public static void SteadyIncome()
        {
            int star = StarData.ID.Value;
            foreach (Buff buff in RoleInfoManager.Instance.GetRoleInfoByID(star).buffList)
            {
                buff.EndTime = -1;
            }
            StarGiftData gifts = StarGiftSystem.Instance.Data;
            if (gifts.GetAutoGiftInfo(star) == null)
            {
                gifts.AutoGiftInfos.Add(new AutoGiftInfo { starId = star });
            }
            gifts.GetAutoGiftInfo(star).giftCount = PlayerDataManager.Instance.gameSetting.GiftNumber;
            Peach.PublishEvent("event_double_off");
            Peach.PublishEvent("event_star_income_chagne");
        }

        /// <summary>
        /// Whether a toast with this text is open.
        /// </summary>
        public static bool Toast(string text)
        {
            return PageManager.Instance.OpenPages.OfType<UIToastPopup>().Any(toast => !toast.IsClosed && toast.TxtMessage.text == text);
        }

        /// <summary>
        /// Closes the pages a test opened, and runs the frame that removes them.
        /// </summary>
        public static void Close(params PageBase[] pages)
        {
            foreach (var page in pages.Where(page => page != null))
            {
                page.Close();
            }
            Frames(1);
        }

        /// <summary>
        /// Runs frames, paced in real time so that server answers arrive, until done is true.
        /// </summary>
        public static void RunUntil(Func<bool> done, float seconds = 10)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Host.Wait(1f / Host.FramesPerSecond);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Runs game time without waiting in real time.
        /// </summary>
        public static void Frames(int count)
        {
            Host.Wait((float)count / Host.FramesPerSecond, false);
        }

        /// <summary>
        /// Runs the Player program with the commands as its input, against the test server.
        /// </summary>
        public static string RunPlayer(string dataDir, string commands)
        {
            string player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
            var info = new ProcessStartInfo("dotnet", $"\"{player}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            info.Environment["GAME_SERVER_URL"] = Server.Url;
            info.Environment["GAME_DATA_DIR"] = dataDir;
            using var process = Process.Start(info);
            process.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
            return output;
        }
    }
}
