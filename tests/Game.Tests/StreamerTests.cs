/*
 * Tests the streamer list, unlocking, switching and promotion from the main page. Setup sets the
 * unlocked flags, the first streamer's level and the current star ID, then republishes the income
 * event. OpenList opens the list page, Item takes a row by child index, and CloseOthers closes
 * every page except the main page and the balloon so the next step starts from the bare main page.
 * The last test pushes the streamer data to the test server, deletes the local save and builds a
 * new FigureManager from the login data, to check that the promotion survives.
 */
using System.IO;
using System.Linq;
using System.Numerics;
using Figure;
using FigureMessage;
using PFramework;
using PFramework.Page;
using Player;
using UnityEngine.UI;
using Velrafen;
using Velrafen.Data;
using Xunit;

namespace Game.Tests
{
    public class StreamerTests
    {
        // The main page on 小七 (100010) at firstLevel, with only the first `unlocked` streamers unlocked.
        static UIMain Setup(int firstLevel, int unlocked)
        {
            UIMain main = TestGame.MainPage();
            // A frame first: the game's async work started here then resumes on the frame loop,
            // not on xunit's context, which would wait for it at the end of the test.
            TestGame.Frames(1);
            var items = FigureManager.Instance.useItemDate.useItemDateList;
            for (int i = 0; i < items.Count; i++)
            {
                // Items are in list order, so the first `unlocked` of them become unlocked and the
                // rest locked; item 0 is the one whose level is set below.
                items[i].mUnclk = i < unlocked;
            }
            items[0].mLevel = firstLevel;
            StarData.ID.Value = 100010;
            Peach.PublishEvent("event_star_income_chagne");
            return main;
        }

        static global::Temp.Figure OpenList()
        {
            Host.Click("btnStarList");
            TestGame.RunUntil(() => TestGame.Page<global::Temp.Figure>() != null);
            return TestGame.Page<global::Temp.Figure>();
        }

        static FigureItem Item(global::Temp.Figure list, int index)
        {
            return list.content.GetChild(index).GetComponent<FigureItem>();
        }

        // Closes every page but the main page and the balloon.
        static void CloseOthers()
        {
            foreach (PageBase page in PageManager.Instance.OpenPages
                         .Where(p => !p.IsClosed && !(p is UIMain) && !(p is global::Temp.Balloon)).ToList())
            {
                page.Close();
            }
            TestGame.Frames(1);
        }

        [Fact]
        public void UnlockWithMoneyChargesAndPicksIt_PickingAnotherSwitchesTheMainPage()
        {
            UIMain main = Setup(9, 1);
            CloseOthers();
            FigureItem second = Item(OpenList(), 1);
            // 甜甜 waits for 小七 to reach 10万 fans: the requirement shows, not the unlock button.
            Assert.False(second.notUnlockGame.activeSelf);
            Assert.Equal("小七粉丝数达到10万可解锁", second.numUnlockGoidNumText.text);
            CloseOthers();

            // At level 10 the first streamer meets the requirement, so the second row shows its
            // unlock button instead of the requirement text.
            Setup(10, 1);
            PlayerDataManager.Instance.moneyData.Money = "100000";
            var list = OpenList();
            second = Item(list, 1);
            Assert.True(second.clickGame.activeSelf);
            PlayerDataManager.Instance.moneyData.Money = "100000"; // again: income came in meanwhile
            second.unlockBtn.onClick.Invoke();
            Assert.True(FigureManager.Instance.GetItemDate(100020).mUnclk);
            // Going from 100000 to 80000 means the second streamer cost 20000, and unlocking with
            // money also picks it, which renames the main page.
            Assert.Equal("80000", PlayerDataManager.Instance.moneyData.Money);
            Assert.Equal(100020, StarData.ID.Value);
            Assert.Equal("甜甜", main.txtName.text);
            Assert.True(second.GetComponent<Button>().interactable);

            // Clicking the first row, which is already unlocked, switches the main page back to
            // it.
            Item(list, 0).GetComponent<Button>().onClick.Invoke();
            Assert.Equal(100010, StarData.ID.Value);
            Assert.Equal("小七", main.txtName.text);
            CloseOthers();
        }

        [Fact]
        public void UnlockWithoutMoneyTakesAVideo_NoFillLeavesItLocked()
        {
            Setup(10, 1);
            CloseOthers();
            PlayerDataManager.Instance.moneyData.Money = "0";
            FigureItem second = Item(OpenList(), 1);
            Assert.True(second.videoGame.activeSelf);
            try
            {
                // With no fill the video fails and the streamer stays locked; finally restores
                // fill even if that assert fails.
                Arrow.AdsController.Fill = false;
                second.unlockBtn.onClick.Invoke();
                TestGame.Frames(2);
                Assert.False(FigureManager.Instance.GetItemDate(100020).mUnclk);
            }
            finally
            {
                Arrow.AdsController.Fill = true;
            }
            // Cleared so that the gap between videos is not what stops the second try.
            RewardVideoData.LastRvTime.Value = 0;
            second.unlockBtn.onClick.Invoke();
            TestGame.RunUntil(() => FigureManager.Instance.GetItemDate(100020).mUnclk);
            Assert.True(second.GetComponent<Button>().interactable);
            // Unlocked by the video, the streamer is not picked.
            Assert.Equal(100010, StarData.ID.Value);
            CloseOthers();
        }

        [Fact]
        public void SwipeUpAndDownCycleTheUnlockedStreamersOnlyOnTheBareMainPage()
        {
            UIMain main = Setup(10, 2);
            CloseOthers();
            // With two streamers unlocked, up from 小七 goes to 甜甜 and up again wraps back to
            // 100010; down from there goes to 100020.
            Swipe("up");
            Assert.Equal("甜甜", main.txtName.text);
            Swipe("up");
            Assert.Equal(100010, StarData.ID.Value);
            Swipe("down");
            Assert.Equal(100020, StarData.ID.Value);

            // Left opens the list page, and while it is open, up no longer switches the streamer.
            Swipe("left");
            TestGame.RunUntil(() => TestGame.Page<global::Temp.Figure>() != null);
            Swipe("up");
            Assert.Equal(100020, StarData.ID.Value);
            CloseOthers();
            // The current streamer is set back so later tests start on 100010.
            StarData.ID.Value = 100010;
        }

        static void Swipe(string direction)
        {
            Host.Swipe(direction);
            TestGame.Frames(1);
        }

        [Fact]
        public void PromotionMultipliesTheIncome_ARestoreFromTheServerKeepsIt()
        {
            Setup(1, 1);
            CloseOthers();
            var roles = Peach.GetCfg<Game.Cfg.Roles>();
            ItemDate first = FigureManager.Instance.GetItemDate(100010);
            FigureManager.Instance.ItemAddLevel(100010, 69);
            Peach.PublishEvent("event_star_income_chagne");
            // The multiplier is the stored income at level 70 divided by level 70's config
            // revenue, using integer division. For example, 3000 over 1000 gives 3.
            BigInteger multiplier = BigInteger.Parse(first.mAddGoid) / BigInteger.Parse(roles.getRolesEntry(100010, 70).Revenue);

            Host.Click("BtnLVUp");
            TestGame.RunUntil(() => TestGame.Page<global::Temp.PromotionPanel>() != null);
            Host.Click("noVideoBtn");
            Assert.Equal(1, first.mLevel);
            // Promotion resets the level to 1 and doubles the multiplier. With 3, income becomes
            // the level-1 revenue times 6.
            Assert.Equal(BigInteger.Parse(roles.getRolesEntry(100010, 1).Revenue) * multiplier * 2, BigInteger.Parse(first.mAddGoid));
            CloseOthers();

            // The tip offers the next promotion at the second promotion's level, not at the first's.
            var promotion = Peach.GetCfg<Game.Cfg.Promotion>();
            first.mLevel = promotion.GetPromotionEntry(100010, 1).Level;
            Assert.False(FigureManager.Instance.IsShowTip() && FigureManager.Instance.ItemType == 2 && FigureManager.Instance.ShowItem == first);
            first.mLevel = promotion.GetPromotionEntry(100010, 2).Level;
            Assert.True(FigureManager.Instance.IsShowTip() && FigureManager.Instance.ItemType == 2 && FigureManager.Instance.ShowItem == first);
            first.mLevel = 1;

            // The push has reached the server; the local save is gone; the streamers are rebuilt
            // from the server data that login hands over.
            // Pushes still on their way land first, so that the last one is the newest.
            Host.Wait(0.5f);
            FigureManager.Instance.Save();
            string pushed = UnityEngine.JsonUtility.ToJson(FigureManager.Instance.useItemDateServer);
            // Waits until the server's stored data equals exactly the JSON just saved, so the
            // rebuild below uses what the server holds.
            TestGame.RunUntil(() => TestGame.Server.FindUser(ObtaBex.Utility.GetDeviceId()).Data == pushed);
            File.Delete(Path.Combine(TestGame.DataDir, "Frigure.json"));
            var userInfo = PlayerDataManager.Instance.UserInfo;
            string loginData = userInfo.data;
            // A second FigureManager, built while the login data holds the pushed JSON and the
            // local save file is gone.
            var restarted = new FigureManager();
            try
            {
                userInfo.data = pushed;
                restarted.Init();
            }
            finally
            {
                // The login data is put back and the game's own FigureManager saves again, since
                // its local file was deleted above.
                userInfo.data = loginData;
                FigureManager.Instance.Save();
            }
            Assert.Equal(first.mAddGoid, restarted.GetItemDate(100010).mAddGoid);
            Assert.True(restarted.GetItemDate(100010).mUnclk);
        }
    }
}
