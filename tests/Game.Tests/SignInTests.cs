/*
 * Checks the daily sign-in page against the test server's record of this device's user.
 * SetSignedDays sets both the server user and PlayerDataManager to a given count with today
 * unsigned, clears the video gap and closes old toasts, so each test starts from a known row.
 * OpenSignIn clicks the main page entry and waits for UISignIn. Each test then clicks the sign-in
 * button. On success it waits until the server records today and a red packet page opens, and
 * compares the amount with that day's SignIn config row. With ad fill off, it checks that nothing
 * changes.
 */
using System;
using System.Linq;
using PFramework;
using PFramework.Event;
using PFramework.Page;
using Player;
using Velrafen;
using Velrafen.Server;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// This is the key under which the test server stores the user, and every server lookup
        /// below goes through it.
        /// </summary>
        static string DeviceId => ObtaBex.Utility.GetDeviceId();

        /// <summary>
        /// The server's and the game's record of this player set to signedDays, today not signed yet.
        /// </summary>
        static void SetSignedDays(int signedDays)
        {
            TestGame.MainPage();
            // A frame first, so the game's async code runs on the frame loop and not on xunit's context.
            TestGame.Frames(1);
            TestGame.Server.EditUser(DeviceId, u =>
            {
                u.SignInDays = signedDays;
                // SignedToday compares this field with the server date, so a null last day makes
                // it start false.
                u.LastSignInDay = null;
            });
            PlayerDataManager.Instance.UpdateSignInInfo(new SignInInfo { already_sign_in_day = signedDays, can_sign_in = 1 });
            // No video in the last 5 s, which AdsManager would refuse.
            Velrafen.Data.RewardVideoData.LastRvTime.Value = 0;
            // Toasts still open from before would be reused (and closed) under this test's messages.
            Close(PageManager.Instance.OpenPages.OfType<UIToastPopup>().ToArray());
        }

        static UISignIn OpenSignIn()
        {
            Host.Click("btnSign/BtnEntry");
            TestGame.RunUntil(() => TestGame.Page<UISignIn>() != null);
            return TestGame.Page<UISignIn>();
        }

        /// <summary>
        /// Becomes true only once the server has written today's date, by its own clock Now, as the
        /// last sign-in day.
        /// </summary>
        static bool SignedToday() => TestGame.Server.FindUser(DeviceId).LastSignInDay == TestGame.Server.Now.Date;

        [Fact]
        public void SigningInAfterTheVideoRecordsTheDayOpensItsRedPacketAndCannotBeRepeated()
        {
            SetSignedDays(0);
            int signInEvents = 0;
            Action<EventArguments> onSignIn = _ => signInEvents++;
            Peach.RegisterEvent("event_sign_in", onSignIn);
            var page = OpenSignIn();
            try
            {
                // With 0 days signed, the row at index 0 is the one offered, and signing makes the
                // server count 1.
                Assert.True(page.SignInItems[0].CanSignInGo.activeSelf);
                Host.Click("BtnSignIn");
                TestGame.RunUntil(() => SignedToday() && TestGame.Page<Temp.RedPack>() != null);

                Assert.Equal(1, TestGame.Server.FindUser(DeviceId).SignInDays);
                Assert.Equal(1, signInEvents);
                Assert.Equal(Peach.GetCfg<Game.Cfg.SignIn>().GetEntryByIndex(0).Reward.ToString(),
                    TestGame.Page<Temp.RedPack>().numText.text);
                Assert.True(page.SignInItems[0].HasSignInGo.activeSelf);
                Assert.False(page.SignInItems[0].CanSignInGo.activeSelf);
                Assert.False(page.BtnSignIn.interactable);

                // The server refuses a second sign-in the same day too.
                var again = ServerManager.StartSignIn().GetAwaiter();
                TestGame.RunUntil(() => again.IsCompleted);
                Assert.Null(again.GetResult());
                Assert.Equal(1, TestGame.Server.FindUser(DeviceId).SignInDays);
            }
            finally
            {
                Peach.UnregisterEvent("event_sign_in", onSignIn);
                Close(TestGame.Page<Temp.RedPack>(), page);
            }
        }

        [Fact]
        public void TheSeventhDayOpensTheSeventhDaysRedPacket()
        {
            SetSignedDays(6);
            var page = OpenSignIn();
            try
            {
                // With six days signed, index 6 (the seventh row) is the one offered, and signing
                // takes the server count to 7.
                Assert.True(page.SignInItems[6].CanSignInGo.activeSelf);
                Host.Click("BtnSignIn");
                TestGame.RunUntil(() => SignedToday() && TestGame.Page<Temp.RedPack>() != null);

                Assert.Equal(7, TestGame.Server.FindUser(DeviceId).SignInDays);
                Assert.Equal(Peach.GetCfg<Game.Cfg.SignIn>().GetEntryByIndex(6).Reward.ToString(),
                    TestGame.Page<Temp.RedPack>().numText.text);
            }
            finally
            {
                Close(TestGame.Page<Temp.RedPack>(), page);
            }
        }

        [Fact]
        public void WithoutAVideoTheDayIsNotSigned()
        {
            SetSignedDays(2);
            var page = OpenSignIn();
            // Fill is switched off only after the page is open, so only the video for the click
            // fails; finally switches it back on for later tests.
            Arrow.AdsController.Fill = false;
            try
            {
                Host.Click("BtnSignIn");
                TestGame.RunUntil(() => PageManager.Instance.OpenPages.OfType<UIToastPopup>()
                    .Any(toast => !toast.IsClosed && toast.TxtMessage.text == "广告加载失败，请重试"));
                // A few extra frames after the toast, so a sign-in that arrived late would still
                // show up in the asserts below.
                TestGame.Frames(10);

                Assert.False(SignedToday());
                Assert.Equal(2, TestGame.Server.FindUser(DeviceId).SignInDays);
                Assert.True(page.BtnSignIn.interactable);
                Assert.True(page.SignInItems[2].CanSignInGo.activeSelf);
                Assert.Null(TestGame.Page<Temp.RedPack>());
            }
            finally
            {
                Arrow.AdsController.Fill = true;
                Close(page);
            }
        }
    }
}
