using System;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ObtaBex;
using SignInSdk;
using UniRx.Async;
using Debug = UnityEngine.Debug;

namespace Velrafen.Server
{
    /// <summary>
    /// The game's client to its server. Bodies are the classes of DataWrapper.cs as JSON, answers come as
    /// ServerResponse (code 0 = done). The address is the setting GAME_SERVER_URL, else GameConsts.SERVER_URL.
    /// After LoginAsync the token goes with every request ("Authorization: Bearer"). A request that fails
    /// (no answer, or a code other than 0) is logged and gives null unless a method says otherwise.
    /// </summary>
    public static class ServerManager
    {
        const string PathTime = "/api/time";
        const string PathLogin = "/api/login";
        const string PathInfo = "/api/user/info";
        const string PathPush = "/api/user/push";
        const string PathSignIn = "/api/sign_in";
        const string PathRedPacketProgress = "/api/red_packet/progress";
        const string PathRedPacketList = "/api/red_packet/list";
        const string PathWithdraw = "/api/red_packet/withdraw";
        const string PathBind = "/api/bind";
        const string PathRewardVideo = "/api/reward_video";
        const string PathBonusInfo = "/api/bonus/info";
        const string PathBonusToday = "/api/bonus/today";
        const string PathBonusQualification = "/api/bonus/qualification";
        const string PathBonusWithdraw = "/api/bonus/withdraw";

        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static string _token;

        static string BaseUrl
        {
            get
            {
                string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                return (string.IsNullOrEmpty(url) ? GameConsts.SERVER_URL : url).TrimEnd('/');
            }
        }

        /// <summary>
        /// account_type 1 is an account bound for cash-out.
        /// </summary>
        public static bool IsBind => PlayerDataManager.Instance.UserInfo?.account_type == 1;

        /// <summary>
        /// The server's clock: set from its current_time at Initialize and running on by the local clock;
        /// the device's UTC clock until then. Times are UTC, as ObtaBex.Utility's conversions.
        /// </summary>
        public static class ServerTime
        {
            static readonly Stopwatch LocalClock = Stopwatch.StartNew();
            static RecordTime _record;
            static bool _synced;

            public static DateTime Now => _synced
                ? _record.syncTime.AddSeconds(LocalClock.Elapsed.TotalSeconds - _record.syncLocalTime)
                : DateTime.UtcNow;

            /// <summary>
            /// Unix seconds of Now.
            /// </summary>
            public static int NowStamp => Utility.DateTimeToUnixTimeStamp(Now);

            internal static void Sync(int timeStamp)
            {
                _record = new RecordTime
                {
                    syncLocalTime = (float)LocalClock.Elapsed.TotalSeconds,
                    syncTime = Utility.UnixTimeStampToDateTime(timeStamp),
                    timeStamp = timeStamp,
                };
                _synced = true;
            }
        }

        /// <summary>
        /// Syncs ServerTime with the server; without an answer the local clock stays.
        /// </summary>
        public static async UniTask Initialize()
        {
            var time = Data(await Send<ServerTimeResponse>(PathTime, null));
            if (time != null)
            {
                ServerTime.Sync(time.current_time);
            }
        }

        /// <summary>
        /// Logs in with the device id and hands the player info to PlayerDataManager.InitUserInfo; on any
        /// failure UserInfo stays null.
        /// </summary>
        public static async UniTask LoginAsync()
        {
            _token = null;
            string deviceId = Utility.GetDeviceId();
            var login = Data(await Send<LoginResponse>(PathLogin, new LoginRequest { device_id = deviceId }));
            if (string.IsNullOrEmpty(login?.token))
            {
                return;
            }

            _token = login.token;
            var info = Data(await Send<InfoResponse>(PathInfo, new UserInfoRequest { android_id = deviceId, arrow_id = "" }));
            if (info?.user_info == null)
            {
                return;
            }
            PlayerDataManager.Instance.InitUserInfo(info);
        }

        public static async UniTask<SignInResponse> StartSignIn()
        {
            return Data(await Send<SignInResponse>(PathSignIn, new EmptyRequest()));
        }

        /// <summary>
        /// The server's tickets, progress and current sku after the addition; without an answer the local
        /// RedPacketInfo's values, so callers keep what they show.
        /// </summary>
        public static async UniTask<AddRedPacketProgressResponse> StartAddRedPacketProgress(int tickets, int progress)
        {
            var request = new AddRedPacketProgressRequest { add_tickets = tickets, add_progress = progress };
            var response = Data(await Send<AddRedPacketProgressResponse>(PathRedPacketProgress, request));
            var local = PlayerDataManager.Instance.RedPacketInfo;
            if (response == null && local != null)
            {
                response = new AddRedPacketProgressResponse
                {
                    red_packet_tickets = local.red_packet_tickets,
                    current_progress = local.current_progress,
                    sku_id = local.sku_id,
                };
            }
            return response;
        }

        public static async UniTask<ListResponse> GetList()
        {
            return Data(await Send<ListResponse>(PathRedPacketList, new EmptyRequest()));
        }

        /// <summary>
        /// The new list, or null when the server refuses (e.g. too few tickets).
        /// </summary>
        public static async UniTask<ListResponse> Withdraw(int skuId)
        {
            return Data(await Send<ListResponse>(PathWithdraw, new WithdrawRequest { sku_id = skuId }));
        }

        /// <summary>
        /// Binds the account with an auth code from the sign-in SDK; null when the user declines or the
        /// server refuses. On success the UserInfo turns bound.
        /// </summary>
        public static async UniTask<BindResponse> Bind()
        {
            string authCode = await SignInProvider.RequestAuthCode();
            if (string.IsNullOrEmpty(authCode))
            {
                Debug.LogWarning("[ServerManager] bind: no auth code");
                return null;
            }

            var bind = Data(await Send<BindResponse>(PathBind, new BindRequest { auth_code = authCode }));
            var userInfo = PlayerDataManager.Instance.UserInfo;
            if (bind != null && userInfo != null)
            {
                userInfo.account_type = 1;
                userInfo.nick_name = bind.nick_name;
                userInfo.avatar = bind.avatar;
            }
            return bind;
        }

        /// <summary>
        /// Counts a watched video: the server's info, also when it refuses at the daily limit; without an
        /// answer the local RewardVideoInfo.
        /// </summary>
        public static async UniTask<RewardVideoInfo> RewardVideoPost()
        {
            var response = await Send<RewardVideoInfo>(PathRewardVideo, new EmptyRequest());
            return response?.data ?? PlayerDataManager.Instance.RewardVideoInfo;
        }

        public static async UniTask<BonusInfoResponse> GetBonusInfo()
        {
            return Data(await Send<BonusInfoResponse>(PathBonusInfo, new EmptyRequest()));
        }

        public static async UniTask<BonusTodayQualification> GetBonusTodayQualification(int page)
        {
            var request = new BonusTodayQualificationRequest { page = page };
            return Data(await Send<BonusTodayQualification>(PathBonusToday, request));
        }

        public static async UniTask<bool> BonusGetQualification()
        {
            return (await Send<EmptyResponse>(PathBonusQualification, new EmptyRequest()))?.code == 0;
        }

        /// <summary>
        /// The server's code: 0 or a BonusWithdrawErrorCode; UnknownError without an answer.
        /// </summary>
        public static async UniTask<int> BonusWithdraw()
        {
            var response = await Send<EmptyResponse>(PathBonusWithdraw, new EmptyRequest());
            return response?.code ?? (int)BonusWithdrawErrorCode.UnknownError;
        }

        /// <summary>
        /// Stores the player's data string on the server; it comes back as UserInfo.data at the next login.
        /// </summary>
        public static async UniTask<HttpResult> UserInfoPushRequest(string data)
        {
            var response = await Send<EmptyResponse>(PathPush, new UserInfoPushRequest { data = data });
            if (response == null)
            {
                return new HttpResult { code = -1, message = "no answer" };
            }
            return new HttpResult { code = response.code, message = response.message };
        }

        static T Data<T>(ServerResponse<T> response)
        {
            return response != null && response.code == 0 ? response.data : default;
        }

        /// <summary>
        /// POSTs the body as JSON (GET without one) and reads the wrapped answer; null when none came.
        /// </summary>
        static async Task<ServerResponse<T>> Send<T>(string path, object body)
        {
            // Sent from the next frame, so the answer never comes in the caller's frame (as a Unity web
            // request's never does), however fast the server is.
            await Task.Yield();
            try
            {
                using var request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, BaseUrl + path);
                if (body != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }
                if (!string.IsNullOrEmpty(_token))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _token);
                }

                using var response = await Client.SendAsync(request);
                string text = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<ServerResponse<T>>(text);
                if (result == null)
                {
                    Debug.LogWarning($"[ServerManager] {path}: empty answer ({(int)response.StatusCode})");
                }
                else if (result.code != 0)
                {
                    Debug.LogWarning($"[ServerManager] {path}: code {result.code} {result.message}");
                }
                return result;
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[ServerManager] {path}: {e.Message}");
                return null;
            }
        }
    }
}
