// Base of an ad SDK adapter: SdkBridgeManager's calls go to the members of the ad's type, and the
// states the SDK reports are queued and handed to SdkBridgeManager on the frame loop.
using System;
using UnityEngine;

namespace PFramework.SdkBridge
{
    /// <summary>
    /// Turns SdkBridgeManager's placement-and-type calls into the per-type abstract members a
    /// subclass implements. Load, IsReady, Show and Remove each switch on BridgeAdType and pass the
    /// placement and settings on unchanged. The types each action handles differ: banners can only
    /// be shown and removed, and interstitials and rewarded videos can't be removed. For a type it
    /// doesn't handle, Load, Show and Remove log a warning instead of throwing, and IsReady answers
    /// false. States the SDK reports come back through EnqueueAdState to stateReceiver.
    /// </summary>
    public abstract class AdsBaseBridge
    {
        /// <summary>
        /// Set by SdkBridgeManager when the bridge is registered; gets every queued state on the
        /// frame loop.
        /// </summary>
        internal Action<AdsStateMessage> stateReceiver;

        /// <summary>
        /// SdkBridgeManager checks this before each Load, Show, Remove and IsReady. While it is
        /// false, the first three are dropped with a warning and IsReady answers false.
        /// </summary>
        public abstract bool IsInitialized { get; }

        /// <summary>
        /// A Banner load falls to the default branch and only logs; this class gives banners no
        /// load or ready step, only show and remove.
        /// </summary>
        public void Load(string placement, BridgeAdType type, AdSettings settings = null)
        {
            switch (type)
            {
                case BridgeAdType.Interstitial:
                    LoadInterstitial(placement, settings);
                    break;
                case BridgeAdType.RewardedVideo:
                    LoadRewardedVideo(placement, settings);
                    break;
                case BridgeAdType.Native:
                    LoadNative(placement, settings);
                    break;
                default:
                    Unsupported("load", placement, type);
                    break;
            }
        }

        /// <summary>
        /// Banner and unknown types answer false with no warning, so a readiness check on a banner
        /// is always false.
        /// </summary>
        public bool IsReady(string placement, BridgeAdType type)
        {
            switch (type)
            {
                case BridgeAdType.Interstitial:
                    return IsInterstitialReady(placement);
                case BridgeAdType.RewardedVideo:
                    return IsRewardedVideoReady(placement);
                case BridgeAdType.Native:
                    return IsNativeReady(placement);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The only action that covers all four types; settings may be null for each of them.
        /// </summary>
        public void Show(string placement, BridgeAdType type, AdSettings settings = null)
        {
            switch (type)
            {
                case BridgeAdType.Interstitial:
                    ShowInterstitial(placement, settings);
                    break;
                case BridgeAdType.RewardedVideo:
                    ShowRewardedVideo(placement, settings);
                    break;
                case BridgeAdType.Banner:
                    ShowBanner(placement, settings);
                    break;
                case BridgeAdType.Native:
                    ShowNative(placement, settings);
                    break;
                default:
                    Unsupported("show", placement, type);
                    break;
            }
        }

        /// <summary>
        /// Removing an interstitial or rewarded video reaches the default branch and only logs a
        /// warning.
        /// </summary>
        public void Remove(string placement, BridgeAdType type)
        {
            switch (type)
            {
                case BridgeAdType.Banner:
                    RemoveBanner(placement);
                    break;
                case BridgeAdType.Native:
                    RemoveNative(placement);
                    break;
                default:
                    Unsupported("remove", placement, type);
                    break;
            }
        }

        /// <summary>
        /// May be called from any thread (SDK callbacks); the state reaches the listeners in the
        /// next frame, in the order queued.
        /// </summary>
        protected void EnqueueAdState(AdsStateMessage message)
        {
            // The lambda reads stateReceiver when it runs on the frame loop, not when it is
            // queued. If RegisterAdsBridge replaces this bridge before then, states it already
            // queued are dropped.
            EngineLoop.Post(() => stateReceiver?.Invoke(message));
        }

        protected abstract void LoadInterstitial(string placement, AdSettings settings = null);
        protected abstract bool IsInterstitialReady(string placement);
        protected abstract void ShowInterstitial(string placement, AdSettings settings = null);

        protected abstract void LoadRewardedVideo(string placement, AdSettings settings = null);
        protected abstract bool IsRewardedVideoReady(string placement);
        protected abstract void ShowRewardedVideo(string placement, AdSettings settings = null);

        protected abstract void ShowBanner(string placement, AdSettings settings = null);
        protected abstract void RemoveBanner(string placement);

        protected abstract void LoadNative(string placement, AdSettings settings = null);
        protected abstract bool IsNativeReady(string placement);
        protected abstract void ShowNative(string placement, AdSettings settings = null);
        protected abstract void RemoveNative(string placement);

        /// <summary>
        /// For example, Remove("x", BridgeAdType.Interstitial) logs "Ads bridge: cannot remove a
        /// Interstitial ad (x)".
        /// </summary>
        private static void Unsupported(string action, string placement, BridgeAdType type)
        {
            PDebug.LogWarning($"Ads bridge: cannot {action} a {type} ad ({placement})");
        }
    }
}
