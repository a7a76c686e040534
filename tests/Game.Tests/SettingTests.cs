/*
 * Drives the settings page and the privacy prompt through the test game and checks what they
 * visibly do. Watch records what a step writes to the console and which native ad states the SDK
 * bridge reports. The first test uses it to check four things: opening the page shows a native ad,
 * its links log OpenURL lines with a click sound, the close button appears only after the
 * configured delay, and closing reports the ad closed. The second test runs the player twice on
 * one data directory and checks that consent, once given, is not asked for again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PFramework.SdkBridge;
using Player;
using Velrafen;
using Velrafen.Ads;
using Xunit;

namespace Game.Tests
{
    public class SettingTests
    {
        /// <summary>
        /// What the game logs and the native ad states the bridge hands out while action runs.
        /// </summary>
        static (string log, List<BridgeAdState> states) Watch(Action action)
        {
            // A frame runs before the listener is registered, so states the bridge hands out
            // during that frame are not recorded.
            TestGame.Frames(1);
            var states = new List<BridgeAdState>();
            // The finally block unregisters this token, so states from later steps never reach
            // this list.
            var token = SdkBridgeManager.Instance.RegesterAdState(AdsManager.AD_NATIVE, BridgeAdType.Native, m => states.Add(m.adState));
            var original = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
                // One more frame runs inside the capture, so output and ad states that the action
                // causes on the next frame are still recorded.
                TestGame.Frames(1);
            }
            finally
            {
                Console.SetOut(original);
                SdkBridgeManager.Instance.UnRegisterAdState(token);
            }
            return (log.ToString(), states);
        }

        [Fact]
        public void SettingsPageOpensItsLinksWithANativeAdAndClosesAfterTheDelay()
        {
            TestGame.MainPage();
            // Loads what an earlier test without fill left unloaded, as the main page does.
            AdsManager.Instance.Load();
            TestGame.Frames(1);
            UISetting page = null;
            var open = Watch(() =>
            {
                Host.Click("btnSetup");
                page = TestGame.Page<UISetting>();
            });
            Assert.Contains(BridgeAdState.Shown, open.states);
            Assert.False(page.BtnClose.gameObject.activeSelf);

            var links = Watch(() =>
            {
                Host.Click("BtnAgreement");
                Host.Click("BtnPrivacy");
            });
            Assert.Contains("[OpenURL] https://legal.example/prod/static/user-agreement.html", links.log);
            Assert.Contains("[OpenURL] https://legal.example/prod/static/privacy-policy.html", links.log);
            Assert.Contains("[Audio] sound Audio/Click", links.log);

            // Converts the close delay into frames. For example, CloseShow 3 at 30 frames per
            // second gives 90 frames, so the button must still be hidden after 80 frames and shown
            // after 90.
            int frames = PlayerDataManager.Instance.gameSetting.CloseShow * Host.FramesPerSecond;
            TestGame.Frames(frames - 10);
            Assert.False(page.BtnClose.gameObject.activeSelf);
            TestGame.Frames(10);
            Assert.True(page.BtnClose.gameObject.activeSelf);

            var close = Watch(() => Host.Click("BtnClose"));
            Assert.True(page.IsClosed);
            Assert.Contains(BridgeAdState.Closed, close.states);
        }

        [Fact]
        public void PrivacyConsentIsKeptAcrossStarts()
        {
            string dir = TestGame.NewDataDir();
            string first = TestGame.RunPlayer(dir,
                "wait 0.5;click privacyButton;click disagreeButton;screen;click agreeButton;screen");
            string second = TestGame.RunPlayer(dir, "wait 0.5;screen");

            // Splitting on the echoed screen command gives three parts: the output before the
            // first screen, the output after the disagree click, and the output after the agree
            // click.
            string[] screens = first.Split("> screen");
            Assert.Contains("[OpenURL] https://api.starsim.example/prod/static/privacy-policy.html", screens[0]);
            Assert.Contains("UIPrivacyPopup", screens[1]);
            Assert.Contains("\"您需要同意授权，才能继续使用本APP\"", screens[1]);
            Assert.DoesNotContain("UIPrivacyPopup", screens[2]);
            Assert.Contains("UILoading", second);
            Assert.DoesNotContain("UIPrivacyPopup", second);
        }
    }
}
