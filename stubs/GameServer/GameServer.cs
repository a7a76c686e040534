// Stand-in for the game's server: answers every request of Velrafen.Server.ServerManager from players kept
// in memory (HttpListener on http://127.0.0.1:<port>/). Bodies and answers are the JSON shapes of
// src/Velrafen/Server/DataWrapper.cs, every answer wrapped as { "code", "message", "data" } (code 0 = done).
// Every route but /api/time and /api/login needs the login token in "Authorization: Bearer <token>".
//
//   GET  /api/time                    -> ServerTimeResponse { current_time } (unix seconds)
//   POST /api/login                   LoginRequest { device_id } -> LoginResponse { token }
//   POST /api/user/info               UserInfoRequest -> InfoResponse (user_info, red_packet_info, sign_in_info, rv_info)
//   POST /api/user/push               UserInfoPushRequest { data } -> {} (data comes back as user_info.data)
//   POST /api/sign_in                 -> SignInResponse; refused (code 10001) if already signed in today
//   POST /api/red_packet/progress     AddRedPacketProgressRequest { add_tickets, add_progress } -> AddRedPacketProgressResponse
//   POST /api/red_packet/list         -> ListResponse { items }
//   POST /api/red_packet/withdraw     WithdrawRequest { sku_id } -> ListResponse; refused with codes 30001..30004
//   POST /api/bind                    BindRequest { auth_code } -> BindResponse; refused (40001) for an empty code
//   POST /api/reward_video            -> RewardVideoInfo; at MaxRvCount today refused (10002) with the info as data
//   POST /api/bonus/info              -> BonusInfoResponse (today_qualification is page 1)
//   POST /api/bonus/today             BonusTodayQualificationRequest { page } -> BonusTodayQualification
//   POST /api/bonus/qualification     -> {} (today's qualification taken)
//   POST /api/bonus/withdraw          -> {} with code 0 or a BonusWithdrawErrorCode (20201 not bound,
//                                        20202 already withdrawn today, 20203 nothing to withdraw)
//
// Red packets: 27 list items (StageRedPack shows 27 rows), sku_id 1..27, item i = Money table row i (Id = sku_id).
// Amounts in fen (RedPacketAmounts = Money._money): 30, 50, 100, 200, 300, 500, 800, 1000, 1500, 2000, 3000, 5000,
// 8000, 10000, 15000, 20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 150000, 200000, 300000.
// A packet costs amount * 100 tickets (10000 tickets make one yuan, as StageRedPack shows). unlock_ticket (the
// row's mask) = the previous packet's cost, 0 for the first (Money._nnlock); total_progress = amount * 50
// (Money._speed, which RedPack divides progress by). Added progress fills the current sku
// (red_packet_info.sku_id); a full one becomes withdrawable and the rest carries to the next sku, so a packet
// can be withdrawable before the tickets cover it. Status: 0 locked, 1 in progress, 2 withdrawable, 3 withdrawn.
// Withdraw needs status 2, a bound account and tickets >= the cost, and spends the cost.
//
// Bonus: yesterday's qualified players share DailyBonusPool (fen) equally; today's qualified players are listed
// BonusPageSize to a page, in the order they qualified.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class GameServer
    {
        /// <summary>
        /// Velrafen.Consts.max_rv_count: reward videos a day.
        /// </summary>
        public const int MaxRvCount = 100;
        public const int BonusPageSize = 5;
        public static readonly int[] RedPacketAmounts =
        {
            30, 50, 100, 200, 300, 500, 800, 1000, 1500, 2000, 3000, 5000, 8000, 10000,
            15000, 20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 150000, 200000, 300000,
        };

        /// <summary>
        /// The bonus pool (fen) shared by yesterday's qualified players.
        /// </summary>
        public int DailyBonusPool = 10000;

        /// <summary>
        /// Added to the real clock: a test moves the server to another day with it.
        /// </summary>
        public TimeSpan ClockOffset;

        /// <summary>
        /// Called with one line per request when set (the console program prints them).
        /// </summary>
        public Action<string> Log;

        public int Port { get; private set; }
        public string Url => $"http://127.0.0.1:{Port}/";
        public DateTime Now => DateTime.UtcNow + ClockOffset;
        DateTime Today => Now.Date;

        readonly object _lock = new object();
        readonly Dictionary<string, ServerUser> _usersByDevice = new Dictionary<string, ServerUser>();
        readonly Dictionary<string, ServerUser> _usersByToken = new Dictionary<string, ServerUser>();
        int _nextUid = 100001;
        HttpListener _listener;

        /// <summary>
        /// Starts listening on the port, or on a free one for 0; returns the port.
        /// </summary>
        public int Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(Serve);
            return port;
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        /// <summary>
        /// The player with this device id, or null.
        /// </summary>
        public ServerUser FindUser(string deviceId)
        {
            lock (_lock)
            {
                return _usersByDevice.TryGetValue(deviceId, out var user) ? user : null;
            }
        }

        /// <summary>
        /// Changes a player's record between requests, creating it first if that device never logged in.
        /// </summary>
        public void EditUser(string deviceId, Action<ServerUser> edit)
        {
            lock (_lock)
            {
                edit(GetOrCreateUser(deviceId));
            }
        }

        async Task Serve()
        {
            var listener = _listener;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Log?.Invoke($"error: {e}");
                    context.Response.Abort();
                }
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }

            Reply reply;
            lock (_lock)
            {
                reply = Route(path, request.Headers["Authorization"], text);
            }

            Log?.Invoke($"{request.HttpMethod} {path} {text} -> {reply.Status} {reply.Code} {reply.Message}");
            string json = JsonConvert.SerializeObject(new { code = reply.Code, message = reply.Message, data = reply.Data });
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = reply.Status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        Reply Route(string path, string authorization, string text)
        {
            JObject body;
            try
            {
                body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            }
            catch (JsonException)
            {
                return Fail(40000, "bad json", 400);
            }

            if (path == "/api/time")
            {
                return Ok(new { current_time = Stamp(Now) });
            }
            if (path == "/api/login")
            {
                return Login(body);
            }

            string token = authorization != null && authorization.StartsWith("Bearer ") ? authorization.Substring(7) : null;
            if (token == null || !_usersByToken.TryGetValue(token, out var user))
            {
                return Fail(401, "invalid token", 401);
            }

            switch (path)
            {
                case "/api/user/info": return Ok(Info(user));
                case "/api/user/push": return Push(user, body);
                case "/api/sign_in": return SignIn(user);
                case "/api/red_packet/progress": return AddProgress(user, body);
                case "/api/red_packet/list": return Ok(List(user));
                case "/api/red_packet/withdraw": return Withdraw(user, body);
                case "/api/bind": return Bind(user, body);
                case "/api/reward_video": return RewardVideo(user);
                case "/api/bonus/info": return Ok(BonusInfo(user));
                case "/api/bonus/today": return Ok(TodayQualification(body.Value<int?>("page") ?? 1));
                case "/api/bonus/qualification": return TakeQualification(user);
                case "/api/bonus/withdraw": return BonusWithdraw(user);
                default: return Fail(404, "no such route", 404);
            }
        }

        ServerUser GetOrCreateUser(string deviceId)
        {
            if (!_usersByDevice.TryGetValue(deviceId, out var user))
            {
                user = new ServerUser { Uid = _nextUid++, DeviceId = deviceId, FirstLogin = Stamp(Now) };
                user.NickName = "游客" + user.Uid;
                _usersByDevice[deviceId] = user;
            }
            return user;
        }

        Reply Login(JObject body)
        {
            string deviceId = body.Value<string>("device_id");
            if (string.IsNullOrEmpty(deviceId))
            {
                return Fail(40000, "device_id required");
            }

            var user = GetOrCreateUser(deviceId);
            if (user.Token != null)
            {
                _usersByToken.Remove(user.Token);
            }
            user.Token = Guid.NewGuid().ToString("N");
            _usersByToken[user.Token] = user;
            if (user.LastLoginDay != Today)
            {
                user.LoginDays++;
                user.LastLoginDay = Today;
            }
            return Ok(new { token = user.Token });
        }

        object Info(ServerUser user)
        {
            return new
            {
                user_info = new
                {
                    uid = user.Uid,
                    account_type = user.IsBind ? 1 : 0,
                    nick_name = user.NickName,
                    avatar = user.Avatar,
                    data = user.Data,
                    first_login = user.FirstLogin,
                    login_day = user.LoginDays,
                },
                red_packet_info = RedPacketInfo(user),
                sign_in_info = SignInInfo(user),
                rv_info = RvInfo(user),
            };
        }

        Reply Push(ServerUser user, JObject body)
        {
            user.Data = body.Value<string>("data") ?? "";
            return Ok(new { });
        }

        object SignInInfo(ServerUser user)
        {
            return new { already_sign_in_day = user.SignInDays, can_sign_in = user.LastSignInDay == Today ? 0 : 1 };
        }

        Reply SignIn(ServerUser user)
        {
            if (user.LastSignInDay == Today)
            {
                return Fail(10001, "already signed in today", 200, SignInInfo(user));
            }
            user.SignInDays++;
            user.LastSignInDay = Today;
            return Ok(SignInInfo(user));
        }

        static int Cost(int sku) => RedPacketAmounts[sku - 1] * 100;
        static int UnlockTicket(int sku) => sku == 1 ? 0 : Cost(sku - 1);
        static int TotalProgress(int sku) => RedPacketAmounts[sku - 1] * 50;

        object RedPacketInfo(ServerUser user)
        {
            return new { red_packet_tickets = user.Tickets, current_progress = user.Progress, sku_id = user.CurrentSku };
        }

        Reply AddProgress(ServerUser user, JObject body)
        {
            int tickets = body.Value<int?>("add_tickets") ?? 0;
            int progress = body.Value<int?>("add_progress") ?? 0;
            if (tickets < 0 || progress < 0)
            {
                return Fail(40000, "negative amount");
            }

            user.Tickets += tickets;
            user.Progress += progress;
            while (user.CurrentSku < RedPacketAmounts.Length && user.Progress >= TotalProgress(user.CurrentSku))
            {
                user.Progress -= TotalProgress(user.CurrentSku);
                user.CurrentSku++;
            }
            user.Progress = Math.Min(user.Progress, TotalProgress(user.CurrentSku));
            return Ok(RedPacketInfo(user));
        }

        int Status(ServerUser user, int sku)
        {
            if (user.Withdrawn.Contains(sku))
            {
                return 3;
            }
            if (sku < user.CurrentSku)
            {
                return 2;
            }
            if (sku == user.CurrentSku)
            {
                return user.Progress >= TotalProgress(sku) ? 2 : 1;
            }
            return 0;
        }

        object List(ServerUser user)
        {
            var items = new List<object>();
            for (int sku = 1; sku <= RedPacketAmounts.Length; sku++)
            {
                int status = Status(user, sku);
                string amountText = (RedPacketAmounts[sku - 1] / 100m).ToString("0.##", CultureInfo.InvariantCulture);
                items.Add(new
                {
                    sku_id = sku,
                    title = amountText + "元红包",
                    amount_text = amountText,
                    unlock_ticket = UnlockTicket(sku),
                    current_progress = status >= 2 ? TotalProgress(sku) : sku == user.CurrentSku ? user.Progress : 0,
                    total_progress = TotalProgress(sku),
                    fans_medal_count = user.FansMedals,
                    status,
                });
            }
            return new { items };
        }

        Reply Withdraw(ServerUser user, JObject body)
        {
            int sku = body.Value<int?>("sku_id") ?? 0;
            if (sku < 1 || sku > RedPacketAmounts.Length)
            {
                return Fail(30001, "no such sku");
            }
            if (Status(user, sku) != 2)
            {
                return Fail(30002, "red packet not withdrawable");
            }
            if (!user.IsBind)
            {
                return Fail(30003, "account not bound");
            }
            if (user.Tickets < Cost(sku))
            {
                return Fail(30004, "not enough tickets");
            }

            user.Tickets -= Cost(sku);
            user.Withdrawn.Add(sku);
            return Ok(List(user));
        }

        Reply Bind(ServerUser user, JObject body)
        {
            string code = body.Value<string>("auth_code");
            if (string.IsNullOrEmpty(code))
            {
                return Fail(40001, "auth_code required");
            }
            if (!user.IsBind)
            {
                user.IsBind = true;
                user.NickName = "微信用户" + code.Substring(0, Math.Min(6, code.Length));
            }
            return Ok(new { nick_name = user.NickName, avatar = user.Avatar });
        }

        object RvInfo(ServerUser user)
        {
            int count = user.RvDay == Today ? user.RvCount : 0;
            return new { can_rv = count < MaxRvCount ? 1 : 0, today_count = count };
        }

        Reply RewardVideo(ServerUser user)
        {
            if (user.RvDay != Today)
            {
                user.RvDay = Today;
                user.RvCount = 0;
            }
            if (user.RvCount >= MaxRvCount)
            {
                return Fail(10002, "daily reward video limit", 200, RvInfo(user));
            }
            user.RvCount++;
            return Ok(RvInfo(user));
        }

        int BonusShare(ServerUser user)
        {
            DateTime yesterday = Today.AddDays(-1);
            if (user.QualificationDay != yesterday)
            {
                return 0;
            }
            return DailyBonusPool / _usersByDevice.Values.Count(u => u.QualificationDay == yesterday);
        }

        object BonusInfo(ServerUser user)
        {
            bool withdrawn = user.BonusWithdrawDay == Today;
            int share = BonusShare(user);
            return new
            {
                has_get_qualification = user.QualificationDay == Today ? 1 : 0,
                yesterday_earnings = withdrawn ? user.BonusWithdrawAmount : 0,
                yesterday_bonus_amount = share,
                status = withdrawn ? 2 : share > 0 ? 1 : 0,
                today_qualification = TodayQualification(1),
            };
        }

        object TodayQualification(int page)
        {
            var players = _usersByDevice.Values
                .Where(u => u.QualificationDay == Today)
                .OrderBy(u => u.QualificationTime)
                .ToList();
            int totalPage = Math.Max(1, (players.Count + BonusPageSize - 1) / BonusPageSize);
            var items = players
                .Skip(Math.Max(0, page - 1) * BonusPageSize)
                .Take(BonusPageSize)
                .Select(u => new { nick_name = u.NickName, time = u.QualificationTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture) })
                .ToArray();
            return new { total_page = totalPage, current_page = page, items };
        }

        Reply TakeQualification(ServerUser user)
        {
            if (user.QualificationDay != Today)
            {
                user.QualificationDay = Today;
                user.QualificationTime = Now;
            }
            return Ok(new { });
        }

        Reply BonusWithdraw(ServerUser user)
        {
            // Codes of Velrafen.BonusWithdrawErrorCode.
            if (!user.IsBind)
            {
                return Fail(20201, "account not bound");
            }
            if (user.BonusWithdrawDay == Today)
            {
                return Fail(20202, "bonus already withdrawn today");
            }
            int share = BonusShare(user);
            if (share <= 0)
            {
                return Fail(20203, "no bonus to withdraw");
            }
            user.BonusWithdrawDay = Today;
            user.BonusWithdrawAmount = share;
            return Ok(new { });
        }

        static int Stamp(DateTime utc) => (int)(utc - DateTime.UnixEpoch).TotalSeconds;

        static Reply Ok(object data) => new Reply { Status = 200, Code = 0, Message = "ok", Data = data };

        static Reply Fail(int code, string message, int status = 200, object data = null)
        {
            return new Reply { Status = status, Code = code, Message = message, Data = data };
        }

        class Reply
        {
            public int Status;
            public int Code;
            public string Message;
            public object Data;
        }
    }
}
