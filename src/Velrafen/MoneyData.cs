/*
 * Stores the player's money as a decimal string; every set saves it and publishes
 * event_money_change, and the first load seeds it with BornMoney from the first GameSetting entry.
 */
using PFramework;
using PFramework.Data;
using System;
using UnityEngine;

namespace Velrafen
{
    [Serializable]
    public class MoneyData : DataBase
    {
        public override string DataPath => "MoneyData";

        public string Money
        {
            get
            {
                return _money;
            }
            set
            {
                _money = value;
                Save();
                Peach.PublishEvent("event_money_change");
            }
        }

        [SerializeField]
        private string _money = "50000";

        [SerializeField]
        private bool _first = true;

        protected override void OnLoad()
        {
            base.OnLoad();
            // _first is serialized, so the BornMoney seed runs once per save, and the Save below
            // persists the cleared flag.
            if(_first)
            {
                _money = Peach.GetCfg<Game.Cfg.GameSetting>().GetEntryByIndex(0).BornMoney;
                _first = false;
            }
            Save();
        }
    }

}
