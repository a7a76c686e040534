/*
 * Serializable records for figure items: ItemDate holds an item's full local state, with level
 * price and income kept as strings and the unlock price as a long, while ItemDateServer keeps only
 * id, level and unlock flag, and ItemLevel holds per-entry ad-claim flags. UseItemDate is a
 * DataBase with DataPath "Frigure" wrapping the item list and offers two aggregates over it, and
 * UseItemDateServer groups the reduced records with the ad-claim lists.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Figure
{
    [System.Serializable]
    public class ItemDate
    {
        public int mId;
        public int mLastId;
        public int mLevel;//等级
        public int mEndLevel; //结束等级
        public long mUnclkGoid; //解锁价格
        public string mLevelGoid; //等级价格
        public string mAddGoid; //收益
        public bool mUnclk; //解锁状态
        public string mName;
        public string mPath;
    }

    [System.Serializable]
    public class ItemDateServer
    {
        public int mId;
        public int mLevel;//等级
        public bool mUnclk;//解锁状态
    }

    [System.Serializable]
    public class ItemLevel
    {
        public int mID;
        public List<bool> videoList = new List<bool>();//广告  false为未领取 true为已领取
    }

    [System.Serializable]
    public class UseItemDate : PFramework.Data.DataBase
    {
        [SerializeField]
        public List<ItemDate> useItemDateList = new List<ItemDate>();

        public override string DataPath => "Frigure";
        
        /// <summary>
        /// Counts the items whose mUnclk is true, so an empty list gives 0.
        /// </summary>
        public int GetUnlockedStarCount()
        {
            int unlockedStarCount = 0;
            foreach (var item in useItemDateList)
            {
                if (item.mUnclk)
                {
                    unlockedStarCount++;
                }
            }
            return unlockedStarCount;
        }
        
        /// <summary>
        /// The maximum starts at 0, so an empty list, or one whose levels are all 0 or below,
        /// returns 0; levels 3, 7 and 5 give 7.
        /// </summary>
        public int GetMaxStarLevel()
        {
            int maxStarLevel = 0;
            foreach (var item in useItemDateList)
            {
                if (item.mLevel > maxStarLevel)
                {
                    maxStarLevel = item.mLevel;
                }
            }
            return maxStarLevel;
        }
    }

    [System.Serializable]
    public class UseItemDateServer
    {
        [SerializeField]
        public List<ItemDateServer> useItemDateServerList = new List<ItemDateServer>();
        [SerializeField]
        public List<ItemLevel> useItemLevel = new List<ItemLevel>();
    }
}
