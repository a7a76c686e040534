using System.Collections.Generic;

namespace Bramero.Sdk
{
    /// <summary>
    /// Ads Interface
    /// 
    /// 1.If you are using reward ads, you should call IsAdsReady to check ad is ready or not--> LoadReward Ads -> ShowRewardedVideo
    /// 
    /// 2.If you are using inter ads, you should call IsAdsReady to check ad is ready or not--> LoadInterstitial -> ShowInterstitial
    /// 
    /// 3.If you are using offerwall ads, you should call IsAdsReady to check ad is ready or not--> LoadOfferWall -> ShowOfferWall
    ///                                                             
    /// </summary>
    interface IAds
    {
        /// <summary>
        /// to check ads is ready or not 
        /// </summary>
        /// <returns>true or false</returns>
        bool IsAdsReady();

        /// <summary>
        /// to check advertising network
        /// </summary>
        /// <returns></returns>
        List<AdUnit> getAllAdUnit();


        /// <summary>
        /// To check reward ad is ready or not
        /// </summary>
        /// <returns>boolean</returns>
        bool IsRewardedVideoReady(string placementName);

        /// <summary>
        /// preload rewarded video
        /// </summary>
        void LoadRewardVideo(string placementName);

        /// <summary>
        /// show rewarded video
        /// </summary>
        void ShowRewardedVideo(string placementName);

        /// <summary>
        /// To check intestitial ad is ready or not
        /// </summary>
        /// <returns>boolean</returns>
        bool IsInterstitialReady(string placementName);

        /// <summary>
        /// preload interstitial
        /// </summary>
        void LoadInterstitial(string placementName);

        /// <summary>
        /// show interstitial 
        /// </summary>
        void ShowInterstitial(string placementName);

        /// <summary>
        ///  show banner
        /// </summary>
        void ShowBanner(string placementName);

        /// <summary>
        /// remove banner from the view
        /// </summary>
        void RemoveBanner(string placementName);

        /// <summary>
        /// preload offerwall
        /// </summary>
        void LoadOfferWall(string placementName);
        
        /// <summary>
        /// To check offerwall ad is ready or not
        /// </summary>
        /// <returns>boolean</returns>
        bool IsOfferWallReady(string placementName);

        /// <summary>
        /// show offerwall
        /// </summary>
        void ShowOfferWall(string placementName);
    
        /// <summary>
        /// show native ad
        /// </summary>
        void ShowNativeAd(string placementName, BrameroNativeAdViewAttributes nativeAdViewAttributes);

        /// <summary>
        /// remove native ad
        /// </summary>
        void RemoveNativeAd(string placementName);

        /// <summary>
        /// Keyed by placement name like the ready, load and show calls; the meaning of the returned
        /// integer is set by the implementation.
        /// </summary>
        int GetCreditedValue(string placementName);
        /// <summary>
        /// The interface states no order between this call and the load or show calls.
        /// </summary>
        void SetUserId(string userId);
    }
}
