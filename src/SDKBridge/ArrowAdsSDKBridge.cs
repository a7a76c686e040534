/*
 * Adapts the Arrow SDK ad controller to AdsBaseBridge, with each interstitial, rewarded, banner
 * and native override forwarding to that controller by placement. The constructor subscribes
 * ReceiveAdsMessage to the controller, and that method turns SDK ad messages into AdsStateMessage
 * items queued through EnqueueAdState. Native ads keep per-placement settings in
 * m_NativeAdSettings, so a later load without settings reuses the last rectangle given for that
 * placement.
 */
using UnityEngine;
using Arrow;
using PFramework.SdkBridge;
using System.Collections.Generic;

namespace SDKBridge
{
    public class ArrowAdsSDKBridge : AdsBaseBridge
    {
        /// <summary>
        /// Set once in the constructor from ArrowSDK.INSTANCE; IsInitialized is the only member
        /// that checks it for null before use.
        /// </summary>
        AdsController m_AdsController;

        /// <summary>
        /// Holds the last settings passed to LoadNative for each placement; entries are added or
        /// replaced but never removed here.
        /// </summary>
        private Dictionary<string, AdSettings> m_NativeAdSettings = new Dictionary<string, AdSettings>();
        public ArrowAdsSDKBridge()
        {
            // Add the message receiver into Arrow SDK.
            m_AdsController = ArrowSDK.INSTANCE.ads;
            m_AdsController.messageActionReceiver += ReceiveAdsMessage;
        }
        public override bool IsInitialized
        {
            get
            {
                return m_AdsController != null && m_AdsController.IsInitSuccessful();
            }
        }

        #region Interstitial

        /// <summary>
        /// The settings argument is not used for interstitials; only the placement reaches the SDK.
        /// </summary>
        protected override void LoadInterstitial(string placement, AdSettings settings = null)
        {
            m_AdsController.LoadInterstitial(placement);
        }
        protected override bool IsInterstitialReady(string placement)
        {
            return m_AdsController.IsInterstitialReady(placement);
        }
        protected override void ShowInterstitial(string placement, AdSettings settings = null)
        {
            m_AdsController.ShowInterstitial(placement);
        }

        #endregion

        #region RewardedVideo

        protected override bool IsRewardedVideoReady(string placement)
        {
            return m_AdsController.IsRewardedVideoReady(placement);
        }
        protected override void LoadRewardedVideo(string placement, AdSettings settings = null)
        {
            m_AdsController.LoadRewardedVideo(placement);
        }
        protected override void ShowRewardedVideo(string placement, AdSettings settings = null)
        {
            m_AdsController.ShowRewardedVideo(placement);
        }

        #endregion

        #region Banner

        protected override void ShowBanner(string placement, AdSettings settings = null)
        {
            // With settings, the banner height comes from bannerHeight; without them, the SDK
            // overload taking only the placement is called.
            if (settings != null)
            {
                m_AdsController.ShowBanner(placement, settings.bannerHeight);
            }
            else
            {
                m_AdsController.ShowBanner(placement);
            }
        }
        protected override void RemoveBanner(string placement)
        {
            m_AdsController.RemoveBanner(placement);
        }

        #endregion

        /// <summary>
        /// SDK types and actions are numbered unlike the bridge enums, so they are mapped by
        /// meaning: types case by case (splash and float ads have no bridge type), actions by name.
        /// </summary>
        private void ReceiveAdsMessage(AdMessage message)
        {
            BridgeAdType type = message.type switch
            {
                AdType.BANNER => BridgeAdType.Banner,
                AdType.INTERSTITIAL => BridgeAdType.Interstitial,
                AdType.REWARDVIDEO => BridgeAdType.RewardedVideo,
                AdType.NATIVE => BridgeAdType.Native,
                _ => BridgeAdType.Unknown
            };
            // The action is matched to a BridgeAdState by its enum name with case ignored, so an
            // action named CLOSED would map to BridgeAdState.Closed.
            BridgeAdState state = System.Enum.Parse<BridgeAdState>(message.action.ToString(), true);
            AdsStateMessage stateMessage = new AdsStateMessage(type, state, message.adPlacement, message.errorCode, message.errorMessage);
            EnqueueAdState(stateMessage);
        }

        protected override void LoadNative(string placement, AdSettings settings = null)
        {
            // Example: LoadNative(p, s) stores s for p, a later LoadNative(p) reuses s, and
            // LoadNative(p, s2) replaces s with s2 for all later loads.
            if (settings == null) //If settings is null, try get settings from stored value
            {
                if (m_NativeAdSettings.ContainsKey(placement))
                {
                    settings = m_NativeAdSettings[placement];
                }
            }
            else //If settings isn't null, store it.
            {
                if (m_NativeAdSettings.ContainsKey(placement) == false)
                {
                    m_NativeAdSettings.Add(placement, settings);
                }
                else
                {
                    m_NativeAdSettings[placement] = settings;
                }
            }

            // If no settings were ever stored for this placement, the default (empty) rectangle is used.
            var rect = (settings ?? new AdSettings()).nativeRect;
            // The SDK's second string argument is passed empty here, as in the ready, show and
            // remove native calls below.
            m_AdsController.loadNativeAd(placement, string.Empty, rect.left, rect.right, rect.top, rect.bottom);
        }
        protected override bool IsNativeReady(string placement)
        {
            return m_AdsController.isNativeAdReady(placement, string.Empty); 
        }
        protected override void ShowNative(string placement, AdSettings settings = null)
        {
            m_AdsController.showNativeAd(placement, string.Empty);
        }
        protected override void RemoveNative(string placement)
        {
            m_AdsController.removeNativeAd(placement, string.Empty);
            // Queues a Closed state with error code 0 and an empty message as soon as removal is
            // requested, so state listeners see the native ad closed through the same queue as SDK
            // messages.
            EnqueueAdState(new AdsStateMessage(BridgeAdType.Native, BridgeAdState.Closed, placement, 0, ""));
        }
    }
}
