/*
 * Keeps each figure's progress (id, level, unlock flag, costs and income as decimal strings) and a
 * promotion history, and mirrors both to the server. Init reads the Role, Roles and Promotion
 * configs. Load then restores state from the server user info and the local save, and FirstInit
 * builds ten locked level-1 entries when nothing was restored. Each change method edits the list,
 * calls Save, which writes locally and pushes a JSON copy of id, level, unlock and promotion
 * history, and publishes an event. Amounts are parsed as BigInteger, and Money2Str shortens them
 * for display with 万, 亿 and letter units.
 */
using System.Collections.Generic;
using UnityEngine;
using Velrafen;
using Velrafen.Server;
using System;
using Game.Cfg;
using System.Linq;
namespace Figure
{
    public class FigureManager : Singleton.CSharpSingleton<FigureManager>
    {
        /// <summary>
        /// Local save of the full entries. Load may replace this instance, so read it through
        /// useItemDate each time rather than keeping a reference.
        /// </summary>
        private UseItemDate _useItemDate = new UseItemDate();
        /// <summary>
        /// Server mirror holding only id, level and unlock per entry plus the promotion history.
        /// Load replaces it with the parsed server data.
        /// </summary>
        private UseItemDateServer _useItemDateServer = new UseItemDateServer();
        public UseItemDate useItemDate => _useItemDate;
        public UseItemDateServer useItemDateServer => _useItemDateServer;

        /// <summary>
        /// Number of entries FirstInit builds. UseItemDateInit indexes roleEntryList by position,
        /// so the Role config needs at least this many rows.
        /// </summary>
        private const int figureNum = 10;
        /// <summary>
        /// One ItemLevel per promoted figure. Its videoList has one flag per promotion done, true
        /// when that promotion was taken with a video, so its Count is the promotion count. Load
        /// takes this list from the server data and Save writes it back.
        /// </summary>
        private List<ItemLevel> itemLevellist = new List<ItemLevel>();  
        private Role role;
        private List<RoleEntry> roleEntryList;
        private Roles roles;
        private Promotion promotion;
        public int ItemType { get; set; }
        public ItemDate ShowItem { get; set; }
        public Action FigureAction;
        public void Init()
        {
            // ConfigInit must run first, because FirstInit, through Load and UseItemDateInit,
            // reads roles and roleEntryList.
            ConfigInit();
            FirstInit();
            SetSpriteAtlas();
            Singleton.CSharpSingleton<PopupManager>.Instance.Init();

        }

        async void PushEmptyUserInfo() {
            await ServerManager.UserInfoPushRequest("");
        }
        void ConfigInit()
        {
            role = PFramework.Peach.GetCfg<Role>();
            roleEntryList = role.getEntryList();
            roles = PFramework.Peach.GetCfg<Roles>();
            roles.Init();
            promotion = PFramework.Peach.GetCfg<Promotion>();
        }

        /// <summary>
        /// Builds one entry from the Role row at position index and the Roles row for that id and
        /// level, then appends it. Positions must match list order, since Load rebuilds entries by
        /// index.
        /// </summary>
        void UseItemDateInit(int index, int level, bool isUnlocked)
        {
            ItemDate itemDate = new ItemDate();
            RolesEntry rolesEntry = roles.getRolesEntry(roleEntryList[index].ID, level);
            itemDate.mId = roleEntryList[index].ID;
            // mLastId names the figure whose level gates unlocking in IsShowTip. Positions 0 and 1
            // point at themselves, and every later one points at the previous row, so position 3
            // waits on position 2.
            itemDate.mLastId = index == 0 || index == 1 ? roleEntryList[index].ID : roleEntryList[index - 1].ID;
            itemDate.mLevel = level;
            if (index == 0)
            {
                // The first figure's unlock threshold is fixed at 1 instead of the config
                // Endlevel.
                itemDate.mEndLevel = 1;
            }
            else
            {
                itemDate.mEndLevel = roleEntryList[index].Endlevel;
            }
            itemDate.mUnclkGoid = roleEntryList[index].Expend;
            itemDate.mLevelGoid = rolesEntry.Expend;
            itemDate.mAddGoid = rolesEntry.Revenue;
            itemDate.mUnclk = isUnlocked;
            itemDate.mName = roleEntryList[index].Name;
            itemDate.mPath = roleEntryList[index].Body;
            useItemDate.useItemDateList.Add(itemDate);

        }
        /// <summary>
        /// Restored data wins. The ten defaults are created and pushed only when neither server nor
        /// local data produced entries.
        /// </summary>
        void FirstInit()
        {
            Load();
            if (useItemDate.useItemDateList.Count == 0)
            {
                for (int i = 0; i < figureNum; i++)
                {
                    UseItemDateInit(i, 1, false);
                }
                Save();
            }

            Debug.Log(PlayerDataManager.Instance.UserInfo.data);
        }

        /// <summary>
        /// Returns null for an out-of-range index instead of throwing.
        /// </summary>
        public ItemDate GetItemDataByIndex(int index)
        {
            if (index < 0 || index >= useItemDate.useItemDateList.Count)
            {
                return null;
            }
            return useItemDate.useItemDateList[index];
        }
        UnityEngine.U2D.SpriteAtlas playSpriteAtlas = new UnityEngine.U2D.SpriteAtlas();
        private async void SetSpriteAtlas()
        {
            // The field changes only once the load completes, so callers before then see the
            // previous atlas.
            playSpriteAtlas = await PFramework.Peach.LoadAsync<UnityEngine.U2D.SpriteAtlas>("Figure/Atlas/Atlas");
        }
        public Sprite GetSprite(string path)
        {
            // The reload starts only when the field is null, and this call does not wait for it.
            if (playSpriteAtlas == null)
            {
                SetSpriteAtlas();
            }
            return playSpriteAtlas.GetSprite(path);
        }

        /// <summary>
        /// Sums mAddGoid over unlocked entries only, as BigInteger text, and returns "0" when
        /// nothing is unlocked. Passing true keeps MoneyAdd from overwriting the player's money.
        /// </summary>
        public string GetTotalIncome()
        {
            string income = "0";
            for (int i = 0; i < useItemDate.useItemDateList.Count; i++)
            {
                if (useItemDate.useItemDateList[i].mUnclk)
                {
                    income = MoneyAdd(income,  useItemDate.useItemDateList[i].mAddGoid, true).ToString();
                }
            }
            return income;

        }




        //根据selid 获种某种数据
        public ItemDate GetItemDate(int id)
        {
            // Linear search by figure id that returns null when the id is absent. Callers in this
            // class dereference the result directly, so the id must exist.
            for (int i = 0; i < useItemDate.useItemDateList.Count; i++)
            {
                ItemDate itemDate = useItemDate.useItemDateList[i];
                if (itemDate.mId == id)
                {
                    return itemDate;
                }
            }
            return null;
        }
        /// <summary>
        /// As async void, callers cannot await the push and carry on before it finishes.
        /// </summary>
        public async void Save()
        {
            useItemDate.Save();
            // The first save builds the mirror list. Later saves overwrite it index by index, so
            // both lists must keep the same order and the mirror at least the same length.
            if (useItemDateServer.useItemDateServerList.Count == 0)
            {
                for (int i = 0; i < useItemDate.useItemDateList.Count; i++)
                {
                    ItemDateServer itemDateServer = new ItemDateServer();
                    itemDateServer.mId = useItemDate.useItemDateList[i].mId;
                    itemDateServer.mLevel = useItemDate.useItemDateList[i].mLevel;
                    itemDateServer.mUnclk = useItemDate.useItemDateList[i].mUnclk;
                    useItemDateServer.useItemDateServerList.Add(itemDateServer);
                }
            }
            else
            {
                for (int i = 0; i < useItemDate.useItemDateList.Count; i++)
                {
                    useItemDateServer.useItemDateServerList[i].mId = useItemDate.useItemDateList[i].mId;
                    useItemDateServer.useItemDateServerList[i].mLevel = useItemDate.useItemDateList[i].mLevel;
                    useItemDateServer.useItemDateServerList[i].mUnclk = useItemDate.useItemDateList[i].mUnclk;
                }
            }
            // Attaches the promotion history by reference, so the pushed JSON carries the current
            // itemLevellist.
            useItemDateServer.useItemLevel = itemLevellist;
            await ServerManager.UserInfoPushRequest(JsonUtility.ToJson(useItemDateServer));
        }

        /// <summary>
        /// Server data decides id, level and unlock, and the local save supplies the other fields
        /// when it has entries.
        /// </summary>
        void Load()
        {

            // With no server data, the local save is not read here either, and FirstInit then
            // builds defaults.
            if (PlayerDataManager.Instance.UserInfo.data != "")
            {
                _useItemDateServer = JsonUtility.FromJson<UseItemDateServer>(PlayerDataManager.Instance.UserInfo.data);
                _useItemDate = PFramework.Peach.LoadData<UseItemDate>();
                // The promotion history comes only from the server copy.
                itemLevellist = useItemDateServer.useItemLevel;
                // An empty local save is rebuilt from config at the server's level and unlock
                // state. Income is then scaled by each figure's promotion multiplier, since
                // UseItemDateInit sets only the config revenue.
                if (useItemDate.useItemDateList.Count == 0)
                {
                    for (int i = 0; i < useItemDateServer.useItemDateServerList.Count; i++)
                    {
                        
                            UseItemDateInit(i, useItemDateServer.useItemDateServerList[i].mLevel, useItemDateServer.useItemDateServerList[i].mUnclk);
                             ApplyPromotionMultiplier(useItemDate.useItemDateList[i].mId);
                        
                    }
                }
                else
                {
                    // Otherwise server values overwrite the local id, level and unlock by index,
                    // while income and costs stay as saved locally.
                    for (int i = 0; i < useItemDateServer.useItemDateServerList.Count; i++)
                    {
                        useItemDate.useItemDateList[i].mId = useItemDateServer.useItemDateServerList[i].mId;
                        useItemDate.useItemDateList[i].mLevel = useItemDateServer.useItemDateServerList[i].mLevel;
                        useItemDate.useItemDateList[i].mUnclk = useItemDateServer.useItemDateServerList[i].mUnclk;
                    }
                }
            }
        }
        /// <summary>
        /// 做晋升
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isVideo"></param>
        public void ItemUpgrade(int id, bool isVideo)
        {
            // Records one promotion for id and recomputes its income from the level-1 Roles
            // revenue times the product of all promotion rewards. It resets the level cost to the
            // level-1 Expend, then saves and announces the income change.
            ItemLevel itemLevel;
            RolesEntry rolesEntry = roles.getRolesEntry(id, 1);
            // The first promotion for an id creates its ItemLevel, and later ones append to
            // videoList.
            itemLevel = itemLevellist.Find((ItemLevel temp) => { return temp.mID == id; });
            if (itemLevel != null)
            {
                itemLevel.videoList.Add(isVideo);
            }
            else
            {
                itemLevel = new ItemLevel();
                itemLevel.mID = id;
                itemLevel.videoList.Add(isVideo);
                itemLevellist.Add(itemLevel);
            }
            string product = rolesEntry.Revenue;
            int num = itemLevel.videoList.Count;
            PromotionEntry promotionEntry = promotion.GetPromotionEntry(id, num);
            // Example: revenue "500" with a multiplier of 6 gives "3000".
            product = MoneyTake(product, GetPromotionMultiplier(id).ToString(), true).ToString();
            useItemDate.useItemDateList.Find(Temp => Temp.mId == id).mAddGoid = product;
            useItemDate.useItemDateList.Find(Temp => Temp.mId == id).mLevelGoid = rolesEntry.Expend;
            Save();
            PFramework.Peach.PublishEvent("event_star_income_chagne");

        }

        /// <summary>
        /// Multiplies, in order, the RVreward of each promotion taken with a video and the Reward
        /// of each taken without; with no history the result is 1. Example: flags [true, false],
        /// with RVreward 3 at step 1 and Reward 2 at step 2, give 6.
        /// </summary>
        int GetPromotionMultiplier(int id)
        {
            ItemLevel itemLevel = itemLevellist.Find(Temp => Temp.mID == id);
            if (itemLevel != null)
            {
                int promotionCount = itemLevel.videoList.Count;
                int product = 1;
                for (int i = 0; i < promotionCount; i++)
                {
                    PromotionEntry promotionEntry = promotion.GetPromotionEntry(id, i + 1);
                    product = product * (itemLevel.videoList[i] ? promotionEntry.RVreward : promotionEntry.Reward);
                }
                return product;
            }
            return 1;
        }

        //获取已解锁星秀数量
        public int GetCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < useItemDate.useItemDateList.Count; i++)
                {
                    if (useItemDate.useItemDateList[i].mUnclk) 
                    { 
                        count++;
                    }
                }
                return count;
            }
        }

        //获取晋升的星秀lv
        public int GetLevelCount(int id)
        {
            // Promotion level is the promotion count plus one, so none recorded gives 1 and two
            // recorded give 3.
            ItemLevel itemLevel = itemLevellist.Find(Temp => Temp.mID == id);
            int level = 1;
            if (itemLevel != null)
            {
                level = itemLevel.videoList.Count + 1;
            }
            return level;
        }
        /// <summary>
        /// Multiplies the entry's current income by the promotion multiplier. Applying it twice
        /// would multiply twice, so Load calls it only right after rebuilding an entry from config.
        /// </summary>
        void ApplyPromotionMultiplier(int id)
        {

            string income = useItemDate.useItemDateList.Find(Temp => Temp.mId == id).mAddGoid;
            income = MoneyTake(income, GetPromotionMultiplier(id).ToString(), true).ToString();
            useItemDate.useItemDateList.Find(Temp => Temp.mId == id).mAddGoid = income;
        }
        //解锁
        public void ItemUnlock(int id)
        {
            // Unlocks first, so GetCount in the logged event name already includes this figure. An
            // unknown id throws here.
            GetItemDate(id).mUnclk =true;
            
            // Opens the red-pack popup with the Role config's UnlockMoney for this figure.
            PopupManager.Instance.OpenRed(role.GetRoleEntry(id).UnlockMoney);
            Save();
            PFramework.Peach.PublishEvent("event_star_income_chagne");
            PFramework.Peach.PublishEvent("event_unlock_star", id);
            EventUtility.LogEvent("cus_jiesuo_click_1" + GetCount);
        }

        //做升级
        public void ItemAddGold(int id, int gold)
        {
            ItemDate itemDate = GetItemDate(id);
            // Adds gold to the figure's income, not to the player's money, because MoneyAdd gets
            // true.
            itemDate.mAddGoid = MoneyAdd(itemDate.mAddGoid, gold.ToString(), true).ToString();
            Save();
        }

        /// <summary>
        /// 做升级 传入数值是添加数值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public int ItemAddLevel(int id, int level)
        {
            // Adds level to the current level as a delta, not a target, then looks up the Roles
            // row for the new level.
            GetItemDate(id).mLevel += level;
            RolesEntry rolesEntry = roles.getRolesEntry(id, GetItemDate(id).mLevel);
            // With no row for the new level, the figure is set to level 999 and income and cost
            // are left unchanged.
            if (rolesEntry == null)
            {
                GetItemDate(id).mLevel = 999;
                Save();
                PFramework.Peach.PublishEvent("event_star_level_changed", id);
                return GetItemDate(id).mLevel;
            }
            string income = rolesEntry.Revenue;
            // Income is the new level's revenue times the promotion multiplier, so promotions stay
            // applied after levelling.
            income = MoneyTake(income, GetPromotionMultiplier(id).ToString(), true).ToString();
            GetItemDate(id).mAddGoid = income;
            GetItemDate(id).mLevelGoid = rolesEntry.Expend;
            Save();
            if (id == Consts.first_star_id)
            {
                EventUtility.LogEvent("cus_jiesuo_click_1" + GetItemDate(id).mLevel);
            }
            PFramework.Peach.PublishEvent("event_star_level_changed", id);
            return GetItemDate(id).mLevel;
        }

        //获取是否出现红点

        /// <summary>
        /// ItemType 0 为没有红点 1升级 2晋升 3 20连升级
        /// </summary>
        /// <returns></returns>
        public bool IsShowTip()
        {
            // Checks entries in list order and stops at the first match. A locked entry that can
            // be unlocked sets ItemType 1 and an unlocked entry due a promotion sets 2. Only when
            // none match does CanAffordTwentyLevels try type 3, and ItemType and ShowItem are
            // cleared when nothing applies.
            for (int i = 0; i < useItemDate.useItemDateList.Count; i++)
            {
                if (!useItemDate.useItemDateList[i].mUnclk)
                {
                    // A locked figure can be unlocked once the figure named by mLastId reaches
                    // this figure's mEndLevel.
                    bool canUnlock = GetItemDate(useItemDate.useItemDateList[i].mLastId).mLevel >= GetItemDate(useItemDate.useItemDateList[i].mId).mEndLevel;
                    // For id 100020 the gate is the level of Consts.first_star_id instead of the
                    // mLastId figure.
                    if (100020 == useItemDate.useItemDateList[i].mId)
                    {
                        canUnlock = GetItemDate(Consts.first_star_id).mLevel >= (GetItemDate(useItemDate.useItemDateList[i].mId).mEndLevel);
                    }
                    if (canUnlock)
                    {
                        ItemType = 1;
                        ShowItem = useItemDate.useItemDateList[i];
                        return true;
                    }
                }
                else
                {
                    // Only figures with a recorded promotion are checked here, so a figure never
                    // promoted does not set type 2 in this loop.
                    ItemLevel itemLevel = itemLevellist.Find(Temp => Temp.mID == useItemDate.useItemDateList[i].mId);
                    if (itemLevel != null)
                    {
                        int promotionCount = itemLevel.videoList.Count;
                        PromotionEntry promotionEntry = promotion.GetPromotionEntry(itemLevel.mID, promotionCount + 1);
                        // A promotion is offered while fewer than PromotCount promotions are done,
                        // once the level reaches the next promotion entry's level.
                        if (promotionCount < promotion.PromotCount(itemLevel.mID) && useItemDate.useItemDateList[i].mLevel >= promotionEntry.Level)
                        {
                            ItemType = 2;
                            ShowItem = useItemDate.useItemDateList[i];
                            return true;
                        }
                    }

                }
            }

            if (CanAffordTwentyLevels())
            {
                return true;
            }
            ShowItem = null;
            ItemType = 0;
            return false;
        }

        /// <summary>
        /// For each unlocked figure below level 80, sums the Expend of levels level through
        /// level+20 inclusive, so level 10 sums rows 10 to 30. It sets type 3 for the first figure
        /// whose total the player's money covers. Each of those levels needs a Roles row.
        /// </summary>
        bool CanAffordTwentyLevels()
        {
            for (int i = 0; i < useItemDate.useItemDateList.Count; i++)
            {
                if (useItemDate.useItemDateList[i].mUnclk && useItemDate.useItemDateList[i].mLevel < 80)
                {
                    int level = useItemDate.useItemDateList[i].mLevel;
                    int to = level + 20;
                    string cost = "0";
                    for (int lv = level; lv <= to; lv++)
                    {
                        RolesEntry rolesEntry = roles.getRolesEntry(useItemDate.useItemDateList[i].mId, lv);
                        cost = MoneyAdd(cost, rolesEntry.Expend, true).ToString();
                    }

                    if (IsMeet(PlayerDataManager.Instance.moneyData.Money, cost))
                    {
                        ItemType = 3;
                        ShowItem = useItemDate.useItemDateList[i];
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Once every promotion counted by PromotCount is done, returns 1000000, so IsPromotionShow
        /// stays false for any level below that. Otherwise returns the Level of the next entry,
        /// which is entry 1 when no history exists.
        /// </summary>
        int GetNextPromotionLevel(int id)
        {
            ItemLevel item = itemLevellist.Find(temp => temp.mID == id);
            if (item != null)
            {
                int lastNum = item.videoList.Count;
                if (lastNum >= promotion.PromotCount(id))
                {
                    return 1000000;
                }
                return promotion.GetPromotionEntry(id, lastNum + 1).Level;
            }
            return promotion.GetPromotionEntry(id, 1).Level;
        }

        public int GetPromotionNum(int id)
        {
            ItemLevel item = itemLevellist.Find(temp => temp.mID == id);
            int lastNum = 0;
            if (item != null)
            {
                lastNum = item.videoList.Count;
            }
            return lastNum;
        }

        public bool IsPromotionShow(int id, int level)
        {
            // True once level has reached the level GetNextPromotionLevel gives.
            return level >= GetNextPromotionLevel(id);
        }
        public bool IsBalloon()
        {
            // True as soon as any promotion is recorded. Otherwise it compares the first entry's
            // level with gameSetting.MoneyLevel, so the list must not be empty.
            if (itemLevellist.Count> 0)
            {
                return true;
            }
            return useItemDate.useItemDateList[0].mLevel >= PlayerDataManager.Instance.gameSetting.MoneyLevel;

        }


        #region 表示算法

        //比较
        public bool IsMeet(string one, string two)
        {
            // Returns whether one is numerically at least two. Both must be plain integer text,
            // since BigInteger.Parse throws on empty or non-numeric input.
            System.Numerics.BigInteger money = System.Numerics.BigInteger.Parse(one);
            System.Numerics.BigInteger target = System.Numerics.BigInteger.Parse(two);

            return money.CompareTo(target) >= 0;
        }
        //乘法
        public System.Numerics.BigInteger MoneyTake(string one, string two, bool isShow = false)
        {
            // With isShow false, the default, the product also replaces the player's money. Every
            // call in this class passes true, so only the value is returned.
            System.Numerics.BigInteger oneBig = System.Numerics.BigInteger.Parse(one);
            System.Numerics.BigInteger twoBig = System.Numerics.BigInteger.Parse(two);
            System.Numerics.BigInteger number = oneBig * twoBig;
            if (!isShow)
            {
                PlayerDataManager.Instance.moneyData.Money = number.ToString();

            }

            return number;

        }

        //减法
        public System.Numerics.BigInteger MoneyRemove(string one, string two, bool isShow = false)
        {
            System.Numerics.BigInteger oneBig = System.Numerics.BigInteger.Parse(one);
            System.Numerics.BigInteger twoBig = System.Numerics.BigInteger.Parse(two);
            // The difference may be negative, and with isShow false it is written to the player's
            // money as is.
            System.Numerics.BigInteger number = oneBig - twoBig;
            if (!isShow)
            {
                PlayerDataManager.Instance.moneyData.Money = number.ToString();

            }

            return number;

        }

        //加法
        public System.Numerics.BigInteger MoneyAdd(string one, string two, bool isShow = false)
        {

            System.Numerics.BigInteger oneBig = System.Numerics.BigInteger.Parse(one);
            System.Numerics.BigInteger twoBig = System.Numerics.BigInteger.Parse(two);
            // With isShow false the sum is logged and written to the player's money.
            System.Numerics.BigInteger number = oneBig + twoBig;
            if (!isShow)
            {
                Debug.Log(two + "==" + number.ToString() + "==" + one);
                PlayerDataManager.Instance.moneyData.Money = number.ToString();
            }
            return number;

        }
        #endregion


        public string ToMoneyShowStr(System.Numerics.BigInteger bi)
        {
            return ToMoneyShowStr(bi.ToString());
        }

        /// <summary>
        /// Letter units for Money2Str: 'a' covers 12 to 14 digits, and each later letter covers
        /// three more digits.
        /// </summary>
        public string unit = "abcdefghijklmnopqrstuvwxyz";


        /// <summary>
        /// 钱显示趣味7  14  21
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public string ToMoneyShowStr(string content)
        {
            return Money2Str(content);
        }
        /// <summary>
        /// 钱显示趣味
        /// </summary>
        /// <param name="bigStr"></param>
        /// <returns></returns>
        public String Money2Str(string bigStr)
        {
            // Under 5 digits the text is returned as is. From 5 to 8 digits the part above 10^4
            // gets 万, so "123456" gives "12.34万". From 9 to 11 digits the part above 10^8 gets 亿,
            // so "123456789" gives "1.23亿".
            int length = bigStr.Length;
            if (length < 5)
            {
                return bigStr;
            }
            if (length < 9)
            {
                return DiscardNumber(bigStr, 4, 2) + "万";
            }
            if (length < 12)
            {
                return DiscardNumber(bigStr, 8, 2) + "亿";
            }
            //12位之后每3位用一次单位(*1,000)代替
            int cycle = (length - 12) / 3;//这是除以3	取整，循环次数
            int unitLength = unit.Length;
            if (cycle < unitLength)
            {
                // Keeps one to three leading digits. Example: "123456789012" has 12 digits, so
                // cycle is 0, 11 digits are dropped and the result is "1.23a".
                return DiscardNumber(bigStr, 11 + cycle * 3, 2) + GetUnitByOffsetCount(cycle);
            }

            // Past the 26 single letters, two letters are used: cycle 26 gives cycle2 0 and offset
            // 0, so "aa", and cycle 27 gives "ab".
            int cycle2 = cycle / unitLength - 1;
            int offset = cycle % unitLength;
            if (cycle2 < unitLength)
            {
                return DiscardNumber(bigStr, 11 + cycle * 3, 2) + GetUnitByOffsetCount(cycle2) + GetUnitByOffsetCount(offset);
            }

            // From cycle 702 on, where cycle2 reaches 26, a fixed "999+zz" is returned.
            string numUnit = "+zz";
            Debug.Log(string.Format("-------------{0}", cycle));


            return "999" + numUnit;
        }

        private string GetUnitByOffsetCount(int count)
        {
            // The modulo keeps the index within the letters of unit.
            return unit[count % unit.Length].ToString();
        }
        /// <summary>
        /// 丢弃后边的数字，加上固定位数的尾号
        /// </summary>
        /// <param name="content">字符串</param>
        /// <param name="discardCount">丢弃的位数</param>
        /// <param name="retainCount">保留<小数点后后>的位数</param>
        /// <returns></returns>
        private string DiscardNumber(string content, int discardCount, int retainCount)
        {
            // Drops the last discardCount digits and keeps the rest as the integer part. The first
            // retainCount dropped digits become decimals, with trailing zeros trimmed: "120000"
            // with 4 gives "12" and "125000" gives "12.5". The trimming assumes two decimals, as
            // every caller passes 2.
            int endIndex = content.Length - discardCount;
            //整数部分
            string num = content.Substring(0, endIndex);
            //小数部分
            string retainNum = content.Substring(endIndex, retainCount);
            if ("00".Equals(retainNum))
            {
                return num;
            }
            else if (retainNum.EndsWith("0"))
            {
                return num + "." + retainNum.Substring(0, 1);
            }
            return num + "." + retainNum;
        }

    }


}
