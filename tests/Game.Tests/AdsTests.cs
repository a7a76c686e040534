/*
 * Tests the game's ad flow through AdsManager.ShowAd and the SDK bridge, all driven by the
 * TestGame host. Each test opens the main page and sets the player's video allowance with
 * AllowVideo. It then checks ShowAd's result, the toast text, or the ad states the bridge reports.
 * ShowAd and States run frames themselves until the async work has finished, so the tests need no
 * waiting of their own. AdsController.Fill and Plays are static, so tests that switch them set
 * them back in a finally block; otherwise the change would carry into later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Arrow;
using Figure;
using ObtaBex;
using PFramework.SdkBridge;
using Temp;
using Velrafen;
using Velrafen.Ads;
using Velrafen.Data;
using Velrafen.Server;
using Xunit;

namespace Game.Tests
{
    public class AdsTests
    {
        /// <summary>
        /// Runs AdsManager.ShowAd to its end and gives its result (a frame first puts the game's
        /// frame loop behind the awaits started from this thread).
        /// </summary>
        static bool ShowAd(string placement)
        {
            TestGame.Frames(1);
            var awaiter = AdsManager.Instance.ShowAd(placement).GetAwaiter();
            // Runs frames until the awaiter reports completion, so the result is already there
            // when GetResult is called below.
            TestGame.RunUntil(() => awaiter.IsCompleted);
            return awaiter.GetResult();
        }

        /// <summary>
        /// No video yet today on the server and locally, the last one just rv_interval ago.
        /// </summary>
        static void AllowVideo()
        {
            // Zeroes the server's count for this device and clears its day, so the server side
            // starts with no videos watched.
            TestGame.Server.EditUser(Utility.GetDeviceId(), u => { u.RvCount = 0; u.RvDay = null; });
            PlayerDataManager.Instance.UpdateRewardVideoInfo(new RewardVideoInfo { can_rv = 1 });
            // Exactly rv_interval before now is still accepted: the tests that expect true use
            // this value. The too-fast test sets it 1 later and is refused.
            RewardVideoData.LastRvTime.Value = ServerManager.ServerTime.NowStamp - Consts.rv_interval;
        }

        /// <summary>
        /// The states the bridge hands to listeners of the placement while action runs (those
        /// queued before are handed out first).
        /// </summary>
        static List<BridgeAdState> States(string placement, BridgeAdType type, Action action)
        {
            TestGame.Frames(1);
            var states = new List<BridgeAdState>();
            // The listener is registered before action runs so no state is missed. The finally
            // block removes it through the token even if an assertion inside action throws.
            var token = SdkBridgeManager.Instance.RegesterAdState(placement, type, m => states.Add(m.adState));
            try
            {
                action();
                // One more frame, so states the bridge hands out on the frame after action are
                // still caught.
                TestGame.Frames(1);
            }
            finally
            {
                SdkBridgeManager.Instance.UnRegisterAdState(token);
            }
            return states;
        }

        /// <summary>
        /// The toast's text, then lets it close by itself.
        /// </summary>
        static string Toast()
        {
            // The text is read before the frames below, which let the toast close. The result is
            // null if no toast page is open.
            string text = TestGame.Page<UIToastPopup>()?.TxtMessage.text;
            TestGame.Frames(46);
            return text;
        }

        [Fact]
        public void RewardedVideoAndInterstitialEndInSuccessAndTheVideoIsCounted()
        {
            TestGame.MainPage();
            AllowVideo();
            Assert.True(ShowAd(AdsManager.AD_UNIFIEDRV));
            // The count is polled rather than read once, since it may change only after ShowAd has
            // returned.
            TestGame.RunUntil(() => PlayerDataManager.Instance.RewardVideoInfo.today_count == 1);

            // Reset again before the interstitial, so the state left by the rewarded video does
            // not affect it.
            AllowVideo();
            Assert.True(ShowAd(AdsManager.AD_INTERSTITIAL));
        }

        [Fact]
        public void DailyLimitAndTooFastShowTheirToastAndShowNoAd()
        {
            TestGame.MainPage();
            var states = States(AdsManager.AD_UNIFIEDRV, BridgeAdType.RewardedVideo, () =>
            {
                AllowVideo();
                // Turning can_rv off after AllowVideo leaves only the daily limit to refuse the
                // video.
                PlayerDataManager.Instance.UpdateRewardVideoInfo(new RewardVideoInfo { can_rv = 0 });
                Assert.False(ShowAd(AdsManager.AD_UNIFIEDRV));
                Assert.Equal("当日游戏时间过长，已触发防沉迷，请合理作息。", Toast());

                AllowVideo();
                RewardVideoData.LastRvTime.Value = ServerManager.ServerTime.NowStamp - Consts.rv_interval + 1;
                Assert.False(ShowAd(AdsManager.AD_UNIFIEDRV));
                Assert.Equal("您的操作过于频繁，请5S后重试。", Toast());
            });
            // No state reached the listener at all, so neither refused call got as far as the
            // bridge.
            Assert.Empty(states);
        }

        [Fact]
        public void NoAdReadyShowsTheLoadFailedToastAndGivesFalse()
        {
            TestGame.MainPage();
            AllowVideo();
            AdsController.Fill = false;
            try
            {
                Assert.False(ShowAd(AdsManager.AD_UNIFIEDRV));
                Assert.Equal("广告加载失败，请重试", Toast());
            }
            finally
            {
                AdsController.Fill = true;
                // Ads are requested again once Fill is back on, so a later test does not start
                // with none ready.
                AdsManager.Instance.Load();
            }
        }

        [Fact]
        public void AVideoThatFailsToPlayGivesFalse()
        {
            TestGame.MainPage();
            AllowVideo();
            AdsController.Plays = false;
            try
            {
                Assert.False(ShowAd(AdsManager.AD_UNIFIEDRV));
            }
            finally
            {
                AdsController.Plays = true;
            }
        }

        [Fact]
        public void NativeAdShowsWithTheSupportPopupAndGoesWhenItCloses()
        {
            TestGame.MainPage();
            Support page = null;
            var shown = States(AdsManager.AD_NATIVE, BridgeAdType.Native, () =>
            {
                PopupManager.Instance.OpenSupport(PopType.Money);
                // The page is kept for the next States call, whose action closes it.
                page = TestGame.Page<Support>();
            });
            var gone = States(AdsManager.AD_NATIVE, BridgeAdType.Native, page.Close);

            Assert.Contains(BridgeAdState.Shown, shown);
            Assert.Contains(BridgeAdState.Closed, gone);

            // A native load through the bridge, with no settings ever given, uses an empty rectangle.
            var loaded = States(AdsManager.AD_NATIVE, BridgeAdType.Native, () => SdkBridgeManager.Instance.LoadAd(AdsManager.AD_NATIVE, BridgeAdType.Native));
            Assert.Contains(BridgeAdState.Ready, loaded);
        }

        [Fact]
        public void EventsGoToTheLogWithThePlayersUid()
        {
            TestGame.MainPage();
            var original = Console.Out;
            var log = new StringWriter();
            // Output is redirected to capture the event log. The finally block restores it, so a
            // failing click cannot leave later output going to this writer.
            Console.SetOut(log);
            try
            {
                Player.Host.Click("btnGift");
            }
            finally
            {
                Console.SetOut(original);
            }

            int uid = TestGame.Server.FindUser(Utility.GetDeviceId()).Uid;
            // The doubled braces give one literal brace. The match stops after the uid and its
            // underscore, leaving the rest of the value unchecked.
            Assert.Contains($"[ArrowSDK stats] LogEvent cus_xinshourenwu_click {{\"Uid_Cash_starlevel\":\"{uid}_", log.ToString());
        }
    }
}
