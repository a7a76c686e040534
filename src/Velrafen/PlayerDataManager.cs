/*
 * Singleton holding the player's server-side state and local money. InitUserInfo stores the parts
 * of the info response, loads the local data objects and starts the other systems, and
 * IsInitFinished turns true once that has run. Money goes through MoneyData as decimal strings
 * parsed into BigInteger, so amounts are not bound to a fixed-size integer. Red packet counters
 * are changed locally, and in AddRedPacketProgress they are then replaced with the server's
 * figures.
 */
using PFramework;
using Velrafen;
using Velrafen.Data;
using System.Numerics;
using UnityEngine;

namespace Velrafen
{
    public class PlayerDataManager : Singleton.CSharpSingleton<PlayerDataManager>
    {
        public OfflineDate offlineDate;
        public PlayerDate playerDate;
        public Server.UserInfo UserInfo { get; private set; }
        public Server.RedPacketInfo RedPacketInfo { get; private set; }
        public Server.SignInInfo SignInInfo { get; private set; }
        public Server.RewardVideoInfo RewardVideoInfo { get; private set; }
        public MoneyData moneyData { get; private set; }
        public bool IsInitFinished => UserInfo != null;
        public bool isDoubleOn = false;
        public Game.Cfg.GameSettingEntry gameSetting { get; private set; } = default;

        public void InitUserInfo(Server.InfoResponse infoResponse)
        {
            // UserInfo is set before the systems start because NewPlayerTaskSystem.Init reads
            // login_day and first_login from it.
            UserInfo = infoResponse.user_info;
            RedPacketInfo = infoResponse.red_packet_info;
            SignInInfo = infoResponse.sign_in_info;
            RewardVideoInfo = infoResponse.rv_info;

            Peach.LoadData<SignInData>();
            Peach.LoadData<StarData>();
            Peach.LoadData<RewardVideoData>();
            Peach.LoadData<GuideData>();
            offlineDate = Peach.LoadData<OfflineDate>();
            playerDate = Peach.LoadData<PlayerDate>();
            Singleton.CSharpSingleton<NewPlayerTaskSystem>.Instance.Init();
            Singleton.CSharpSingleton<StarGiftSystem>.Instance.Init();
            Singleton.CSharpSingleton<TaskSystem>.Instance.Init();
            Singleton.CSharpSingleton<AtlasManager>.Instance.Init();

            moneyData = Peach.LoadData<MoneyData>();
            gameSetting = Peach.GetCfg<Game.Cfg.GameSetting>().GetEntryByIndex(0);
            Singleton.CSharpSingleton<Figure.FigureManager>.Instance.Init();
        }

        public void UpdateSignInInfo(Server.SignInInfo signInInfo)
        {
            SignInInfo = signInInfo;
        }

        public void UpdateRewardVideoInfo(Server.RewardVideoInfo rewardVideoInfo)
        {
            RewardVideoInfo = rewardVideoInfo;
        }

        public void AddMoney(string num)
        {
            // For example, "50000" plus "1200" gives "51200". Setting Money saves and publishes
            // event_money_change, and BigInteger.Parse throws on a non-numeric string.
            moneyData.Money = (BigInteger.Parse(moneyData.Money) + BigInteger.Parse(num)).ToString();
        }

        public bool ReduceMoney(string num)
        {
            PDebug.Log($"{BigInteger.Parse(moneyData.Money)}===={BigInteger.Parse(num)}");
            // Equal amounts are allowed and leave zero. On a shortfall nothing is deducted, the
            // money support popup opens and false is returned.
            if (BigInteger.Compare(BigInteger.Parse(moneyData.Money), BigInteger.Parse(num)) >= 0)
            {
                moneyData.Money = (BigInteger.Parse(moneyData.Money) - BigInteger.Parse(num)).ToString();
                return true;
            }
            else
            {
                Singleton.CSharpSingleton<Figure.PopupManager>.Instance.OpenSupport(Figure.PopType.Money);
                Peach.PublishEvent("event_leave_main_page");
            }
            return false;
        }

        /// <summary>
        /// Only the local copy changes: nothing is saved, published or sent to the server.
        /// </summary>
        public void AddRedNum(int ticket, int progress)
        {
            RedPacketInfo.red_packet_tickets += ticket;
            RedPacketInfo.current_progress += progress;
        }

        public async void AddRedPacketProgress(int ticket, int progress)
        {
            // Local tickets grow by gameSetting.FreeMoney while the server call is sent ticket.
            // The local values show at once through event_money_change and are then overwritten by
            // the server response.
            RedPacketInfo.red_packet_tickets += gameSetting.FreeMoney;
            RedPacketInfo.current_progress += progress;
            Peach.PublishEvent("event_money_change");
            Server.AddRedPacketProgressResponse response = await Server.ServerManager.StartAddRedPacketProgress(ticket, progress);
            RedPacketInfo.red_packet_tickets = response.red_packet_tickets;
            RedPacketInfo.current_progress = response.current_progress;
            RedPacketInfo.sku_id = response.sku_id;
        }
    }
}
