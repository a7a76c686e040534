/*
 * Buff bar for the current star. Awake initialises RoleInfoManager, registers for the award and
 * figure-switch events, and starts a one-second tick. AddBuff turns on the awarded buff id for the
 * current role at _curTime and redraws the bar. UpdateBuff gives each slot its buff's icon and
 * remaining seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using PFramework;
using PFramework.Event;
using Singleton;

namespace Velrafen
{
    public class UIBuff : MonoBehaviour
    {
        public UIBuffItem[] uIBuffItems;

        private float _curTime;
        
        private List<Buff> _buffs;
        private int _buffID;
        private void Awake()
        {
            CSharpSingleton<RoleInfoManager>.Instance.Init();
            Peach.RegisterEvent("event_give_star_award", AddBuff, this);
            Peach.RegisterEvent("switch_Figure", UpdateBuff, this);
            Peach.Interval(1,OnUpdate, -1);
        }

        private void OnUpdate(int count)
        {
            CSharpSingleton<RoleInfoManager>.Instance.CheckRoleInfoChange();
            // This counter and RoleInfoManager.curTime both go up by one on each tick. Buff end
            // times set from _curTime are later checked against curTime.
            _curTime++;
        }

        private void UpdateBuff(EventArguments arguments)
        {
            _buffs = CSharpSingleton<RoleInfoManager>.Instance.roleInfoList[StarData.ID.Value].buffList;
            for (int i = 0; i < uIBuffItems.Length; i++)
            {
                // Slot i shows buff i, so the role's buffList must have at least as many entries
                // as uIBuffItems. Remaining time is EndTime minus _curTime; a value of zero or
                // less hides the slot.
                uIBuffItems[i].UpdateBuff(CSharpSingleton<AtlasManager>.Instance.GetSprite(Type.UI, _buffs[i].Icon), (_buffs[i].EndTime - _curTime));
            }
        }

        private void AddBuff(EventArguments arguments)
        {
            // The buff id is read from the first event argument.
            _buffID = arguments.Get<int>(0);
            CSharpSingleton<RoleInfoManager>.Instance.roleInfoList[StarData.ID.Value].SetBuffOn(_buffID, _curTime);
            UpdateBuff(null);
        }
    }
}
