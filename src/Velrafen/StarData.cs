/*
 * Persists the selected star id, whether the free double is still available and how many times
 * fans were bought. Each is a static ReactiveProperty that writes back to its field and saves on
 * every change.
 */
using PFramework;
using PFramework.Data;
using PFramework.Event;
using System;
using System.Numerics;
using UnityEngine;
using UniRx;
namespace Velrafen
{
    [Serializable]
    public class StarData : DataBase
    {
        [SerializeField] public int _id = Consts.first_star_id;
        [SerializeField] public bool _freeDouble = true;
        [SerializeField] public int _buyFanTimes = 0;
        public override string DataPath => "StarData";
        public static ReactiveProperty<int> ID { get; private set; }
        public static ReactiveProperty<bool> FreeDouble { get; private set; }
        public static ReactiveProperty<int> BuyFanTimes { get; private set; }
        protected override void OnLoad()
        {
            base.OnLoad();

            ID = new ReactiveProperty<int>(_id);
            // Besides saving, each id change publishes switch_Figure with the new id. Because
            // subscribing pushes the current value, this also fires once during OnLoad.
            ID.Subscribe(value =>
            {
                _id = value;
                Peach.PublishEvent("switch_Figure",value);
                Save();
            });

            FreeDouble = new ReactiveProperty<bool>(_freeDouble);
            FreeDouble.Subscribe(value =>
            {
                _freeDouble = value;
                Save();
            });

            BuyFanTimes = new ReactiveProperty<int>(_buyFanTimes);
            BuyFanTimes.Subscribe(value =>
            {
                _buyFanTimes = value;
                Save();
            });
        }
    }
}
