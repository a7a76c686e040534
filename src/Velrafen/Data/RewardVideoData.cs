/*
 * Persists the server timestamp of the last rewarded-video view and exposes it through a static
 * reactive property. Every change to that property is copied into the serialized field and saved.
 */
using System;
using PFramework.Data;
using Velrafen.Server;
using UniRx;
using UnityEngine;
using ObtaBex;

namespace Velrafen.Data
{
    [Serializable]
    public class RewardVideoData:DataBase{
        public override string DataPath => "RewardVideoData";

        public static ReactiveProperty<int> LastRvTime { get; private set; }

        /// <summary>
        /// True while fewer than Consts.rv_interval seconds have passed since LastRvTime on the
        /// server clock. It requires OnLoad to have created LastRvTime.
        /// </summary>
        public static bool IsRvTooFast {
            get{
                var now = ServerManager.ServerTime.Now;
                var lastTime = LastRvTime.Value.UnixTimeStampToDateTime();
                return (now - lastTime).TotalSeconds < Consts.rv_interval;
            }
        }

        [SerializeField]
        private int _lastRvTime;

        protected override void OnLoad()
        {
            base.OnLoad();
            LastRvTime = new ReactiveProperty<int>(_lastRvTime);

            LastRvTime.Subscribe(x => 
            {
                _lastRvTime = x;
                Save();
            });

        }

       

    }
}
