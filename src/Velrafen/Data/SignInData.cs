/*
 * Persists when the sign-in page was last opened. TodayClick compares that timestamp with server
 * time by calendar date. Changes to the static property are copied into the field and saved.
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
    public class SignInData : DataBase
    {
        public override string DataPath => "SignInData";

        public static ReactiveProperty<int> LastClickPageTime { get; private set; }

        /// <summary>
        /// Compares year, month and day rather than a 24-hour window. A click at 23:59 therefore no
        /// longer counts at 00:01 the next day.
        /// </summary>
        public static bool TodayClick
        {
            get
            {
                var nowTime = ServerManager.ServerTime.Now;
                var lastTime = LastClickPageTime.Value.UnixTimeStampToDateTime();

                return nowTime.Year == lastTime.Year && nowTime.Month == lastTime.Month && nowTime.Day == lastTime.Day;
            }
            
        }

        [SerializeField]
        private int _lastClickPageTime;

        protected override void OnLoad()
        {
            base.OnLoad();
            LastClickPageTime = new ReactiveProperty<int>(_lastClickPageTime);

            LastClickPageTime.Subscribe(x =>
            {
                _lastClickPageTime = x;
                Save();
            });
        }
    }
}
