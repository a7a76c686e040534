/*
 * Stores per-star gift state, the player's gift counts and the day's automatic-gift records. Each
 * star entity holds gift elements with cooldown end timestamps. GetAvailableGiftId picks a random
 * gift whose cooldown has ended. Lookups are linear scans that return the first match. On load,
 * the automatic-gift records are cleared when the last automatic gift was not on today's server
 * date.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObtaBex;
using PFramework.Data;
using Velrafen.Server;
using UnityEngine;

namespace Velrafen.Data
{
    
    [Serializable]
    public class AutoGiftInfo
    {
        public int starId;
        public int giftCount;
    }

    [Serializable]
    public class GiftInfo
    {
        [SerializeField]
        public int giftId;
        [SerializeField]
        public int count;

        public override string ToString()
        {
            return $"giftId {giftId} count {count}";
        }
    }

    [Serializable]
    public class StarGiftEntity
    {
        public StarGiftElement GetElement(int giftId)
        {
            foreach(var ele in elements){
                if(ele.id == giftId)
                {
                    return ele;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every element with RemainTime 0 and returns one at random, or −1 if none
        /// qualify. Random.Range with int bounds excludes the maximum, so the index always falls in
        /// [0, Count).
        /// </summary>
        public int GetAvailableGiftId()
        {
            _ids.Clear();
            foreach (var ele in elements)
            {
                if (ele.RemainTime == 0)
                {
                    _ids.Add(ele.id);
                }
            }

            if (_ids.Count == 0)
            {
                return -1;
            }
            else
            {
                return _ids[UnityEngine.Random.Range(0, _ids.Count)];
            }
            
        }


        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append($"===== starId {starId}");
            foreach (var ele in elements)
            {
                sb.Append($"===== element {ele}");
            }

            return sb.ToString();
        }

        [SerializeField]
        public int starId;
        [SerializeField]
        public List<StarGiftElement> elements = new List<StarGiftElement>();

        /// <summary>
        /// Scratch buffer reused by GetAvailableGiftId. It is not marked for serialization and is
        /// cleared on each call.
        /// </summary>
        private List<int> _ids = new List<int>( );
    }

    [Serializable]
    public class StarGiftElement
    {
        /// <summary>
        /// A cdEndTime of 0 means no cooldown. Otherwise this returns the remaining seconds,
        /// truncated and clamped at 0. With 2.9 s left it gives 2, and with 0.5 s left it gives 0,
        /// so the gift already counts as available.
        /// </summary>
        public int RemainTime
        {
            get
            {
                if (cdEndTime == 0)
                {
                    return 0;
                }

                var time = cdEndTime.UnixTimeStampToDateTime();
                var now = ServerManager.ServerTime.Now;
                var remain = (time - now);
                return Mathf.Max(0, (int)remain.TotalSeconds);
            }
        }

        [SerializeField]
        public int id;
        [SerializeField]
        public int cdEndTime;


        public override string ToString()
        {
            return $" id: {id} cdEndTime {cdEndTime}";
        }
    }

    [Serializable]
    public class StarGiftData : DataBase{

        public override string DataPath => "StarGiftData";

        public List<StarGiftEntity> Entities => _entities;

        public List<GiftInfo> GiftInfos => _giftInfos;

        public int LastAutoGiftTime { get => _lastAutoGiftTime; set => _lastAutoGiftTime = value; }

        public List<AutoGiftInfo> AutoGiftInfos => _autoGiftInfos;

        /// <summary>
        /// Same-date check on the server clock. A stored 0 maps to the epoch date, so it never
        /// counts as today.
        /// </summary>
        public bool IsTodayAutoGift{
            get
            {
                var nowTime = ServerManager.ServerTime.Now;
                var lastTime = _lastAutoGiftTime.UnixTimeStampToDateTime();

                return nowTime.Year == lastTime.Year && nowTime.Month == lastTime.Month && nowTime.Day == lastTime.Day;
            }
        }


        [SerializeField]
        private List<StarGiftEntity> _entities = new List<StarGiftEntity>();

        [SerializeField]
        private List<GiftInfo> _giftInfos = new List<GiftInfo>();

        [SerializeField]
        private int _lastAutoGiftTime;

        [SerializeField]
        private List<AutoGiftInfo> _autoGiftInfos = new List<AutoGiftInfo>();

        public StarGiftEntity GetStarGiftEntity(int roleId)
        {
            foreach(var entity in _entities){
                if(entity.starId == roleId)
                {
                    return entity;
                }
            }

            return null;
        }


        public GiftInfo GetGiftInfo(int giftId)
        {
            foreach (var ele in _giftInfos)
            {
                if (ele.giftId == giftId)
                {
                    return ele;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns 0 for an unknown gift, whereas GetGiftInfo returns null.
        /// </summary>
        public int GetGiftCount(int giftId)
        {
            foreach (var ele in _giftInfos)
            {
                if (ele.giftId == giftId)
                {
                    return ele.count;
                }
            }

            return 0;
        }

        public AutoGiftInfo GetAutoGiftInfo(int starId)
        {
            foreach (var ele in _autoGiftInfos)
            {
                if (ele.starId == starId)
                {
                    return ele;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the list only in memory; no Save is called here.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();
            if (!IsTodayAutoGift)
            {
                _autoGiftInfos.Clear();
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("gift infos =======");
            foreach (var ele in _giftInfos)
            {
                sb.AppendLine(ele.ToString());
            }
            sb.AppendLine("entities infos =======");
            foreach (var entity in _entities)
            {
                sb.AppendLine(entity.ToString());
            }

            return sb.ToString();
        }
    }
}
