/*
 * Drives ad display through the SDK bridge and the Arrow SDK. The constructor preloads the
 * rewarded-video and both interstitial placements and registers one shared state callback for
 * them. It also requests the bottom native ad. ShowAd checks the player's rewarded-video allowance
 * and shows the requested placement, falling back to the general interstitial. It then waits for
 * OnAdsStateChanged to set _adRewardResult, and on success records the view locally and posts it
 * to the server. After each show or removal, Load re-requests any placement that is no longer
 * ready.
 */
using System;
using System.Collections.Generic;
using Arrow;
using PFramework;
using Singleton;
using UniRx.Async;
using Velrafen.Data;
using Velrafen.Server;
using PFramework.SdkBridge;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen.Ads
{
    public class AdsManager : CSharpSingleton<AdsManager>
    {
        private enum AdRewardResultType
        {
            Waiting,
            Sucess,
            Failed,
        }
        public const string AD_UNIFIEDRV = "ad_common";
        public const string AD_INTERSTITIAL = "ad_interstitial";
        public const string AD_NATIVE = "ad_nativebottom";
        public const string AD_CLOSE = "ad_close";
        public const string AD_AD_INTERACTIVE = "ad_interactive";

        /// <summary>
        /// Maps placement names to their ad type for bridge calls. ShowAd indexes it directly, so a
        /// placement missing from Init (such as AD_AD_INTERACTIVE) throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, BridgeAdType> adsInfo = new Dictionary<string, BridgeAdType>();
        private BridgeAdState _adState;
        /// <summary>
        /// One field shared by every registered placement: the callback writes it and ShowAd polls
        /// it.
        /// </summary>
        private AdRewardResultType _adRewardResult;
        /// <summary>
        /// Holds the registration tokens so the finalizer can unregister the callbacks.
        /// </summary>
        private List<AdListenerToken> tokens = new List<AdListenerToken>();

        public AdsManager()
        {
            // Init must run before the loads below, since the dictionary is what ShowAd later
            // looks up.
            Init();
            Debug.Log(adsInfo == null);
            Debug.Log(SdkBridgeManager.Instance == null);
            SdkBridgeManager.Instance.LoadAd(AD_UNIFIEDRV, BridgeAdType.RewardedVideo);
            tokens.Add(SdkBridgeManager.Instance.RegesterAdState(AD_UNIFIEDRV, BridgeAdType.RewardedVideo,
                OnAdsStateChanged));

            SdkBridgeManager.Instance.LoadAd(AD_CLOSE, BridgeAdType.Interstitial);
            tokens.Add(SdkBridgeManager.Instance.RegesterAdState(AD_CLOSE, BridgeAdType.Interstitial,
                OnAdsStateChanged));

            SdkBridgeManager.Instance.LoadAd(AD_INTERSTITIAL, BridgeAdType.Interstitial);
            tokens.Add(SdkBridgeManager.Instance.RegesterAdState(AD_INTERSTITIAL, BridgeAdType.Interstitial,
                OnAdsStateChanged));


            LoadNative();
        }

        /// <summary>
        /// Requests only the placements that are not ready, so calling it after every show does not
        /// reload ads already cached. The native ad goes through LoadNative so its layout is
        /// recomputed from the current screen size.
        /// </summary>
        public void Load()
        {
            if (!SdkBridgeManager.Instance.IsReady(AD_UNIFIEDRV, BridgeAdType.RewardedVideo))
            {
                SdkBridgeManager.Instance.LoadAd(AD_UNIFIEDRV, BridgeAdType.RewardedVideo);
            }

            if (!SdkBridgeManager.Instance.IsReady(AD_INTERSTITIAL, BridgeAdType.Interstitial))
            {
                SdkBridgeManager.Instance.LoadAd(AD_INTERSTITIAL, BridgeAdType.Interstitial);
            }

            if (!SdkBridgeManager.Instance.IsReady(AD_CLOSE, BridgeAdType.Interstitial))
            {
                SdkBridgeManager.Instance.LoadAd(AD_CLOSE, BridgeAdType.Interstitial);
            }

            if (!SdkBridgeManager.Instance.IsReady(AD_NATIVE, BridgeAdType.Native))
            {
                LoadNative();
            }
        }

        private void Init()
        {
            adsInfo.Add(AD_UNIFIEDRV, BridgeAdType.RewardedVideo);
            adsInfo.Add(AD_INTERSTITIAL, BridgeAdType.Interstitial);
            adsInfo.Add(AD_NATIVE, BridgeAdType.Native);
            adsInfo.Add(AD_CLOSE, BridgeAdType.Interstitial);
        }

        ~AdsManager()
        {
            foreach (var token in tokens)
            {
                SdkBridgeManager.Instance.UnRegisterAdState(token);
            }
        }

        /// <summary>
        /// Every listed state counts as success, including Closed, and Error as failure. Any other
        /// state leaves _adRewardResult as it was, so ShowAd keeps waiting until one of these arrives.
        /// </summary>
        private void OnAdsStateChanged(AdsStateMessage adMessage)
        {
            Debug.Log($"------>>State:{adMessage.adState}");
            _adState = adMessage.adState;
            switch (adMessage.adState)
            {
                case BridgeAdState.Shown:
                    _adRewardResult = AdRewardResultType.Sucess;
                    break;
                case BridgeAdState.Rewarded:
                    _adRewardResult = AdRewardResultType.Sucess;
                    break;
                case BridgeAdState.Closed:
                    _adRewardResult = AdRewardResultType.Sucess;
                    break;
                case BridgeAdState.Playended:
                    _adRewardResult = AdRewardResultType.Sucess;
                    break;
                case BridgeAdState.Error:
                    _adRewardResult = AdRewardResultType.Failed;
                    break;
            }
        }


        /// <summary>
        /// Returns false with no ad shown when CheckRvCount refuses or neither the placement nor
        /// AD_INTERSTITIAL is ready. In the second case it also triggers Load so a later retry can
        /// succeed.
        /// </summary>
        public async UniTask<bool> ShowAd(string placement)
        {
            if (!CheckRvCount())
            {
                return false;
            }

            _adRewardResult = AdRewardResultType.Waiting;
            // Start time for the 15-second rule applied after the wait.
            DateTime lastTime = ServerManager.ServerTime.Now;
            var sdkBridgeManager = SdkBridgeManager.Instance;
            if (sdkBridgeManager.IsReady(placement, adsInfo[placement]))
            {
                sdkBridgeManager.ShowAd(placement, adsInfo[placement]);
            }
            else if (sdkBridgeManager.IsReady(AD_INTERSTITIAL, adsInfo[AD_INTERSTITIAL]))
            {
                sdkBridgeManager.ShowAd(AD_INTERSTITIAL, adsInfo[AD_INTERSTITIAL]);
            }
            else
            {
                UIToastPopup.Show("广告加载失败，请重试");
                //重新加载广告
                Load();

                return false;
            }

            // This wait has no timeout. It ends only when a state callback sets a value other than
            // Waiting (a success state or Error).
            await UniTask.WaitUntil(() => _adRewardResult != AdRewardResultType.Waiting);
            Debug.Log($"ShowAd结果{_adRewardResult}");
            // Any view lasting over 15 seconds counts as success, even if an Error arrived. For
            // example, a start at 10:00:00 and a result at 10:00:20 gives 20 s, so it succeeds.
            // Exactly 15 s does not.
            if (isVideoTime(lastTime))
            {
                _adRewardResult = AdRewardResultType.Sucess;
            }
            if (_adRewardResult == AdRewardResultType.Sucess)
            {
                Peach.PublishEvent("event_rewrd_video");
                UpdateRewardVideoData();
            }
            // Runs whether or not the ad succeeded, to refill the placement just consumed.
            Load();
            return _adRewardResult == AdRewardResultType.Sucess;
        }

        bool isVideoTime(DateTime lastTime)
        {
            var timeSpan = ServerManager.ServerTime.Now.Subtract(lastTime);
            return timeSpan.TotalSeconds > 15;
        }

        /// <summary>
        /// Places the native ad in a bottom band 540 units tall on a 720-wide design, scaled by
        /// screen width. At 1080×2340 the rate is 1.5, so top = 2340 − 810 = 1530 and bottom =
        /// 2340. Horizontally it passes 0 and Screen.width, in the left, right, top, bottom order
        /// used by showFloatAd.
        /// </summary>
        private void LoadNative()
        {
            var rate = Screen.width / 720f;
            int top = (int) (Screen.height - 540 * rate);
            int bottom = Screen.height;
            ArrowSDK.INSTANCE.ads.loadNativeAd(AD_NATIVE, "", 0, Screen.width, top, bottom);
        }

        /// <summary>
        /// When the close interstitial is not ready, this only starts a load and shows nothing, so
        /// the caller must call again later to display it.
        /// </summary>
        public void ShowCloseInterstitial()
        {
            if (ArrowSDK.INSTANCE.ads.IsInterstitialReady(AD_CLOSE))
            {
                ArrowSDK.INSTANCE.ads.ShowInterstitial(AD_CLOSE);
            }
            else
            {
                ArrowSDK.INSTANCE.ads.LoadInterstitial(AD_CLOSE);
            }
        }

        /// <summary>
        /// Scales a fixed design rectangle by Screen.width / 720. At width 1080 the rate is 1.5,
        /// giving top 15, bottom (int)132.0 = 132, left 645 and right (int)775.5 = 775.
        /// </summary>
        public void ShowInteractiveAd()
        {
            var rate = Screen.width / 720f;
            int top = (int) (10 * rate);
            int bottom = (int) (top + 78 * rate);
            int left = (int) (430 * rate);
            int right = (int) (left + 87 * rate);

            ArrowSDK.INSTANCE.ads.showFloatAd(AD_AD_INTERACTIVE, "", left, right, top, bottom);
        }

        public void ShowNativeAd(string placement)
        {
            ArrowSDK.INSTANCE.ads.showNativeAd(placement, "");
        }

        /// <summary>
        /// Load afterwards re-requests the native ad if it is no longer ready, along with any spent
        /// placements.
        /// </summary>
        public void RemoveAD(bool isNative = true)
        {
            if (isNative)
                ArrowSDK.INSTANCE.ads.removeNativeAd(AD_NATIVE, "");
            else
            {
                ArrowSDK.INSTANCE.ads.removeFloatAd(AD_AD_INTERACTIVE, "");
            }

            Load();
        }

        /// <summary>
        /// Two gates, each showing a toast and returning false. The first is the player's daily
        /// rewarded-video allowance (CanRv). The second is the minimum interval since the last view
        /// (RewardVideoData.IsRvTooFast).
        /// </summary>
        private bool CheckRvCount()
        {
            if (PlayerDataManager.Instance.RewardVideoInfo.CanRv)
            {
                if (RewardVideoData.IsRvTooFast)
                {
                    UIToastPopup.Show("您的操作过于频繁，请5S后重试。");
                    return false;
                }
                return true;
            }
            else
            {
                UIToastPopup.Show("当日游戏时间过长，已触发防沉迷，请合理作息。");
                return false;
            }
        }

        /// <summary>
        /// Stamps LastRvTime before awaiting the server, so IsRvTooFast blocks a quick repeat right
        /// away. The player info is only replaced once RewardVideoPost returns.
        /// </summary>
        private async void UpdateRewardVideoData()
        {
            RewardVideoData.LastRvTime.Value = ServerManager.ServerTime.NowStamp;
            var rewardVideoInfo = await ServerManager.RewardVideoPost();
            PlayerDataManager.Instance.UpdateRewardVideoInfo(rewardVideoInfo);
        }
    }
}
