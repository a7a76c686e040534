/*
 * Plain serializable data classes for the request and response bodies of server calls. They hold
 * only public fields, plus a few get-only properties that turn integer flags into bool or enum
 * values. ServerResponse<T> pairs a code and message with a payload of any of the response types
 * below. ServerResponseEncrypt has the same shape, but its payload stays a string.
 */
using System;

namespace Velrafen.Server
{
    /// <summary>
    /// 服务器响应（新接口）
    /// </summary>
    [Serializable]
    public class ServerResponse<T>
    {
        /// <summary>
        /// Status code sent alongside the payload. The generic data field lets this one wrapper
        /// carry any response class in this file.
        /// </summary>
        public int code;
        public string message;
        public T data;
    }

    [Serializable]
    public class ServerTimeResponse
    {
        /// <summary>
        /// The server's current time, sent as a single integer.
        /// </summary>
        public int current_time;
    }
    
    /// <summary>
    /// 服务器响应（新接口）
    /// </summary>
    [Serializable]
    public class ServerResponseEncrypt 
    {
        /// <summary>
        /// Unlike ServerResponse&lt;T&gt;, data here is a raw string, so the caller must turn it
        /// into an object itself.
        /// </summary>
        public int code;
        public string message;
        public string data;
    }
    
    /// <summary>
    /// Bodies for calls that send or return no fields.
    /// </summary>
    [Serializable]
    public class EmptyRequest
    {
        
    }

    [Serializable]
    public class EmptyResponse
    {

    }

    [Serializable]
    public class LoginRequest
    {
        public string device_id;
    }

    [Serializable]
    public class LoginResponse
    {
        public string token;
    }

    [Serializable]
    public class UserInfoRequest
    {
        public string arrow_id;
        public string android_id;
    }

    [Serializable]
    public class UserInfo
    {
        /// <summary>
        /// login_day is read by UIStarGiftItem to count the days left until a gift unlocks.
        /// </summary>
        public int uid;
        public int account_type;
        public string nick_name;
        public string avatar;
        public string data;
        public int first_login;
        public int login_day;
    }

    [Serializable]
    public class UmengDeviceTokenRequest
    {
        public string umeng_device_token;
    }

    [Serializable]
    public class InfoResponse
    {
        /// <summary>
        /// Groups four sections in one reply: user, red packet, sign-in and reward video state.
        /// </summary>
        public UserInfo user_info;
        public RedPacketInfo red_packet_info;
        public SignInInfo sign_in_info;
        public RewardVideoInfo rv_info;
    }

    [Serializable]
    public class RedPacketInfo
    {
        public int red_packet_tickets;
        public int current_progress;
        public int sku_id;
    }

    [Serializable]
    public class SignInInfo
    {
        /// <summary>
        /// 从0开始计数
        /// </summary>
        public int already_sign_in_day;

        /// <summary>
        /// Integer flag. Only the value 1 makes CanSignIn true, so 0 or any other number reads as
        /// false.
        /// </summary>
        public int can_sign_in;

        /// <summary>
        /// Wraps the running count into a 7-day cycle. For example, 9 gives 2 and 7 gives 0.
        /// </summary>
        public int AlreadySignInDay => already_sign_in_day % 7;

        public bool CanSignIn => can_sign_in == 1;
    }

    [Serializable]
    public class RewardVideoInfo
    {
        /// <summary>
        /// As with can_sign_in, only the value 1 makes CanRv true.
        /// </summary>
        public int can_rv;
        public int today_count;
        public bool CanRv => can_rv == 1;
    }

    [Serializable]
    public class FruitConfigResponse
    {
        public BaseConfig base_config;
    }

    [Serializable]
    public class BaseConfig
    {
    
    }
    
    [Serializable]
    public class SignResponse
    {
        public string sign;
    }

    [Serializable]
    public class BindRequest
    {
        public string auth_code;
    }

    [Serializable]
    public class BindResponse
    {
        public string nick_name;
        public string avatar;
    }
    //绑定请求
    [Serializable]
    public class BindAccountRequest
    {
        public string code;
    }

    [Serializable]
    public class WheelSpinRequest
    {
        public int spin_type;
    }

    [Serializable]
    public class WheelSpinResponse
    {
        public int free_spin_count;
        public int reward_id;
        /// <summary>
        /// 1表示金币
        /// 2表示游戏加速券
        /// </summary>
        public int reward_type;
        /// <summary>
        /// Amount of the reward, read together with reward_type above.
        /// </summary>
        public int reward;
    }

    [Serializable]
    public class WheelDrawRewardRequest
    {
        public int draw_type;
    }

    [Serializable]
    public class WheelDrawRewardResponse
    {
        public int coin;
        public int accelerator_count;
        public int reward_type;
        public int reward;
    }
    
    [Serializable]
    public class SignInResponse
    {
        /// <summary>
        /// Carries the same two fields as SignInInfo, but without its computed properties.
        /// </summary>
        public int already_sign_in_day;
        public int can_sign_in;
    }

    [Serializable]
    public class AddRedPacketProgressRequest
    {
        /// <summary>
        /// Amounts to add. The reply returns the same three fields as RedPacketInfo.
        /// </summary>
        public int add_progress;
        public int add_tickets;
    }

    [Serializable]
    public class AddRedPacketProgressResponse
    {
        public int red_packet_tickets;
        public int current_progress;
        public int sku_id;
    }

    [Serializable]
    public class RedPacketItem
    {
        public int sku_id;

        public string title;

        public string amount_text;
        public int unlock_ticket;
        /// <summary>
        /// current_progress and total_progress form a progress pair for each item. status is a raw
        /// integer.
        /// </summary>
        public int current_progress;
        public int total_progress;
        public int fans_medal_count;
        public int status;
    }

    [Serializable]
    public class ListResponse
    {
        public RedPacketItem[] items;
    }

    [Serializable]
    public class WithdrawRequest
    {
        public int sku_id;
    }

    [Serializable]
    public class UserInfoPushRequest
    {
        public string data;
    }

    [Serializable]
    public class BonusPlayerInfo
    {
        public string nick_name;
        public string time;
    }

    [Serializable]
    public class BonusInfoResponse
    {
        /// <summary>
        /// 今天是否已经领取资格
        /// </summary>
        public int has_get_qualification;
        
        /// <summary>
        /// 昨日收益（此金额为实际提现金额（扣除手续费后））
        /// </summary>
        public int yesterday_earnings;

        /// <summary>
        /// 昨日分红比例,如果为0,隐藏领取分红按钮
        /// </summary>
        public int yesterday_bonus_amount;
        
        /// <summary>
        /// 1=领取中,显示领取中页面
        /// 2=领取完成,显示领取列表页面
        /// </summary>
        public int status;

        /// <summary>
        /// Only the value 1 counts as having the qualification.
        /// </summary>
        public bool HasGetQualification => has_get_qualification == 1;

        /// <summary>
        /// Casts the raw integer directly, so any number converts without error, even one that
        /// matches no named BonusStatus value.
        /// </summary>
        public BonusStatus BonusStatus => (BonusStatus)status;

        /// <summary>
        /// 今日领取中用户（可能有多页）
        /// </summary>
        public BonusTodayQualification today_qualification;
    }
    
    [Serializable]
    public class BonusTodayQualification
    {
        /// <summary>
        /// Paging state for the qualified-user list. BonusTodayQualificationRequest asks for one
        /// page by number.
        /// </summary>
        public int total_page;
        public int current_page;
        public BonusPlayerInfo[] items;
    }

    [Serializable]
    public class BonusTodayQualificationRequest
    {
        public int page;
    }
}
