/*
 * Central constants shared across the game: a privacy key, numeric limits, asset paths for scenes,
 * pages, audio and prefabs, and string identifiers for game events. Being const, values are copied
 * into each call site at compile time, so code in another assembly sees a change only after it is
 * rebuilt. Paths are slash-separated, relative and carry no file extension.
 */
using Bramero.Sdk;
using UnityEngine;
using DG.Tweening;

namespace Velrafen
{
    public static class Consts
    {
        /// <summary>
        /// Changing this string breaks lookups of anything keyed by the previous value.
        /// </summary>
        public const string privacy_local_key = "privacy_local_key";
        /// <summary>
        /// No unit is fixed here; each reader of these integers decides how they are applied.
        /// </summary>
        public const int max_rv_count = 100;
        public const int rv_interval = 5;
        public const int first_star_id = 100010;

        // 页面
        public const string main_scene = "Main/Main";
        /// <summary>
        /// Atlas paths repeat the folder name, as in StarGift/Atlas/Atlas; playPath below follows
        /// the same shape.
        /// </summary>
        public const string gift_atlas_path = "StarGift/Atlas/Atlas";

        /// <summary>
        /// Page prefabs follow Feature/Prefabs/UIName, except the privacy popup, which lives under
        /// Loading/Prefab in the singular.
        /// </summary>
        public const string page_privacy = "Loading/Prefab/UIPrivacyPopup";
        public const string page_new_player_task = "NewPlayerTask/Prefabs/UINewPlayerTask";
        public const string page_sign_in = "SignIn/Prefabs/UISignIn";
        public const string page_star_gift = "StarGift/Prefabs/UIStarGift";
        public const string page_task = "Task/Prefabs/UITask";
        public const string page_stage_red_pack = "StageRedPack/Prefabs/UIStageRedPack";
        public const string page_setting = "Setting/Prefabs/UISetting";
        public const string page_bonus = "Bonus/Prefabs/UIBonus";
        /// <summary>
        /// Lives in the same Bonus/Prefabs folder as page_bonus.
        /// </summary>
        public const string page_bonus_help = "Bonus/Prefabs/UIBonusHelp";
        public const string page_star_collect = "StarCollect/Prefabs/UIStarCollect";

        // 事件
        public const string event_new_player_task_update = "event_new_player_task_update";
        /// <summary>
        /// Most event values repeat their constant name, but event_star_income_change and
        /// event_reward_video hold different strings, so searching by literal text can miss them;
        /// use the constants.
        /// </summary>
        public const string event_new_player_task_progress_update = "event_new_player_task_progress_update";
        public const string event_new_player_task_close = "event_new_player_task_close";
        /// <summary>
        /// event_double_on and event_double_off are separate identifiers rather than one event
        /// carrying a flag.
        /// </summary>
        public const string event_double_on = "event_double_on";
        public const string event_double_off = "event_double_off";
        public const string event_add_buff = "event_add_buff";

        /// <summary>
        /// 领取粉丝礼包，fanId, countryCode
        /// </summary>
        public const string event_get_fans_gift = "event_get_fans_gift";
        /// <summary>
        /// 颁发明星奖励
        /// </summary>
        public const string event_give_star_award = "event_give_star_award";
        /// <summary>
        /// 使用红包宝箱
        /// </summary>
        public const string event_use_red_packet_box = "event_use_red_packet_box";
        /// <summary>
        /// 离开主界面
        /// </summary>
        public const string event_leave_main_page = "event_leave_main_page";
        /// <summary>
        /// 回到主界面
        /// </summary>
        public const string event_return_main_page = "event_return_main_page";
        /// <summary>
        /// 明星收入改变
        /// </summary>
        public const string event_star_income_change = "event_star_income_chagne";
        /// <summary>
        /// 金钱变化, int param.
        /// </summary>
        public const string event_money_change = "event_money_change";
        /// <summary>
        /// 任务更新，在任务进度有更新时派发。
        /// </summary>
        public const string event_task_update = "event_task_update";
        /// <summary>
        /// 请求刷新rv
        /// </summary>
        public const string event_reward_video = "event_rewrd_video";

        /// <summary>
        /// 明星升级 param:starid
        /// </summary>
        public const string event_star_level_up = "event_star_level_up";
        /// <summary>
        /// 签到
        /// </summary>
        public const string event_sign_in = "event_sign_in";
        /// <summary>
        /// 获得现金
        /// </summary>
        public const string event_get_real_money = "event_get_real_money";
        /// <summary>
        /// 获得免费现金
        /// </summary>
        public const string event_get_free_money = "event_get_free_money";
        /// <summary>
        /// 解锁明星, 未解锁->解锁状态
        /// </summary>
        public const string event_unlock_star = "event_unlock_star";
        /// <summary>
        /// open_fan_reward
        /// </summary>
        public const string event_open_fan_reward = "event_open_fan_reward";
        /// <summary>
        /// promotion_succer
        /// </summary>
        public const string event_promotion_succer = "event_promotion_succer";
        /// <summary>
        /// fly
        /// </summary>
        public const string event_fly = "event_fly";
        /// <summary>
        /// 形象切换派发
        /// </summary>
        public const string event_update_figure = "event_update_figure";
        /// <summary>
        /// check_guide
        /// </summary>
        public const string event_check_guide = "event_check_guide";
        public const string event_buy_fans = "event_buy_fans";

        /// <summary>
        /// These sit beside event_get_fans_gift and event_use_red_packet_box as distinct strings,
        /// not aliases of them.
        /// </summary>
        public const string event_click_fan_gift = "event_click_fan_gift";
        public const string event_open_red_packet_box = "event_open_red_packet_box";
        public const string event_redpacket_update = "event_redpacket_update";
        /// <summary>
        /// A separate identifier from event_star_level_up; the two strings never match each other.
        /// </summary>
        public const string event_star_level_changed = "event_star_level_changed";

        // 音效
        public const string music_bgm = "Audio/BGM";
        /// <summary>
        /// Sound effect paths share the Audio folder with music_bgm.
        /// </summary>
        public const string sound_click = "Audio/Click";
        public const string sound_GetMoney = "Audio/GetMoney";


        //飞
        public const string figurePath = "Figure/Prefab/Figure";
        /// <summary>
        /// These prefab paths mix Prefab and Prefabs folders (BalloonPath uses Main/Prefabs), so
        /// copy the exact folder when adding one.
        /// </summary>
        public const string OfflinePath = "Offline/Prefab/Offline";
        public const string SupportPath = "Support/Prefab/Support";
        /// <summary>
        /// redPath and PromotionPanelPath sit in the Support/Prefab folder alongside SupportPath.
        /// </summary>
        public const string redPath = "Support/Prefab/RedPack";
        public const string PromotionPanelPath = "Support/Prefab/PromotionPanel";
        public const string BalloonPath = "Main/Prefabs/Balloon";
        /// <summary>
        /// Despite its name, playPath points to an atlas, Figure/Atlas/Atlas, not a prefab.
        /// </summary>
        public const string playPath = "Figure/Atlas/Atlas";
        
        /// <summary>
        /// 激励视频展示后，最早展示关闭按钮的时间
        /// </summary>
        public const float close_button_show_duration = 2.0f;

        /// <summary>
        /// 形象切换事件
        /// </summary>
        public const string switch_Figure = "switch_Figure";


    }

}
