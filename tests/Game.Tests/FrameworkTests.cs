using PFramework;
using PFramework.Page;
using Velrafen;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void ToastPageOpensWithItsMessageAndClosesItselfWhenItsFadeOutEnds()
        {
            TestGame.MainPage();
            // A frame first puts the game's frame loop behind awaits started from this thread.
            TestGame.Frames(1);
            // Toasts of earlier tests close themselves first.
            TestGame.RunUntil(() => TestGame.Page<UIToastPopup>() == null);
            UIToastPopup.Show("");
            Assert.Null(TestGame.Page<UIToastPopup>());

            UIToastPopup.Show("已保存");
            var page = TestGame.Page<UIToastPopup>();
            Assert.Equal("已保存", page.TxtMessage.text);
            Assert.Same(page, PageManager.Instance.FindPage("Common/Prefabs/UIToastPopup"));

            // Rise, hold and fade out take 0.5 s each.
            TestGame.Frames(40);
            Assert.False(page.IsClosed);
            TestGame.Frames(6);
            Assert.True(page.IsClosed);
            Assert.True(page == null);
        }

        [Fact]
        public void MoneyWrittenIsReadByTheNextLoad()
        {
            TestGame.MainPage();
            var data = PlayerDataManager.Instance.moneyData;
            string before = data.Money;
            try
            {
                data.Money = "12345";
                // The next start loads the save; the starting money is not given again.
                Assert.Equal("12345", Peach.LoadData<MoneyData>().Money);
            }
            finally
            {
                data.Money = before;
            }
        }
    }
}
