/*
 * Singleton that owns one RoleInfo per Role config ID, keyed by ID, and a curTime clock counted in
 * whole ticks. Init skips IDs already present, so calling it again keeps the existing RoleInfo
 * objects. The update methods refresh either every role or only the current star (StarData.ID)
 * against curTime. CheckRoleInfoChange advances the clock and announces buff expiry, and
 * CalculateTotalIncome sums the revenue of unlocked roles as BigInteger text.
 */
using System.Collections.Generic;
using System.Numerics;
using Game.Cfg;
using PFramework;
using Singleton;
using UnityEngine;

namespace Velrafen
{
    public class RoleInfoManager : CSharpSingleton<RoleInfoManager>
    {
        public long totalRevenue;
        public string totalIncome = "0";
        public Dictionary<int, RoleInfo> roleInfoList = new Dictionary<int, RoleInfo>();

        public float curTime = 0;
        
        public int curRoleCount = 0;
        
        private Game.Cfg.Role _role;

        private bool _needUpdate;
        public void Init()
        {
            _role = Peach.GetCfg<Game.Cfg.Role>();
            List<RoleEntry> entries = _role.getEntryList();
            for (int i = 0; i < entries.Count; i++)
            {
                if (!roleInfoList.ContainsKey(entries[i].ID))
                {
                    roleInfoList.Add(entries[i].ID, new RoleInfo(entries[i]));
                }
            }
        }

        public void UpdateAllRoleInfo()
        {
            foreach (var roleInfo in roleInfoList)
            {
                roleInfo.Value.UpdateRoleInfo(curTime);
            }
        }

        /// <summary>
        /// 刷新当前明星信息
        /// </summary>
        public void UpdateRoleInfo()
        {
            // Throws KeyNotFoundException if the current star ID has no entry.
            roleInfoList[StarData.ID.Value].UpdateRoleInfo(curTime);
        }

        /// <summary>
        /// 计算解锁角色总收益
        /// </summary>
        public void CalculateTotalIncome()
        {
            totalRevenue = 0;
            curRoleCount = 0;
            totalIncome = "0";
            foreach (var roleInfo in roleInfoList)
            {
                // Summing stops at the first locked role instead of skipping it. Only the unlocked
                // roles that come before it in dictionary enumeration order are counted.
                if (!roleInfo.Value.Unlock)
                    return;
                curRoleCount += 1;
                // Revenue strings are parsed as BigInteger, so incomes larger than a long still
                // add up exactly.
                totalIncome = (BigInteger.Parse(totalIncome) + BigInteger.Parse(roleInfo.Value.Revenue)).ToString();
            }
        }

        public RoleInfo GetRoleInfoByID(int id)
        {
            return roleInfoList[id];
        }
        
        public RoleInfo GetCurRoleInfo()
        {

            return roleInfoList[StarData.ID.Value];
        }

        public void CheckRoleInfoChange()
        {
            // Each call is one tick; UIBuff makes this call once per second.
            curTime++;
            foreach (var roleInfo in roleInfoList)
            {
                if (roleInfo.Value.CheckBuffChange(curTime))
                {
                    Peach.PublishEvent("event_star_income_chagne");
                    // The loop returns after the first changed role, so at most one event is
                    // published per tick. Expired buffs on other roles remain unmarked and are
                    // found on later ticks.
                    return;
                }
            }

        }
    }
}
