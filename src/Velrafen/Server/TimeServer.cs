using System;

namespace Velrafen.Server
{
    /// <summary>
    /// Implicit values 0 to 3, so add new sources at the end to keep existing numbers.
    /// </summary>
    public enum RedPacketSourceType
    {
        /// <summary>
        /// 红包宝箱
        /// </summary>
        RedPacketBox,
        /// <summary>
        /// 每日签到
        /// </summary>
        SignIn,
        /// <summary>
        /// 任务
        /// </summary>
        Task,
        /// <summary>
        /// 粉丝礼物
        /// </summary>
        FansGift
    }

    /// <summary>
    /// Pairs a local clock reading with a network time, so local time elapsed since then can be
    /// added to syncTime.
    /// </summary>
    public struct RecordTime
    {
        /// <summary>
        /// 记录本地时间点
        /// </summary>
        public float syncLocalTime;
        /// <summary>
        /// 网络时间
        /// </summary>
        public DateTime syncTime;
        /// <summary>
        /// 时间戳
        /// </summary>
        public int timeStamp;
    }
}
