using UniRx;
using UnityEngine;



namespace Velrafen.Data
{
    public enum TaskTabType
    {
        /// <summary>
        /// DailyTask is 0 and so is the default value.
        /// </summary>
        DailyTask,//每日任务，
        Achievement,//成就任务

    }

    public enum TaskType
    {
        GetFreeMoney,//BONUS免耗材，
        StarLevelUp,//BONUS升级Star，
        GiveStarAward,//BONUS颁发Award，
        SignIn,//BONUS每日登录，
        UseDoubleAward,//BONUS使用DoubleAward，
        UseRedPacketBox,//BONUS使用RedPocketBox，
        GetFansGift,//BONUS打开FansGift，
        GetRealMoney,//BONUS提现，

    }
    /// <summary>
    /// The member names repeat TaskType's with other values, e.g. UseDoubleAward is 4 there and 0
    /// here. Convert by name, never by casting.
    /// </summary>
    public enum NewplayerTaskType
    {
        UseDoubleAward,//BONUS使用DoubleAward，
        GetFansGift,//BONUS打开FansGift，
        GiveStarAward,//BONUS颁发Award，
        UseRedPacketBox,//BONUS使用RedPocketBox，
    }
}
