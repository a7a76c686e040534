/*
 * Runs the player on a fresh data directory and checks from its screen dumps that privacy and
 * loading come first, then that agreeing and starting lead to the main page with its money.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void PlayerGoesThroughPrivacyAndLoadingToTheMainPage()
        {
            string output = TestGame.RunPlayer(TestGame.NewDataDir(),
                "wait 2;screen;click agreeButton;click BtnStartGame;wait 3;screen");
            string[] screens = output.Split("> screen");
            Assert.Contains("UIPrivacyPopup", screens[1]);
            Assert.Contains("UILoading", screens[1]);
            Assert.Contains("UIMain", screens[2]);
            Assert.DoesNotContain("UILoading", screens[2]);
            Assert.Contains("txtMoney", screens[2]);
        }
    }
}
