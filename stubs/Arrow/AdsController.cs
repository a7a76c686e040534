// Stand-in for the Arrow SDK's ad controller Arrow.AdsController (ArrowSDK.INSTANCE.ads): loading a
// placement makes it ready, showing plays it through at once, and every step is reported through
// messageActionReceiver as an AdMessage with Arrow's own action and type codes (and written to the
// console log).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Arrow
{
    public class AdsController
    {
        /// <summary>
        /// Whether the ad networks have ads to give. Off (tests): nothing is ready, loads and shows
        /// fail with an ERROR message.
        /// </summary>
        public static bool Fill = true;

        /// <summary>
        /// Whether a ready full-screen ad plays. Off (tests): showing it fails with an ERROR message.
        /// </summary>
        public static bool Plays = true;

        private const int ErrorNoFill = 3;
        private const int ErrorNotReady = 4;

        public Action<AdMessage> messageActionReceiver;

        private readonly HashSet<(AdType, string)> _ready = new HashSet<(AdType, string)>();
        private readonly HashSet<(AdType, string)> _showing = new HashSet<(AdType, string)>();

        public bool IsInitSuccessful()
        {
            return true;
        }

        public void LoadInterstitial(string placement)
        {
            Load(AdType.INTERSTITIAL, placement, "");
        }

        public bool IsInterstitialReady(string placement)
        {
            return IsReady(AdType.INTERSTITIAL, placement);
        }

        public void ShowInterstitial(string placement)
        {
            PlayThrough(AdType.INTERSTITIAL, placement);
        }

        public void LoadRewardedVideo(string placement)
        {
            Load(AdType.REWARDVIDEO, placement, "");
        }

        public bool IsRewardedVideoReady(string placement)
        {
            return IsReady(AdType.REWARDVIDEO, placement);
        }

        public void ShowRewardedVideo(string placement)
        {
            PlayThrough(AdType.REWARDVIDEO, placement);
        }

        public void ShowBanner(string placement, int height = 0)
        {
            ShowOnScreen(AdType.BANNER, placement, "", Fill);
        }

        public void RemoveBanner(string placement)
        {
            RemoveFromScreen(AdType.BANNER, placement, "");
        }

        public void loadNativeAd(string placement, string id, int left, int right, int top, int bottom)
        {
            Load(AdType.NATIVE, placement, id);
        }

        public bool isNativeAdReady(string placement, string id)
        {
            return IsReady(AdType.NATIVE, placement);
        }

        /// <summary>
        /// The loaded native ad stays on screen until removeNativeAd.
        /// </summary>
        public void showNativeAd(string placement, string id)
        {
            bool ready = IsReady(AdType.NATIVE, placement);
            _ready.Remove((AdType.NATIVE, placement));
            ShowOnScreen(AdType.NATIVE, placement, id, ready);
        }

        public void removeNativeAd(string placement, string id)
        {
            RemoveFromScreen(AdType.NATIVE, placement, id);
        }

        /// <summary>
        /// A float ad needs no load: it is fetched and shown in one go.
        /// </summary>
        public void showFloatAd(string placement, string id, int left, int right, int top, int bottom)
        {
            ShowOnScreen(AdType.FLOAT, placement, id, Fill);
        }

        public void removeFloatAd(string placement, string id)
        {
            RemoveFromScreen(AdType.FLOAT, placement, id);
        }

        private bool IsReady(AdType type, string placement)
        {
            return Fill && _ready.Contains((type, placement));
        }

        private void Load(AdType type, string placement, string id)
        {
            if (!Fill)
            {
                Send(AdAction.ERROR, type, placement, id, ErrorNoFill, "no fill");
                return;
            }
            _ready.Add((type, placement));
            Send(AdAction.READY, type, placement, id);
        }

        /// <summary>
        /// A full-screen ad opens, (for a rewarded video) earns its reward and closes, all at once;
        /// it is used up, so the placement must be loaded again.
        /// </summary>
        private void PlayThrough(AdType type, string placement)
        {
            if (!IsReady(type, placement) || !Plays)
            {
                Send(AdAction.ERROR, type, placement, "", ErrorNotReady, Plays ? "ad not ready" : "ad failed to play");
                return;
            }
            _ready.Remove((type, placement));
            Send(AdAction.SHOWN, type, placement, "");
            if (type == AdType.REWARDVIDEO)
            {
                Send(AdAction.REWARDED, type, placement, "");
            }
            Send(AdAction.CLOSED, type, placement, "");
        }

        private void ShowOnScreen(AdType type, string placement, string id, bool available)
        {
            if (!available)
            {
                Send(AdAction.ERROR, type, placement, id, Fill ? ErrorNotReady : ErrorNoFill, Fill ? "ad not ready" : "no fill");
                return;
            }
            _showing.Add((type, placement));
            Send(AdAction.SHOWN, type, placement, id);
        }

        private void RemoveFromScreen(AdType type, string placement, string id)
        {
            if (_showing.Remove((type, placement)))
            {
                Send(AdAction.CLOSED, type, placement, id);
            }
        }

        private void Send(AdAction action, AdType type, string placement, string id, int errorCode = 0, string errorMessage = "")
        {
            Debug.Log($"[ArrowSDK ads] {type} {placement} {action}" + (errorCode != 0 ? $" {errorCode} {errorMessage}" : ""));
            messageActionReceiver?.Invoke(new AdMessage(action, (int)type, placement, id, errorCode, errorMessage));
        }
    }
}
