/*
 * Sends analytics events through Peach's SDK manager to all platforms. Plain events carry one
 * string that joins the player's uid, red-packet progress and highest star level. Ad events carry
 * the ad placement instead.
 */
using System;
using Figure;
using PFramework;
using PFramework.SdkBridge;
using Singleton;
using Velrafen.Server;
using UnityEngine;

namespace Velrafen
{
    [Serializable]
    public class UidArgs
    {
        public string Uid_Cash_starlevel;
    }

    [Serializable]
    public class RewardVideoArgs
    {
        public string af_adrev_ad_type;

        public RewardVideoArgs(string id)
        {
            af_adrev_ad_type = id;
        }
    }

    public static class EventUtility
    {
        /// <summary>
        /// This one shared instance is overwritten on every read of Uid, so each event gets the
        /// values current at that moment.
        /// </summary>
        private static UidArgs _uid = new UidArgs();

        private static UidArgs Uid
        {
            get
            {
                var player = PlayerDataManager.Instance;
                // For example, uid 42, progress 7 and max star level 3 give "42_7_3".
                _uid.Uid_Cash_starlevel = player.UserInfo.uid.ToString() + "_" +
                                          player.RedPacketInfo.current_progress + "_" +
                                          FigureManager.Instance.useItemDate
                                              .GetMaxStarLevel();
                return _uid;
            }
        }

        public static void LogEvent(string eventName)
        {
            Peach.SdkMgr.LogEvent(eventName, Uid, EventPlatform.All);
            Debug.Log("LogEvent " + eventName + " " + Uid.Uid_Cash_starlevel);
        }

        public static void LogAdEvent(string eventName, string placement)
        {
            Peach.SdkMgr.LogEvent(eventName, new RewardVideoArgs(placement), EventPlatform.All);
            Debug.Log("LogEvent " + eventName + " " + placement);
        }
    }
}
