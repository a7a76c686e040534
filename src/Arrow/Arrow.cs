/*
 * Declares ad-format and ad-event enums plus two channel interfaces: ChannelIntent checks an int
 * module id before consuming a JSONObject, ChannelListener takes raw JSON from Android. Inside
 * this namespace these enums shadow the same-named imported ones.
 */
using Bramero.Sdk;
using UnityEngine;

namespace Arrow
{
    public enum AdType
    {
        BANNER = 0,
        INTERSTITIAL = 1,
        REWARDVIDEO = 2,
        SPLASH = 3,
        NATIVE = 4,
        FLOAT = 5,
        UNKNOWN = 6
    }


    public enum AdAction
    {
        READY = 0,
        SHOWN = 1,
        OPENED = 2,
        CLICKED = 3,
        CLOSED = 4,
        ERROR = 5,
        PLAYENDED = 6,
        REWARDED = 7,
        UNKNOWN = 8
    }

    public interface ChannelIntent
    {
        bool IsConsume(int moduleName);

        void Consume(JSONObject obj);
    }

    public interface ChannelListener
    {
        void AndroidCall(string json);
    }
}
