// Stand-in for the game server's record of one player (the real server's database row).
// Days are UTC calendar days of the server's clock (GameServer.Now). Tests may set any field through
// GameServer.EditUser, e.g. SignInDays = 6 with LastSignInDay = null for a seventh-day sign-in.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    public class ServerUser
    {
        public int Uid;
        public string DeviceId;
        public string Token;
        public string NickName;
        public string Avatar = "";
        public bool IsBind;

        /// <summary>
        /// The pushed user data string (UserInfoPushRequest.data), given back as user_info.data.
        /// </summary>
        public string Data = "";

        /// <summary>
        /// Unix seconds of the first login (user_info.first_login).
        /// </summary>
        public int FirstLogin;
        public int LoginDays;
        public DateTime? LastLoginDay;

        // Sign-in: already_sign_in_day counts every sign-in; one a day.
        public int SignInDays;
        public DateTime? LastSignInDay;

        // Red packets: tickets, progress within the current sku, withdrawn skus.
        public int Tickets;
        public int Progress;
        public int CurrentSku = 1;
        public HashSet<int> Withdrawn = new HashSet<int>();
        public int FansMedals;

        // Reward videos watched on RvDay.
        public int RvCount;
        public DateTime? RvDay;

        // Bonus: the day and time the qualification was taken, the day the bonus was withdrawn.
        public DateTime? QualificationDay;
        public DateTime QualificationTime;
        public DateTime? BonusWithdrawDay;
        public int BonusWithdrawAmount;
    }
}
