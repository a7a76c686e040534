/*
 * Tests the new-player guide in two ways. The first test runs the player twice against one fresh
 * data directory with scripted commands. It splits each run's output at the screen dumps and
 * matches guide texts and hierarchy lines, while GuideData.json carries the step from the first
 * run to the second. The second test works on the in-process main page: it sets the guide flags so
 * that a purchase reaching a promotion level shows the promotion guide.
 */
using System.IO;
using Figure;
using PFramework;
using Player;
using UnityEngine;
using Velrafen;
using Xunit;

namespace Game.Tests
{
    public class GuideTests
    {
        [Fact]
        public void NewPlayerWalksTheGuideSteps_ARestartResumesAtTheSavedStep()
        {
            string dir = TestGame.NewDataDir();
            string guide = Path.Combine(dir, "GuideData.json");
            // Splitting at the screen marker leaves the output before the first dump in
            // screens[0], so screens[1] is the first screen.
            string[] screens = TestGame.RunPlayer(dir,
                "wait 2;click agreeButton;click BtnStartGame;wait 2;screen;click unlockBtn;wait 0.3;screen").Split("> screen");
            // Step 0: the streamer list, with the guide's own card (Role1Info) pointing at the unlock.
            Assert.Contains("\nFigure\n", screens[1]);
            Assert.Contains("主人！点击解锁按钮获得我吧～", screens[1]);
            // The regex requires the unlock button to sit under the non-interactable
            // roletransform, with any deeper-indented lines in between.
            Assert.Matches(@"  roletransform \[button, not interactable\]\n(    .*\n)*    unlockBtn \[button\]", screens[1]);
            // Step 1: the list is closed and the buy button is lifted above the guide.
            Assert.DoesNotContain("\nFigure\n", screens[2]);
            Assert.Contains("购买更多粉丝可以提升收益还可以解锁更高级的主播哦～", screens[2]);
            Assert.Contains("  outTransform\n    btnBuyFan [button]", screens[2]);
            // Step 1 is saved to disk after the unlock, and the second run resumes from it.
            Assert.Contains("\"_step\":1", File.ReadAllText(guide));

            // This run resumes at step 1: two buys walk through the buy texts, then a click
            // anywhere ends the guide and step 4 is saved.
            screens = TestGame.RunPlayer(dir,
                "wait 2;click BtnStartGame;wait 2;screen;click btnBuyFan;wait 0.3;screen;click btnBuyFan;wait 0.3;screen;click btnAny;wait 0.3;screen")
                .Split("> screen");
            Assert.Contains("购买更多粉丝可以提升收益还可以解锁更高级的主播哦～", screens[1]);
            Assert.Contains("  outTransform\n    btnBuyFan [button]", screens[1]);
            Assert.Contains("升级成功！！记住长按可以持续升级哦～", screens[2]);
            Assert.Contains("  outTransform\n    btnBuyFan [button]", screens[2]);
            Assert.Contains("左滑可以快速打开主播列表哦～快去试试吧～", screens[3]);
            Assert.DoesNotContain("outTransform", screens[3]);
            Assert.DoesNotContain("UIGuide", screens[4]);
            Assert.Contains("\"_step\":4", File.ReadAllText(guide));
        }

        [Fact]
        public void PromotionGuidePointsAtBtnLVUpUntilItIsPressed()
        {
            UIMain main = TestGame.MainPage();
            // A frame first: the game's async work started here then resumes on the frame loop,
            // not on xunit's context, which would wait for it at the end of the test.
            TestGame.Frames(1);
            Transform parent = main.btnLVUp.transform.parent;
            StarData.ID.Value = 100010;
            ItemDate first = FigureManager.Instance.GetItemDate(100010);
            first.mUnclk = true;
            // The first streamer is set one level below its next promotion level, so one buy
            // reaches it and triggers the promotion guide.
            first.mLevel = Peach.GetCfg<Game.Cfg.Promotion>()
                .GetPromotionEntry(100010, FigureManager.Instance.GetPromotionNum(100010) + 1).Level - 1;
            Peach.PublishEvent("event_star_income_chagne");
            PlayerDataManager.Instance.moneyData.Money = "1000000000000";
            // The fan guide is marked done and the promotion guide is not, so only the promotion
            // step can appear.
            GuideData.FanGuide.Value = true;
            GuideData.PromotionGuide.Value = false;

            Host.Click("btnBuyFan");
            TestGame.RunUntil(() => TestGame.Page<UIGuide>() != null);
            UIGuide guide = TestGame.Page<UIGuide>();
            Assert.Equal("晋级高级主播后我会有更大的潜力，来为主人赚取更多的收益哦～", guide.txtChat.text);
            // The guide lifts the level-up button by reparenting it under its outTransform.
            Assert.Same(guide.outTransform, main.btnLVUp.transform.parent);

            // The press marks the guide done, closes it and returns the button to its original
            // parent.
            Host.Click("BtnLVUp");
            Assert.True(GuideData.PromotionGuide.Value);
            Assert.True(guide.IsClosed);
            Assert.Same(parent, main.btnLVUp.transform.parent);
            TestGame.RunUntil(() => TestGame.Page<global::Temp.PromotionPanel>() != null);
            // Closes the promotion panel the press opened and runs a frame so the close completes.
            TestGame.Page<global::Temp.PromotionPanel>().Close();
            TestGame.Frames(1);
        }
    }
}
