/*
 * Checks that the game's data and assets load. The first test finds every concrete config class in
 * Game.Cfg by reflection, loads each through Peach.GetCfg, and then checks the ids and keys the
 * code looks up. The second loads every prefab under the output Resources folder. It then opens
 * and closes each page with the arguments its callers pass, while watching captured console output
 * for exception lines.
 */
using System;
using System.IO;
using System.Linq;
using Figure;
using Game.Cfg;
using PFramework;
using PFramework.Cfg;
using PFramework.Page;
using UnityEngine;
using Velrafen;
using Xunit;

namespace Game.Tests
{
    public class DataTests
    {
        [Fact]
        public void EveryTableLoadsWithTheRowsTheCodeIndexes()
        {
            var tables = typeof(Role).Assembly.GetTypes()
                .Where(t => t.Namespace == "Game.Cfg" && !t.IsAbstract && t.IsSubclassOf(typeof(CfgBase)))
                .ToList();
            // GetCfg is generic, so each table type is bound with MakeGenericMethod and invoked as
            // a static call with no arguments.
            var getCfg = typeof(Peach).GetMethod(nameof(Peach.GetCfg));
            foreach (var table in tables)
            {
                var cfg = (CfgBase)getCfg.MakeGenericMethod(table).Invoke(null, null);
                Assert.True(cfg != null && cfg.GetEntryCount() > 0, table.Name);
            }
            // Pins the table count at 13, so adding or dropping a table makes this test fail.
            Assert.Equal(13, tables.Count);

            var roles = Peach.GetCfg<Role>().GetEntryList();
            // Role ids run from first_star_id in steps of 10: i = 1 gives first_star_id and i = 10
            // gives first_star_id + 90.
            Assert.Equal(Enumerable.Range(1, 10).Select(i => Consts.first_star_id + (i - 1) * 10), roles.Select(r => r.ID));
            var money = Peach.GetCfg<Money>();
            // Every red packet sku the server knows, from 1 to the length of RedPacketAmounts,
            // must have a Money row.
            for (int sku = 1; sku <= GameServerStandIn.GameServer.RedPacketAmounts.Length; sku++)
            {
                Assert.NotNull(money.GetEntryByKey(sku));
            }
        }

        /// <summary>
        /// Every prefab loads, and every page opens (with the arguments its callers pass) and
        /// closes without an exception; the start's pages (loading, main, balloon) are opened by
        /// the start itself.
        /// </summary>
        [Fact]
        public void EveryPrefabLoadsAndEveryPageOpensAndClosesWithoutAnException()
        {
            TestGame.MainPage();
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string file in Directory.GetFiles(root, "*.prefab.json", SearchOption.AllDirectories))
            {
                // LoadSync takes the path relative to Resources, with forward slashes and without
                // the suffix. For example, Resources/Common/Prefabs/UIToastPopup.prefab.json loads
                // as Common/Prefabs/UIToastPopup.
                string path = Path.GetRelativePath(root, file).Replace('\\', '/').Replace(".prefab.json", "");
                Assert.True(Peach.LoadSync<GameObject>(path) != null, path);
            }

            // The first streamer's level-1 fans entry, passed to the fan gift popup as its callers
            // do.
            var fans = Peach.GetCfg<Fans>().GetFansEntry(Consts.first_star_id, 1);
            var pages = new (string path, object[] args)[]
            {
                (Consts.page_privacy, new object[0]),
                (Consts.figurePath, new object[0]),
                (Consts.SupportPath, new object[] { PopType.FanGiftBag, fans }),
                (Consts.SupportPath, new object[] { PopType.Money }),
                (Consts.redPath, new object[] { 0 }),
                (Consts.PromotionPanelPath, new object[0]),
                (Consts.OfflinePath, new object[0]),
                (Consts.page_sign_in, new object[0]),
                (Consts.page_task, new object[0]),
                (Consts.page_new_player_task, new object[0]),
                (Consts.page_star_gift, new object[0]),
                (Consts.page_star_collect, new object[0]),
                (Consts.page_stage_red_pack, new object[0]),
                ("StageRedPack/Prefabs/UICashRule", new object[0]),
                ("StageRedPack/Prefabs/UIMoney", new object[] { new WithdrawalData { money = "0.3", id = 1 } }),
                ("StageRedPack/Prefabs/UITip", new object[0]),
                (Consts.page_bonus, new object[0]),
                (Consts.page_bonus_help, new object[0]),
                (Consts.page_setting, new object[0]),
                ("Guide/Prefabs/UIGuide", new object[0]),
                ("Common/Prefabs/UIToastPopup", new object[] { "你好" }),
            };

            var original = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                foreach (var (path, args) in pages)
                {
                    // One frame is run so the open can complete on the frame loop before its
                    // result is taken.
                    var awaiter = Peach.OpenPageAsync(path, args).GetAwaiter();
                    TestGame.Frames(1);
                    var page = awaiter.GetResult();
                    Assert.True(page != null, path);
                    page.Close();
                    TestGame.Frames(1);
                    // Checked after each page, so a failure names the page and prints the log so
                    // far.
                    Assert.True(!log.ToString().Contains("[Exception]"), path + "\n" + log);
                }
                // 90 frames let delayed work from the closed pages run. The final check then
                // catches anything it logs.
                TestGame.Frames(90);
            }
            finally
            {
                Console.SetOut(original);
            }
            Assert.DoesNotContain("[Exception]", log.ToString());
        }
    }
}
