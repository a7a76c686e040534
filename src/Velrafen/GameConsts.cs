using System;
namespace Velrafen
{
    /// <summary>
    /// These are const, so code in another assembly picks up a changed value only after it is
    /// rebuilt.
    /// </summary>
    public static class GameConsts
    {
        public const string SERVER_URL = "https://api.example/prod";
        public const string SERVER_SECRET = "YOUR_SERVER_SECRET";

        public const string SIGN_KEY = "YOUR_SIGN_KEY";
        public const string AES_KEY = "YOUR_AES_KEY";

        public const string AGREEMENT_URL = "https://api.example/prod/static/user-agreement.html";
        public const string PRIVACY_URL = "https://api.example/prod/static/privacy-policy.html";
    }

    /// <summary>
    /// Null is 0, which is the value of an unset GuideType field.
    /// </summary>
    public enum GuideType
    {
        /// <summary>
        /// 空
        /// </summary>
        Null = 0,
        /// <summary>
        /// 奖励推广提示
        /// </summary>
        Promotion = 1,
        /// <summary>
        /// 切换
        /// </summary>
        SwitchRole = 2,
        /// <summary>
        /// 粉丝礼物
        /// </summary>
        FanGift = 3
    }

    /// <summary>
    /// Inside namespace Velrafen, Type names this enum rather than System.Type, so write
    /// System.Type in full where that is meant.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// 头像
        /// </summary>
        Head,
        /// <summary>
        /// ui
        /// </summary>
        UI,
        /// <summary>
        /// 背景
        /// </summary>
        BG,
    }
}
