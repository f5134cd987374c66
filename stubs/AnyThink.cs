// Stand-in for the AnyThink (TopOn) ad SDK: every ad fills. A load makes its placement ready, a
// show of a ready placement plays it to its end and uses it up, and listener callbacks arrive on
// the next engine frame. Nothing is shown; each show, hide and clean is written with Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATSDKInitListener
    {
        void initSuccess();
    }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string unitId);
        void onRewardedVideoAdPlayStart(string unitId);
        void onReward(string unitId);
        void onRewardedVideoAdPlayClosed(string unitId, bool isReward);
    }

    public interface ATInterstitialAdListener
    {
        void onInterstitialAdLoad(string unitId);
        void onInterstitialAdShow(string unitId);
        void onInterstitialAdClose(string unitId);
    }

    public interface ATNativeAdListener
    {
        void onAdLoaded(string unitId);
        void onAdImpressed(string unitId);
    }

    public interface ATBannerAdListener
    {
        void onAdLoad(string unitId);
        void onAdImpress(string unitId);
    }

    /// <summary>The placements that are loaded and not yet shown, shared by every ad format.</summary>
    public static class ATAds
    {
        internal static readonly HashSet<string> ready = new HashSet<string>();

        internal static void Later(Action callback) { Engine.nextFrame.Add(callback); }

        internal static void Load(string kind, string placementId, Action loaded)
        {
            Debug.Log("[AnyThink] load " + kind + " " + placementId);
            Later(() => { ready.Add(kind + placementId); loaded(); });
        }

        internal static bool Take(string kind, string placementId)
        {
            if (!ready.Remove(kind + placementId)) return false;
            Debug.Log("[AnyThink] show " + kind + " " + placementId);
            return true;
        }

        internal static void Clear()
        {
            ready.Clear();
            AnyThinkAds.Demo.ATManager.anyThinkNativeAdView = null;
        }
    }

    public static class ATSDKAPI
    {
        /// <summary>
        /// These four have empty bodies here, so the channel, custom map, debug-log setting and
        /// GDPR data are dropped; the AnyThink SDK passes each of them on to its native SDK.
        /// </summary>
        public static void setChannel(string channel) { }
        public static void initCustomMap(Dictionary<string, string> map) { }
        public static void setLogDebug(bool debug) { }
        public static void addNetworkGDPRInfo(int networkType, Dictionary<string, object> info) { }

        public static void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            Debug.Log("[AnyThink] SDK started for " + appId);
            ATAds.Later(listener.initSuccess);
        }
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        ATRewardedVideoListener listener;

        public void setListener(ATRewardedVideoListener l) { listener = l; }
        public void addsetting(string placementId, Dictionary<string, object> settings) { }
        public bool hasAdReady(string placementId) { return ATAds.ready.Contains("video" + placementId); }

        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            ATAds.Load("video", placementId, () => listener.onRewardedVideoAdLoaded(placementId));
        }

        public void showAd(string placementId)
        {
            if (!ATAds.Take("video", placementId)) return;
            ATAds.Later(() =>
            {
                listener.onRewardedVideoAdPlayStart(placementId);
                listener.onReward(placementId);
                listener.onRewardedVideoAdPlayClosed(placementId, true);
            });
        }
    }

    public class ATInterstitialAd
    {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();
        ATInterstitialAdListener listener;

        public void setListener(ATInterstitialAdListener l) { listener = l; }
        public bool hasInterstitialAdReady(string placementId) { return ATAds.ready.Contains("interstitial" + placementId); }

        public void loadInterstitialAd(string placementId, Dictionary<string, string> extra)
        {
            ATAds.Load("interstitial", placementId, () => listener.onInterstitialAdLoad(placementId));
        }

        public void showInterstitialAd(string placementId)
        {
            if (!ATAds.Take("interstitial", placementId)) return;
            ATAds.Later(() =>
            {
                listener.onInterstitialAdShow(placementId);
                listener.onInterstitialAdClose(placementId);
            });
        }
    }

    public class ATNativeAd
    {
        public static readonly ATNativeAd Instance = new ATNativeAd();
        ATNativeAdListener listener;

        public void setListener(ATNativeAdListener l) { listener = l; }
        public void setLocalExtra(string placementId, Dictionary<string, string> extra) { }
        public bool hasAdReady(string placementId) { return ATAds.ready.Contains("native" + placementId); }

        public void loadNativeAd(string placementId, Dictionary<string, string> extra)
        {
            ATAds.Load("native", placementId, () => listener.onAdLoaded(placementId));
        }

        public void renderAdToScene(string placementId, ATNativeAdView view)
        {
            if (!ATAds.Take("native", placementId)) return;
            // Only the parent rectangle of the config is read here. The ad logo, app icon,
            // call-to-action button, description, main image and title properties are ignored,
            // whereas the SDK lays out each of these elements.
            ATNativeItemProperty p = view.config.parentProperty;
            Debug.Log(string.Format("[AnyThink] native ad at ({0}, {1}) size {2}x{3}", p.x, p.y, p.width, p.height));
            ATAds.Later(() => listener.onAdImpressed(placementId));
        }

        public void cleanAdView(string placementId, ATNativeAdView view)
        {
            Debug.Log("[AnyThink] clean native " + placementId);
        }
    }

    public class ATBannerAd
    {
        public static readonly ATBannerAd Instance = new ATBannerAd();
        ATBannerAdListener listener;

        public void setListener(ATBannerAdListener l) { listener = l; }

        public void loadBannerAd(string placementId, Dictionary<string, object> extra)
        {
            ATAds.Load("banner", placementId, () => listener.onAdLoad(placementId));
        }

        public void showBannerAd(string placementId, ATRect rect)
        {
            if (!ATAds.Take("banner", placementId)) return;
            Debug.Log(string.Format("[AnyThink] banner at ({0}, {1}) size {2}x{3}", rect.x, rect.y, rect.width, rect.height));
            ATAds.Later(() => listener.onAdImpress(placementId));
        }

        public void showBannerAd(string placementId) { Debug.Log("[AnyThink] show banner again " + placementId); }
        public void hideBannerAd(string placementId) { Debug.Log("[AnyThink] hide banner " + placementId); }
        public void cleanBannerAd(string placementId) { Debug.Log("[AnyThink] clean banner " + placementId); }
    }

    public class ATSize
    {
        public int width, height;
        public bool usesPixel;
        public ATSize(int width, int height, bool usesPixel) { this.width = width; this.height = height; this.usesPixel = usesPixel; }
    }

    public class ATRect
    {
        public int x, y, width, height;
        public bool usesPixel;
        public ATRect(int x, int y, int width, int height, bool usesPixel) { this.x = x; this.y = y; this.width = width; this.height = height; this.usesPixel = usesPixel; }
    }

    public class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
    }

    public class ATNativeItemProperty
    {
        public int x, y, width, height, textSize;
        public string backgroundColor, textColor;
        public bool usesPixel;

        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize, bool usesPixel)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
            this.backgroundColor = backgroundColor; this.textColor = textColor; this.textSize = textSize; this.usesPixel = usesPixel;
        }
    }

    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty, adLogoProperty, appIconProperty, ctaButtonProperty, descProperty, mainImageProperty, titleProperty;
    }

    public class ATNativeAdView
    {
        public readonly ATNativeConfig config;
        public ATNativeAdView(ATNativeConfig config) { this.config = config; }
    }
}

namespace AnyThinkAds.Demo
{
    public static class ATManager
    {
        public static AnyThinkAds.Api.ATNativeAdView anyThinkNativeAdView;
        public static void loadToolsPlugins() { }
    }
}

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj) { return LitJson.JsonMapper.ToJson(obj); }
    }
}
