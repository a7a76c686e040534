/*
 * Runtime data for one role. The constructor copies display assets from its RoleEntry and creates
 * one Buff for each Gift config entry except the last three. UpdateRoleInfo reads level, cost,
 * name, unlock state and base revenue from FigureManager's ItemDate. CalculateTotalBuff then
 * multiplies that revenue by 1 plus the rates of the buffs still running at the given time and
 * copies the result into Income. Money values are kept as strings and scaled through
 * FigureManager.MoneyTake. CheckBuffChange marks expired buffs and reports whether any expired
 * since the last check.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using Game.Cfg;
using PFramework;

namespace Velrafen
{
    public class RoleInfo
    {
        private Game.Cfg.Gift _gift;
        public List<Buff> buffList = new List<Buff>();
        
        public int _ID;
        private int _lv;
        public int promotionLV;
        private string _income;
        private string _revenue;
        private string _expend;
        private string _name;
        private bool _unlock;
        private int _index;

        private Figure.ItemDate _itemDate;
        
        public string head;
        public string animation;
        public string bg;

        
        public string Income
        {
            get => _income;
            set => _income = value;
        }

        public string Revenue
        {
            get => _revenue;
            set => _revenue = value;
        }

        public bool Unlock
        {
            get => _unlock;
            set => _unlock = value;
        }

        public string Expend
        {
            get => _expend;
            set => _expend = value;
        }

        public int Lv
        {
            get => _lv;
            set => _lv = value;
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public RoleInfo(RoleEntry entry)
        {
            _ID = entry.ID;
            _gift = Peach.GetCfg<Game.Cfg.Gift>();
            // The last three gift entries are skipped. For example, with 8 entries, buffs are
            // built from indices 0 to 4.
            for (int i = 0; i < _gift.GetEntryCount() - 3; i++)
            {
                buffList.Add(new Buff(_gift.GetEntryByIndex(i)));
            }

            head = entry.Head;
            bg = entry.Background;
            animation = entry.Animation;
        }

        public void UpdateRoleInfo(float time)
        {
            _itemDate = Singleton.CSharpSingleton<Figure.FigureManager>.Instance.GetItemDate(_ID);
            _lv = _itemDate.mLevel;
            Expend = _itemDate.mLevelGoid;
            Name = _itemDate.mName;
            Unlock = _itemDate.mUnclk;
            promotionLV = _itemDate.mEndLevel;
            //--------------------------粉丝加成-------------------------//
            _revenue = _itemDate.mAddGoid;
            // Example: with an ID 20 above first_star_id and level 5, the integer division gives
            // 2, and 2*999 + 4 = 2002.
            _index = (_ID - Consts.first_star_id) / 10 * 999 + _lv - 1;
            
            CalculateTotalBuff(time);
        }

        /// <summary>
        /// Every buff whose Id matches is refreshed with the current time.
        /// </summary>
        public void SetBuffOn(int id, float curTime)
        {
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].Id == id)
                {
                    buffList[i].RefreshBuff(curTime);
                }
            }
        }

        public void CalculateTotalBuff(float time)//计算buff收益
        {
            // Example: two running buffs with Rate 0.5 and 1 give a multiplier of 2.5. A buff
            // whose EndTime equals time still counts as running.
            float multiplier = 1;
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].EndTime >= time)
                {
                    multiplier += buffList[i].Rate;
                }
            }
            
            
           // The multiplier is passed to MoneyTake as a string, and the result replaces the
           // revenue and income strings.
           _revenue = Singleton.CSharpSingleton<Figure.FigureManager>.Instance.MoneyTake(_revenue, multiplier.ToString(), true).ToString();
           _income = _revenue;
        }

        private bool _isChange;
        /// <summary>
        /// Only a change from valid to expired is counted, and isInvalid stays set. Each expiry is
        /// therefore reported only once.
        /// </summary>
        public bool CheckBuffChange(float time)
        {
            _isChange = false;
            for (int i = 0; i < buffList.Count; i++)
            {
                if (!buffList[i].isInvalid && buffList[i].EndTime < time)
                {
                    buffList[i].isInvalid = true;
                    _isChange = true;
                }
            }

            return _isChange;
        }
    }
}
