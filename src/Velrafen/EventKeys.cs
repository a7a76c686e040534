/*
 * Holds the fixed key strings, all beginning "cus_", for the numbered actions in the comments
 * above each field. Every member is a public const string, so C# copies each value into any
 * assembly that reads it when that assembly compiles. Changing a value therefore reaches those
 * callers only after they are rebuilt. Being constants, the keys can also serve as switch case
 * labels and attribute arguments.
 */
namespace Velrafen
{
    /// <summary>
    /// Most values are the field name spelled out unchanged. The fields ending in _prefix and the
    /// values ending in an underscore are the exceptions: cus_meirirenwu_click_prefix, for example,
    /// holds "cus_meirirenwu_click_" and drops the word prefix. Because these values end in an
    /// underscore, text added to them produces a longer key. Appending "1" to
    /// cus_chengjiurenwu_click_prefix, for instance, gives "cus_chengjiurenwu_click_1". Keep values
    /// unique when adding a key, since two fields sharing one string would make their actions
    /// indistinguishable to anything that compares the strings.
    /// </summary>
    public static class EventKeys
    {
        //1.每日任务
        public const string cus_meirirenwu_click_prefix = "cus_meirirenwu_click_";
        //2.成就任务
        public const string cus_chengjiurenwu_click_prefix = "cus_chengjiurenwu_click_";
        //3.双倍收益
        public const string cus_dashang_shiyong_click = "cus_dashang_shiyong_click";
        //4.使用双倍收益
        public const string cus_meriirenwu_shiyong_click = "cus_meriirenwu _shiyong_click";
        //5.领取好感度奖励
        public const string cus_meirirenwu_jiangli_click = "cus_meirirenwu_jiangli_click";
        //6.资源加载完成
        public const string cus_loading_success = "cus_loading_success";
        //7.广告-每日任务-点击
        public const string cus_ad_click_rv_meirirenwu = "cus_ad_click_rv_meirirenwu";
        //8.广告-每日任务-播放失败
        public const string cus_ad_failed_rv_meirirenwu = "cus_ad_failed_rv_meirirenwu";
        //9.广告-免费打赏-点击
        public const string cus_ad_click_rv_mianfeidashang = "cus_ad_click_rv_mianfeidashang";
        //10.广告-免费打赏-播放失败
        public const string cus_ad_failed_rv_mianfeidashang = "cus_ad_failed_rv_mianfeidashang";
        //11.广告-签到页二次领取双倍签到-点击
        public const string cus_ad_click_rv_qiandao = "cus_ad_click_rv_qiandao";
        //12.广告-签到页二次领取双倍签到-播放失败
        public const string cus_ad_failed_rv_qiandao = "cus_ad_failed_rv_qiandao";
        //13.爱意值购买-点击
        public const string cus_buy_fans_click = "cus_buy_fans_click";
        //14.2X收益-点击
        public const string cus_2Xshouyi_click = "cus_2Xshouyi_click";
        //15.主播列表-点击
        public const string cus_zhubolliebiao_click = "cus_zhubolliebiao_click";
        //16.广告-免费抄票
        public const string cus_mianfeichaopiao_click = "cus_mianfeichaopiao_click";
        //17.提现---点击
        public const string cus_tixian_click = "cus_tixian_click";
        //18.粉丝礼包---点击
        public const string cus_fensilibao_click = "cus_fensilibao_click";
        //19.明星的进阶点击
        public const string cus_jinji_click = "cus_jinji_click";
        //20.红包宝箱
        public const string cus_hongbaobaoxiang_click = "cus_hongbaobaoxiang_click";
        //21.打赏--展示
        public const string cus_dashang_zhanshi_click = "cus_dashang_zhanshi_click";
        //22.每日任务弹窗---点击
        public const string cus_meirirenwu_dianji_click = "cus_meirirenwu_dianji_click";
        //23.签到--点击
        public const string cus_qiandao_click = "cus_qiandao_click";
        //24.新手任务
        public const string cus_xinshourenwu_click = "cus_xinshourenwu_click";
        //25.每日分红----领取按钮
        public const string cus_meirifenhong_click = "cus_meirifenhong_click";
        //26.提现邀请好友成功人数统计
        public const string cus_tixain_click_ = "cus_tixain_click_";
        //27.分红
        public const string cus_fenghong_click = "cus_fenghong_click";
        //28.广告-宝箱领取双倍
        public const string cus_ad_click_rv_doubleredbag = "cus_ad_click_rv_doubleredbag";
        //29.广告-宝箱播放失败
        public const string cus_ad_failed_rv_doubleredbag = "cus_ad_failed_rv_doubleredbag";
        //30.爱意金币
        public const string cus_buy_fans_click_ = "cus_buy_fans_click_";
        //31.明星进阶
        public const string cus_jinji_dianji_click = "cus_jinji_dianji_click";
        //32.解锁道具
        public const string cus_jiesuo_click_1 = "cus_jiesuo_click_1";
        //33.粉丝度点击埋点
        public const string cus_fans_click_1 = "cus_fans_click_1";
        //34.红包门口
        public const string cus_rvhongbao_click = "cus_rvhongbao_click";
        //35.广告-无金币礼物展示  
        public const string cus_ad_click_rv_nocoin = "cus_ad_click_rv_nocoin";
        //36.礼包看广告领取
        public const string cus_ad_view_rv_nocoin = "cus_ad_view_rv_nocoin";
        //37.广告-无金币礼物展示失败
        public const string cus_ad_failed_rv_nocoin = "cus_ad_failed_rv_nocoin";
        //38.广告-粉丝礼包领取成功
        public const string cus_ad_click_rv_fensilibao = "cus_ad_click_rv_fensilibao";
        //39.广告-粉丝礼包播放失败
        public const string cus_ad_failed_rv_fensilibao = "cus_ad_failed_rv_fensilibao";
        //40.广告-红包宝箱领取
        public const string cus_ad_click_rv_hongbaobaoxiang = "cus_ad_click_rv_hongbaobaoxiang";
        //41.广告-红包宝箱播放失败
        public const string cus_ad_failed_rv_hongbaobaoxiang = "cus_ad_failed_rv_hongbaobaoxiang";
        //42.closemoney 界面展示失败（内嵌 SDK 获取 closemoney 接口数据返回失败）
        public const string cus_closemoney = "cus_closemoney";
    }
}
