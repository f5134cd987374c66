/*
 * Wraps the AnyThink ads SDK for a Unity scene: one MonoBehaviour, reachable through a static
 * instance, starts the SDK, preloads rewarded video, interstitial, native and banner ads, and
 * shows them on request. Each of the three Show methods first stores an AdContext for its ad type,
 * so SDK callbacks that arrive later through the nested listener classes are routed to the most
 * recent requester. Those callbacks feed OnAdShown, OnAdReward, OnAdClicked and OnAdClosed, which
 * dispatch Ads_CommonEvent messages and, for rewards, run the requester's SendMessage callback
 * once per show. Start must run before the delayed Init because it may swap the ids Init loads
 * with, and outside Android and iOS the video and interstitial Show methods grant the reward at
 * once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AnyThinkAds.Api;
using AnyThinkAds.ThirdParty.MiniJSON;
using AnyThinkAds.Demo;

public class ToponAdManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance is null until this component has woken; with two managers in
    /// a scene the reference points at whichever woke last.
    /// </summary>
    private static ToponAdManager _instance;

    public static ToponAdManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }
  
    /// <summary>
    /// Placement ids read by every load and show call; Start overwrites all of them when sdkType is
    /// 1, so they are only final once Start has run.
    /// </summary>
    private string mPlacementId_rewardVideo_all = "YOUR_REWARDED_VIDEO_PLACEMENT_ID";
    private string mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
    private string mPlacementId_interstitial_image = "YOUR_INTERSTITIAL_PLACEMENT_ID";
    private string mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
    private string mPlacementId_banner_all = "YOUR_BANNER_PLACEMENT_ID";

    /// <summary>
    /// App id and key handed to initSDK; like the placement ids, Start may replace them before Init
    /// uses them.
    /// </summary>
    private string _anyThinkAdsAppId = "YOUR_ANYTHINK_APP_ID";
    private string _anyThinkAdsAppKey = "YOUR_ANYTHINK_APP_KEY";

    /// <summary>
    /// Time.time of the latest rewarded video load request; ReloadVideoIfNecessary compares it
    /// against the 30 second window below so a show attempt with no ad ready does not start a new
    /// load every time.
    /// </summary>
    private float _loadRewardVideoTime;
    private float _checkReloadRewardVideoTime = 30;

    // ads controller
    private readonly IDictionary<AdsShowType, AdContext> _adContextMap = new Dictionary<AdsShowType, AdContext>();
    /// <summary>
    /// Placement id of the interstitial last loaded or loading; ShowInterstitialAd compares it with
    /// the requested placement to decide between showing and loading.
    /// </summary>
    private string curInterstitial = "";
    /// <summary>
    /// Listeners are created by the first load of their ad type and then kept, so each SDK
    /// singleton gets its listener registered only once.
    /// </summary>
    private ToponAdManager.RewardedVideoListener _rewardedVideoListener;
    private ToponAdManager.NativeAdListener _nativeAdListener;
    private ToponAdManager.InterstitialAdListener _interstitialAdListener;
    private ToponAdManager.BannerCallback bannerCallback;
    private bool isFirstShowBanner = true;
    /// <summary>
    /// Set when a show request had to start a load instead; onInterstitialAdLoad shows the ad as
    /// soon as that load succeeds and then clears the flag, so background reloads such as the one
    /// after a close do not pop up an ad.
    /// </summary>
    private bool isShowInterstitial;
    /// <summary>
    /// The value 1 selects the alternate id set in Start; any other value keeps the defaults above.
    /// </summary>
    public int sdkType;
    /// <summary>
    /// The ids are swapped before Init is scheduled; Init is invoked by its string name two seconds
    /// later, so renaming Init would stop all ad setup without a compile error.
    /// </summary>
    private void Start()
    {
        if(sdkType == 1)
        {
            _anyThinkAdsAppId = "YOUR_ALT_ANYTHINK_APP_ID";
            _anyThinkAdsAppKey = "YOUR_ALT_ANYTHINK_APP_KEY";
            mPlacementId_rewardVideo_all = "YOUR_ALT_REWARDED_VIDEO_PLACEMENT_ID";
            mPlacementId_interstitial_all = "YOUR_ALT_INTERSTITIAL_PLACEMENT_ID";
            mPlacementId_interstitial_image = "YOUR_ALT_INTERSTITIAL_PLACEMENT_ID";
            mPlacementId_native_all = "YOUR_ALT_NATIVE_PLACEMENT_ID";
            mPlacementId_banner_all = "YOUR_ALT_BANNER_PLACEMENT_ID";

        }
        Invoke("Init", 2f);
    }

    /// <summary>
    /// On platforms other than Android and iOS nothing is initialized or preloaded; there ShowVideo
    /// and ShowInterstitialAd go straight to the reward path instead.
    /// </summary>
    private void Init()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Order matters here: the SDK is started, then consent is set per network, then the
            // first rewarded video, interstitial, native ad and banner are loaded.
            ATManager.loadToolsPlugins();
            InitSDK();
            ShowGDPRAuth();
            LoadVideo();
            // curInterstitial is set before the first load, so a later ShowInterstitialAd for the
            // default placement finds it current and shows or reloads it instead of switching.
            curInterstitial = mPlacementId_interstitial_all;
            LoadInterstitialAd(curInterstitial);
            LoadNativeAd();
            StartLoadBanner();
        }
       
    }


    /// <summary>
    /// DontDestroyOnLoad keeps the manager, its listeners and the static instance alive across
    /// scene loads. Channel, custom map and debug logging are set before initSDK is called.
    /// </summary>
    private void InitSDK()
    {
        DontDestroyOnLoad(gameObject);

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("[Ad] Developer Version of the runtime: " + Application.unityVersion);
           

            Debug.Log("[Ad] Developer init sdk");
            Debug.Log("[Ad] Developer Screen size : {" + Screen.width + ", " + Screen.height + "}");
            ATSDKAPI.setChannel("unity3d_test_channel");
            ATSDKAPI.initCustomMap(new Dictionary<string, string>() { { "unity3d_data", "test_data" } });
            ATSDKAPI.setLogDebug(true);
            ATSDKAPI.initSDK(_anyThinkAdsAppId, _anyThinkAdsAppKey, new SdkInitListener());
        }
    }




    private void ShowGDPRAuth()
    {
        Debug.Log("[Ad] Developer showGDPRAuth");
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AddNetworkGDPR();
        }
    }

    /// <summary>
    /// Registers one consent dictionary for each of twelve numeric network ids; every key and value
    /// is a string, so flags go in as "true", "1" or, in one case, an empty string.
    /// </summary>
    private void AddNetworkGDPR()
    {
        Debug.Log("[Ad] Developer addNetworkGDPR");
        Dictionary<string, object> facebookIneed = new Dictionary<string, object>();
        facebookIneed.Add("ConsentStaus", "true");
        ATSDKAPI.addNetworkGDPRInfo(2, facebookIneed);
        Dictionary<string, object> googleIneed = new Dictionary<string, object>();
        googleIneed.Add("GDPRAvailable", "true");
        googleIneed.Add("GDPRScope", "1");
        ATSDKAPI.addNetworkGDPRInfo(3, googleIneed);
        Dictionary<string, object> pangoleIneed = new Dictionary<string, object>();
        pangoleIneed.Add("ConsentString", "");
        pangoleIneed.Add("GDPRScope", "true");
        ATSDKAPI.addNetworkGDPRInfo(4, pangoleIneed);
        Dictionary<string, object> mobriaIneed = new Dictionary<string, object>();
        mobriaIneed.Add("HasUserConstent", "true");
        ATSDKAPI.addNetworkGDPRInfo(5, mobriaIneed);
        Dictionary<string, object> applovinIneed = new Dictionary<string, object>();
        applovinIneed.Add("GDPRAvailable", "1");
        ATSDKAPI.addNetworkGDPRInfo(6, applovinIneed);
        Dictionary<string, object> unityIneed = new Dictionary<string, object>();
        unityIneed.Add("Consent", "true");
        ATSDKAPI.addNetworkGDPRInfo(7, unityIneed);
        Dictionary<string, object> ironsourceIneed = new Dictionary<string, object>();
        ironsourceIneed.Add("restrictData", "true");
        ATSDKAPI.addNetworkGDPRInfo(9, ironsourceIneed);
        Dictionary<string, object> vungleIneed = new Dictionary<string, object>();
        vungleIneed.Add("userConsent", "1");
        vungleIneed.Add("subjectGDPR", "true");
        ATSDKAPI.addNetworkGDPRInfo(10, vungleIneed);
        Dictionary<string, object> adcolonyIneed = new Dictionary<string, object>();
        adcolonyIneed.Add("Consent", "true");
        ATSDKAPI.addNetworkGDPRInfo(11, adcolonyIneed);
        Dictionary<string, object> directIneed = new Dictionary<string, object>();
        directIneed.Add("GDPRConsent", "true");
        ATSDKAPI.addNetworkGDPRInfo(12, directIneed);
        Dictionary<string, object> maioIneed = new Dictionary<string, object>();
        maioIneed.Add("Consent", "true");
        ATSDKAPI.addNetworkGDPRInfo(13, maioIneed);
        Dictionary<string, object> tradplusRewardedIneed = new Dictionary<string, object>();
        tradplusRewardedIneed.Add("GDPRConstentString", "1");
        tradplusRewardedIneed.Add("GDPRRequired", "true");
        ATSDKAPI.addNetworkGDPRInfo(14, tradplusRewardedIneed);
    }

    /// <summary>
    /// Builds the settings map sent with the rewarded video placement: string keys "2" to "15",
    /// with no "8", each mapped to a JSON string. Most entries serialize an empty dictionary, so
    /// only keys "13", "14" and "15" carry values. It is used once, when the rewarded listener is
    /// first registered.
    /// </summary>
    private Dictionary<string, object> AddSetting()
    {
        Dictionary<string, object> backUpRule = new Dictionary<string, object>();
        Dictionary<string, object> facebookInfo = new Dictionary<string, object>();
        backUpRule.Add("2", Json.Serialize(facebookInfo));
        Dictionary<string, object> mobvisataInfo = new Dictionary<string, object>();
        backUpRule.Add("6", Json.Serialize(mobvisataInfo));
        Dictionary<string, object> mobilepowerInfo = new Dictionary<string, object>();
        backUpRule.Add("5", Json.Serialize(mobilepowerInfo));
        Dictionary<string, object> googleInfo = new Dictionary<string, object>();
        backUpRule.Add("4", Json.Serialize(googleInfo));
        Dictionary<string, object> rwwaterfallkeyInfo = new Dictionary<string, object>();
        backUpRule.Add("3", Json.Serialize(rwwaterfallkeyInfo));
        Dictionary<string, object> applovinInfo = new Dictionary<string, object>();
        backUpRule.Add("7", Json.Serialize(applovinInfo));
        Dictionary<string, object> ironsourceInfo = new Dictionary<string, object>();
        backUpRule.Add("9", Json.Serialize(ironsourceInfo));
        Dictionary<string, object> unityadsInfo = new Dictionary<string, object>();
        backUpRule.Add("10", Json.Serialize(unityadsInfo));
        Dictionary<string, object> vungleInfo = new Dictionary<string, object>();
        backUpRule.Add("11", Json.Serialize(vungleInfo));
        Dictionary<string, object> adcolonyInfo = new Dictionary<string, object>();
        backUpRule.Add("12", Json.Serialize(adcolonyInfo));
        Dictionary<string, object> tradplusInfo = new Dictionary<string, object>();
        tradplusInfo.Add("orientation", 1);
        tradplusInfo.Add("isSoundEnable", true);
        tradplusInfo.Add("isBackButtonImmediatelyEnable", false);
        backUpRule.Add("13", Json.Serialize(tradplusInfo));
        Dictionary<string, object> loonARewardedInfo = new Dictionary<string, object>();
        loonARewardedInfo.Add("enableConfirmationDialog", false);
        loonARewardedInfo.Add("enableResultsDialog", false);
        backUpRule.Add("14", Json.Serialize(loonARewardedInfo));
        Dictionary<string, object> pubnativeInfo = new Dictionary<string, object>();
        pubnativeInfo.Add("requirePermission", true);
        pubnativeInfo.Add("orientation", 1);
        pubnativeInfo.Add("supportDeepLink", true);
        pubnativeInfo.Add("rewardName", "金币");
        pubnativeInfo.Add("rewardCount", 1);
        backUpRule.Add("15", Json.Serialize(pubnativeInfo));
        return backUpRule;
    }

    /// <summary>
    /// The first call registers the listener and the settings map; every call, including the reload
    /// after each close, requests a new load with the same local extras and restamps
    /// _loadRewardVideoTime.
    /// </summary>
    public void LoadVideo()
    {
        if (_rewardedVideoListener == null)
        {
            _rewardedVideoListener = new ToponAdManager.RewardedVideoListener(this);
            Debug.Log("[Ad.RV] Developer init video....unitId:" + mPlacementId_rewardVideo_all);
            ATRewardedVideo.Instance.setListener(_rewardedVideoListener);
            ATRewardedVideo.Instance.addsetting(mPlacementId_rewardVideo_all, AddSetting());
        }

        var localExtra = new Dictionary<string, string>
        {
            {"age", "22"},
            {"sex", "lady"},
            {"rv", "1"}
        };
        
        Debug.LogFormat("[Ad.RV] LoadVideo.");
        ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardVideo_all,localExtra);
        _loadRewardVideoTime = Time.time;

    }

    /// <summary>
    /// Skips reloading while a video is ready, and otherwise reloads only if the last request is
    /// older than 30 seconds. Example: load at Time.time 100, a failed show at 120 gives 20, not
    /// over 30, so no reload; at 131 it gives 31, a reload starts and the stamp becomes 131.
    /// </summary>
    private void ReloadVideoIfNecessary()
    {
        if (IsVideoReady())
        {
            return;
        }
        
        if (Time.time - _loadRewardVideoTime > _checkReloadRewardVideoTime)
        {
            LoadVideo();
        }
    }
    
    /// <summary>
    /// The context is stored before the readiness check, so even a request that cannot be shown
    /// replaces the previous requester. With no video ready nothing is shown, the callback is not
    /// run for this request, and a reload may start.
    /// </summary>
    public void ShowVideo(EventSource adsEventSource, GameObject gameObject, string funcName)
    {
        AddAdContext(adsEventSource, AdsShowType.RewardedVideo, gameObject, funcName);

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!IsVideoReady())
            {
                ReloadVideoIfNecessary();
                return;
            }
            Debug.Log("[Ad.RV] Developer show video....");
            ATRewardedVideo.Instance.showAd(mPlacementId_rewardVideo_all);
        }
        else
        {
            // Outside Android and iOS the reward path runs at once: the requester's callback is
            // sent and a Rewarded event is dispatched.
            OnAdReward(AdsShowType.RewardedVideo);
        }
    }

    /// <summary>
    /// Logs every query; ShowVideo and ReloadVideoIfNecessary may both call it during one show.
    /// </summary>
    public bool IsVideoReady()
    {
        bool isReady = ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardVideo_all);
        Debug.LogFormat("[Ad.RV] IsVideoReady ....{0}", isReady);
        return isReady;
     }
    
    
    #region INTERSTITIAL
    /// <summary>
    /// Takes the placement id to load. The single listener is shared by every interstitial
    /// placement, so its callbacks get whichever unit id finished.
    /// </summary>
    public void LoadInterstitialAd(string unityid)
    {

        if (_interstitialAdListener == null)
        {
            _interstitialAdListener = new ToponAdManager.InterstitialAdListener(this);
            ATInterstitialAd.Instance.setListener(_interstitialAdListener);
        }
        var localExtra = new Dictionary<string, string>
        {
            {"age", "22"},
            {"sex", "lady"},
            {"interstitial","3"},
        };
        
        Debug.LogFormat("[Ad.IA] loadInterstitialAd.");
        ATInterstitialAd.Instance.loadInterstitialAd(unityid,localExtra);
    }
    
    
    /// <summary>
    /// Three outcomes: a different placement from curInterstitial starts a load and shows on
    /// arrival; the same placement shows now if ready; otherwise it reloads and shows on arrival.
    /// </summary>
    public void ShowInterstitialAd(EventSource adsEventSource,bool isImage = false, GameObject gameObject = null, string funcName = null)
    {
        AddAdContext(adsEventSource, AdsShowType.InterstitialAd, gameObject, funcName);

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.LogFormat("[Ad.IA] showInterstitialAd.");
            // Cleared first so that a flag left over from an earlier request cannot cause a second
            // show when this request shows directly.
            isShowInterstitial = false;
            string placementId = "";
            if (isImage)
            {
                placementId = mPlacementId_interstitial_image;
            }
            else
            {
                
                placementId = mPlacementId_interstitial_all;
            }

            // Switching between the image and default placement always starts a fresh load, even
            // when the newly requested placement already has an ad ready.
            if (curInterstitial != placementId)
            {
                curInterstitial = placementId;
                isShowInterstitial = true;
                LoadInterstitialAd(curInterstitial);
               
            }
            else
            {
                if (ATInterstitialAd.Instance.hasInterstitialAdReady(curInterstitial))
                {
                    ATInterstitialAd.Instance.showInterstitialAd(curInterstitial);
                  
                }
                else
                {

                    isShowInterstitial = true;
                    LoadInterstitialAd(curInterstitial);
                }
            }
        }
        else
        {
            // Outside Android and iOS the interstitial counts as watched at once: the requester's
            // callback runs and a Rewarded event is dispatched.
            OnAdReward(AdsShowType.InterstitialAd);
        }
    }
    #endregion
    
    #region NATIVEAD
    /// <summary>
    /// Local extra settings are reapplied to the placement before every load; the listener is set
    /// once. Called at startup, when a show finds no ad ready, and after each impression or video
    /// start.
    /// </summary>
    public void LoadNativeAd()
    {
        Debug.Log("[Ad.NAD] Developer load native, unit id = " + mPlacementId_native_all);
        if (_nativeAdListener == null)
        {
            _nativeAdListener = new ToponAdManager.NativeAdListener(this);
            ATNativeAd.Instance.setListener(_nativeAdListener);
        }
        
        var testSetting = new Dictionary<string, string>{
            {"gdtadtype", "3"},
            {"gdtad_width", "-1"},
            {"gdtad_height", "-1"},
            {"tt_image_wdith", "690"},
            {"tt_image_height", "388"}
        };
        ATNativeAd.Instance.setLocalExtra(mPlacementId_native_all, testSetting);

        var localExtra = new Dictionary<string, string>
        {
            {"age", "22"},
            {"sex", "lady"},
            {"native", "0"}
        };

        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, localExtra);
    }
    
    /// <summary>
    /// Only BoxConNative, with state 0, and FailNative or SuccNative, with state 1, render; any
    /// other source stores its context but shows nothing. When no ad is ready a load starts and
    /// this request is not shown later by itself. No GameObject is passed, so the stored callback
    /// never sends a message.
    /// </summary>
    public void ShowNativeAd(EventSource adsEventSource)
    {
        AddAdContext(adsEventSource, AdsShowType.NativeAd, null, null);

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (ATNativeAd.Instance.hasAdReady(mPlacementId_native_all))
            {
                Debug.Log("Developer renderAdToScene--->");
                if(adsEventSource == EventSource.BoxConNative)
                {
                    ShowATNativeAdView(67, 716);
                }
                else
                {
                    if(adsEventSource == EventSource.FailNative || adsEventSource == EventSource.SuccNative)
                    {
                        ShowATNativeAdView(67, 716,1);
                    }
                }
            }
            else
            {
                LoadNativeAd();
            }
        }
    }

    /// <summary>
    /// Lays out the native view in screen pixels and hands it to the SDK. The rootbasex and
    /// rootbasey arguments are replaced by values computed here, so only state changes placement: 0
    /// puts the container's center 380 scaled pixels below the screen center, 1 puts it 206 scaled
    /// pixels below.
    /// </summary>
    public void ShowATNativeAdView(int rootbasex = 67, int rootbasey = 716,int state = 0)
    {
        Debug.Log("[Ad.NAD] Developer show native....");
        ATNativeConfig config = new ATNativeConfig();
        string bgColor = "#00000000";
        string textColor = "#ffffff";

        //主容器 
        int x = (int)(655 * ScreenManager.Instance.scaleFactor);
        // Container size is 655 by 700 design pixels multiplied by ScreenManager's scaleFactor and
        // truncated to int.
        int y = (int)(700 * ScreenManager.Instance.scaleFactor);
        // (1 - x / W) * W / 2 equals (W - x) / 2, which centers the container horizontally; with W
        // = 1080 and scaleFactor 1, x = 655 and xsize = 212.5, truncated to 212.
        float xsize = (1 - (float)x / Screen.width) * Screen.width / 2;
        // Top edge equals H / 2 + 380 * scale - y / 2, where y / 2 is integer division; with H =
        // 1920, scale 1 and y = 700 this is 960 + 380 - 350 = 990.
        float ysize = -(-Screen.height / 2f - (380 * ScreenManager.Instance.scaleFactor) + y / 2);

        if (state == 1)
        {
             ysize = -(-Screen.height / 2f - (206 * ScreenManager.Instance.scaleFactor) + y / 2);
        }
        rootbasex = (int)xsize;
        rootbasey = (int)ysize;

        // The container rectangle uses the computed position and scaled size with a transparent
        // background.
        config.parentProperty = new ATNativeItemProperty(rootbasex, rootbasey, x, y, bgColor, textColor, 17, true);


        // The child rectangles below are derived from rootWidth and rootHeight, the scaled
        // container size, but their own offsets and heights are unscaled pixels, except the main
        // image height.
        int rootWidth = x, rootHeight = y; int width, height, textAlignment;
       
       
            // 广告 LOGO
            x = 0; y = 0; width = 0; height = 0; textAlignment = 17;
        
        // The logo and the icon below both get a zero-sized rectangle at the origin.
        config.adLogoProperty = new ATNativeItemProperty(x, y, width, height, bgColor, textColor, textAlignment, false);

        // 广告 ICON
        x = 0; y = 0; width = 0; height = 0; textAlignment = 17;
        config.appIconProperty = new ATNativeItemProperty(x, y, width, height, bgColor, textColor, textAlignment, false);

        
        // 按钮
        x = 0; y = rootHeight - 245; width = 450; height = 100; textAlignment = 17;
        // Centers the button: with rootWidth 655 it starts at (655 - 450) / 2 = 102, and its top
        // lies 245 pixels above the container's bottom edge.
        x = (rootWidth - width) / 2;
        config.ctaButtonProperty = new ATNativeItemProperty(x, y, width, height, "#E5A63D", "#ffffff", textAlignment, false);

        //描述
            x = 0; y = rootHeight - 355; width = rootWidth; height = 50; textAlignment = 12;
        
        // The description spans rootHeight - 355 to rootHeight - 305, leaving 60 pixels above the
        // button's top.
        config.descProperty = new ATNativeItemProperty(x, y, width, height, bgColor, "#777777", textAlignment, false);

        // 主图
        if (Screen.height <= 1334)
        {
            // Screens up to 1334 pixels tall start the main image 45 pixels down, taller ones 65;
            // the width fills the container and the height scales with scaleFactor.
            x = 0; y = 45; width = rootWidth; height = (int)(395 * ScreenManager.Instance.scaleFactor); textAlignment = 17;
        }
        else
        {
            x = 0; y = 65; width = rootWidth; height = (int)(395 * ScreenManager.Instance.scaleFactor); textAlignment = 17;
        }

        
        config.mainImageProperty = new ATNativeItemProperty(x, y, width, height, "#ffffff", "#000000", textAlignment, false);
        
        // 标题
        x = 0; y = 0; width = rootWidth; height = 50; textAlignment = 12;
        
        // The title sits at the container's top edge, full width, 50 pixels high, with the same
        // alignment value as the description.
        config.titleProperty = new ATNativeItemProperty(x, y, width, height, bgColor, "#777777", textAlignment, false);
   
        var atNativeAdView = new ATNativeAdView(config);
        // Stored on ATManager so CleanNativeAdView can pass the same view object to cleanAdView;
        // each render replaces the stored view.
        ATManager.anyThinkNativeAdView = atNativeAdView;
        ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, atNativeAdView);
    }

    /// <summary>
    /// Removes the view most recently rendered by ShowATNativeAdView, using the object saved on
    /// ATManager.
    /// </summary>
    public void CleanNativeAdView()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("[Ad.NAD] CleanNativeAdView.");
            ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, ATManager.anyThinkNativeAdView);
        }
    }
    /// <summary>
    /// Logs every query with its result before returning it.
    /// </summary>
    public bool IsNativeAdReady()
    {
        bool isReady = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
        Debug.LogFormat("[Ad.NAD] IsNativeAdReady:{0}", isReady);
        return isReady;
    }

    #endregion

    #region BANNERAD
    /// <summary>
    /// Removes any current banner before loading, so after a reload no banner is on screen until
    /// onAdLoad shows the new one. The requested size is the full screen width by 180 pixels,
    /// passed through the SDK's banner size extra.
    /// </summary>
    public void loadBannerAd()
    {
        removeBannerAd();
        if (bannerCallback == null)
        {
            bannerCallback = new ToponAdManager.BannerCallback(this);
            ATBannerAd.Instance.setListener(bannerCallback);
        }

        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        localExtra.Add("age", "22");
        localExtra.Add("sex", "lady");
        localExtra.Add("banner", "2");
        
        ATSize bannerSize = new ATSize(Screen.width, 180, true);
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, bannerSize);
        
        ATBannerAd.Instance.loadBannerAd(mPlacementId_banner_all, localExtra);

    }

    public void showBannerAd()
    {
        
        // Screens 1334 px tall or less get a 750x133 banner centered at the bottom; taller screens
        // get a full-width banner 180 px high at the bottom edge.
        ATRect bannerRect = new ATRect(0, Screen.height - 180, Screen.width, 180, true);
        // Examples: a 750 x 1334 screen gives (0, 1201, 750, 133); 1080 x 1334 gives (165, 1201,
        // 750, 133); a width under 750 gives a negative x, such as -15 at width 720; 1080 x 2340
        // gives (0, 2160, 1080, 180).
        if (Screen.height <= 1334)
        {
            bannerRect = new ATRect((Screen.width - 750) / 2, Screen.height - 133, 750, 133, true);
        }
        else
        {
            bannerRect = new ATRect(0, Screen.height - 180, Screen.width, 180, true);
        }

        // Called from the banner listener each time a load succeeds, so every banner load is shown
        // right away.
        ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all, bannerRect);
    }

    public void StartLoadBanner()
    {
        loadBannerAd();
    }

    /// <summary>
    /// Unlike hide and reshow, this has no platform check; loadBannerAd calls it before every load.
    /// </summary>
    public void removeBannerAd()
    {
        ATBannerAd.Instance.cleanBannerAd(mPlacementId_banner_all);
    }

    public void hideBannerAd()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ATBannerAd.Instance.hideBannerAd(mPlacementId_banner_all);
        }
    }

    /// <summary>
    /// Uses the showBannerAd overload that takes no rect.
    /// </summary>
    public void reshowBannerAd()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all);
        }
    }

    #endregion

    /// <summary>
    /// Replaces any earlier context for the same show type, so its click, reward and close counters
    /// restart at zero. The callback captures the GameObject and method name and calls Unity's
    /// SendMessage only when both are non-null; callers passing nulls still get events but no
    /// message.
    /// </summary>
    private AdContext AddAdContext(object adsEventSource, AdsShowType showType, GameObject mGameObject, string funcName)
    {
        Action callback = () =>
        {
            if (mGameObject != null && funcName != null)
            {
                mGameObject.SendMessage(funcName);
            }
        };

        var context = new AdContext(adsEventSource, showType, callback);
        _adContextMap[showType] = context;
        return context;
    }

    /// <summary>
    /// Returns null until a Show method has stored a context for that type, so SDK events arriving
    /// before that are ignored by every handler.
    /// </summary>
    private AdContext GetAdContext(AdsShowType showType)
    {
        if (_adContextMap.ContainsKey(showType))
        {
            return _adContextMap[showType];
        }

        return null;
    }

    /// <summary>
    /// Unlike the other handlers this keeps no counter and dispatches a Shown event on every call,
    /// and it also requires a non-null event source.
    /// </summary>
    private void OnAdShown(AdsShowType showType)
    {
         AdContext context = GetAdContext(showType);
        if (context != null && context.AdsEventSource !=null)
        {
            StrangeIocUtils.GetContextDispatcher().Dispatch("Ads_CommonEvent",
             new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Shown, null));
        }
    }

    /// <summary>
    /// Acts only on the first reward per context, running the callback before dispatching. Example:
    /// if onReward fires twice for one show, the first call runs the callback and dispatches a
    /// Rewarded event, the second only raises RewardTimes to 2.
    /// </summary>
    private void OnAdReward(AdsShowType showType)
    {
         AdContext context = GetAdContext(showType);
        if (context != null)
        {
            if (context.RewardTimes == 0)
            {
                if (context.Callback != null)
                {
                    context.Callback.Invoke();
                }

                StrangeIocUtils.GetContextDispatcher().Dispatch("Ads_CommonEvent",
                  new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Rewarded, null));
            }

            context.RewardTimes++;
        }
    }

    /// <summary>
    /// Dispatches a Clicked event only for the first click per context; later clicks just increment
    /// ClickTimes.
    /// </summary>
    private void OnAdClicked(AdsShowType showType)
    {
         AdContext context = GetAdContext(showType);
        if (context != null)
        {
            if (context.ClickTimes == 0)
            {
                StrangeIocUtils.GetContextDispatcher().Dispatch("Ads_CommonEvent",
           new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Clicked, null));
            }

            context.ClickTimes++;
        }
    }

    /// <summary>
    /// Dispatches a Closed event only for the first close per context; later closes just increment
    /// CloseTimes.
    /// </summary>
    private void OnAdClosed(AdsShowType showType)
    {
         AdContext context = GetAdContext(showType);
        if (context != null)
        {
            if (context.CloseTimes == 0)
            {
                StrangeIocUtils.GetContextDispatcher().Dispatch("Ads_CommonEvent",
                 new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Closed, null));
            }
            
            context.CloseTimes++;
        }
    }

    #region ADS EVENT LISTENER

    /// <summary>
    /// Only logs; Init issues its loads right after initSDK whatever this listener later reports.
    /// </summary>
    private class SdkInitListener : ATSDKInitListener
    {
        public void initSuccess()
        {
            Debug.Log("[Ad.InitListener] Developer callback SDK initSuccess");
        }

        public void initFail(string msg)
        {
            Debug.Log("[Ad.InitListener] Developer callback SDK initFail:" + msg);
        }
    }
    /// <summary>
    /// Holds the manager so SDK callbacks can reach its private handlers and load state.
    /// </summary>
    private class InterstitialAdListener : ATInterstitialAdListener
    {
        private readonly ToponAdManager _adManager;

        public InterstitialAdListener(ToponAdManager adManager)
        {
            this._adManager = adManager;
        }

        public void onInterstitialAdClick(string unitId)
        {
            Debug.Log("[Ad.IAListener] callback onInterstitialAdClick :" + unitId );
            if (_adManager != null)
            {
                _adManager.OnAdClicked(AdsShowType.InterstitialAd);
            }
        }

        /// <summary>
        /// Starts reloading the same unit id, then treats the close as the reward: the first close
        /// per show runs the callback and dispatches a Rewarded event.
        /// </summary>
        public void onInterstitialAdClose(string unitId)
        {
            Debug.Log("[Ad.IAListener]  onInterstitialAdClose :" + unitId );
            
            _adManager.LoadInterstitialAd(unitId);
            _adManager.OnAdReward(AdsShowType.InterstitialAd);
        }

        public void onInterstitialAdEndPlayingVideo(string unitId)
        {
            Debug.Log("[Ad.IAListener]  onInterstitialAdEndPlayingVideo :" + unitId );
   
        }
       
        public void onInterstitialAdFailedToPlayVideo(string unitId, string code , string message)
        {
            Debug.Log("[Ad.IAListener]  onInterstitialAdFailedToPlayVideo :" + unitId + "--code:" + code +"--msg:"+message);
 
        }
        /// <summary>
        /// Shows the loaded unit only if a show request was waiting on this load; the flag is
        /// cleared after every load, whichever unit id it reports.
        /// </summary>
        public void onInterstitialAdLoad(string unitId)
        {
            Debug.Log("[Ad.IAListener]  onInterstitialAdLoad :" + unitId);

            if (_adManager.isShowInterstitial)
            {
                ATInterstitialAd.Instance.showInterstitialAd(unitId);
            }
            _adManager.isShowInterstitial = false;
        }
        public void onInterstitialAdLoadFail(string unitId, string code, string message)
        {
            Debug.Log("[Ad.IAListener]  onInterstitialAdLoadFail :" + unitId + "--code:" + code + "--msg:" + message);

        }
        public void onInterstitialAdShow(string unitId)
        {
            Debug.Log("[Ad.IAListener]  onInterstitialAdShow :" + unitId );
         
        }
        public void onInterstitialAdStartPlayingVideo(string unitId)
        {
            Debug.Log("[Ad.IAListener]  onInterstitialAdStartPlayingVideo :" + unitId );
        }


        public void onInterstitialAdFailedToShow(string unitId)
        {
            Debug.Log("Developer callback onInterstitialAdFailedToShow :" + unitId );
        }
    }
    
    /// <summary>
    /// Routes rewarded video callbacks to the manager's handlers; loaded, failed and play end only
    /// log.
    /// </summary>
    private class RewardedVideoListener : ATRewardedVideoListener
    {
        private readonly ToponAdManager _adManager;

        public RewardedVideoListener(ToponAdManager adManager)
        {
            this._adManager = adManager;
   
        }


        public void onRewardedVideoAdLoaded(string unitId)
        {
            Debug.Log("[Ad.RVListener] onRewardedVideoAdLoaded------");

        }

        public void onRewardedVideoAdLoadFail(string unitId, string code, string message)
        {
            Debug.Log("[Ad.RVListener] onRewardedVideoAdLoadFail------:"+"code"+ code+"--message:"+ message);

        }
        public void onRewardedVideoAdPlayStart(string unitId)
        {
            Debug.Log("[Ad.RVListener] onRewardedVideoAdPlayStart------");
            if (_adManager != null)
            {
                _adManager.OnAdShown(AdsShowType.RewardedVideo);
            }
        }
        public void onRewardedVideoAdPlayEnd(string unitId)
        {
            Debug.Log("[Ad.RVListener] onRewardedVideoAdPlayEnd------");

        }
        public void onRewardedVideoAdPlayFail(string unitId, string code, string message)
        {
            Debug.Log("[Ad.RVListener] onRewardedVideoAdPlayFail------code:"+ code+ "---message:"+ message);

        }

        /// <summary>
        /// A new load starts before the Closed event is dispatched. The isReward argument is only
        /// logged; the reward path runs from onReward.
        /// </summary>
        public void onRewardedVideoAdPlayClosed(string unitId, bool isReward)
        {
            Debug.Log("[Ad.RVListener] onRewardedVideoAdPlayClosed------isReward:" +isReward.ToString() );

            _adManager.LoadVideo();
            if (_adManager != null)
            {
                _adManager.OnAdClosed(AdsShowType.RewardedVideo);
            }
        }
        public void onRewardedVideoAdPlayClicked(string unitId)
        {
            Debug.Log("[Ad.RVListener] onRewardVideoAdPlayClicked------");

            if (_adManager != null)
            {
                _adManager.OnAdClicked(AdsShowType.RewardedVideo);
            }
        }
        /// <summary>
        /// The only route to the reward callback for videos shown by the SDK; repeats for the same
        /// show are absorbed by RewardTimes.
        /// </summary>
        public void onReward(string unitId)
        {
            Debug.Log("[Ad.RewardedVideoCallback] onReward------");

            if (_adManager != null)
            {
                _adManager.OnAdReward(AdsShowType.RewardedVideo);
            }
        }
    }

    /// <summary>
    /// Routes native callbacks; both impression and video start count as Shown and trigger a new
    /// load.
    /// </summary>
    private class NativeAdListener : ATNativeAdListener
    {
        private readonly ToponAdManager _adManager;

        public NativeAdListener(ToponAdManager adManager)
        {
            this._adManager = adManager;
        }

        public void onAdLoaded(string unitId)
        {
            Debug.Log("[Ad.NADListener] onAdLoaded------:"+ unitId);
        }
        public void onAdLoadFail(string unitId, string code, string message)
        {
            Debug.Log("[Ad.NADListener] onAdLoadFail------:" + unitId +"--code:"+ code +"--msg:"+message);
        }

        /// <summary>
        /// Dispatches Shown, then starts loading the next native ad right away.
        /// </summary>
        public void onAdImpressed(string unitId)
        {
            Debug.Log("[Ad.NADListener] onAdImpressed------:" + unitId);

            if (_adManager != null)
            {
                _adManager.OnAdShown(AdsShowType.NativeAd);
                _adManager.LoadNativeAd();
            }
        }
        public void onAdClicked(string unitId)
        {
            Debug.Log("[Ad.NADListener] onAdClicked------:" + unitId );

            if (_adManager != null)
            {
                _adManager.OnAdClicked(AdsShowType.NativeAd);
            }
          
        }


        /// <summary>
        /// Treated like an impression: Shown is dispatched and another native ad is loaded, so a
        /// video ad may dispatch Shown twice.
        /// </summary>
        public void onAdVideoStart(string unitId)
        {
            Debug.Log("[Ad.NADListener] onAdVideoStart------:" + unitId );

            if (_adManager != null)
            {
                _adManager.OnAdShown(AdsShowType.NativeAd);
                _adManager.LoadNativeAd();
            }
        }
        /// <summary>
        /// The end of a native video is reported as Closed for the native type.
        /// </summary>
        public void onAdVideoEnd(string unitId)
        {
            Debug.Log("[Ad.NADListener] onAdVideoEnd------:" + unitId );

            if (_adManager != null)
            {
                _adManager.OnAdClosed(AdsShowType.NativeAd);
            }
        }
        public void onAdVideoProgress(string unitId, int progress)
        {
            Debug.Log("[Ad.NADListener] onAdVideoProgress------:" + unitId );

        }
       
    }

    /// <summary>
    /// Routes banner callbacks; each successful load is shown at once, and a click replaces the
    /// banner with a new load.
    /// </summary>
    private class BannerCallback : ATBannerAdListener
    {
        private readonly ToponAdManager _adManager;

        public BannerCallback(ToponAdManager adManager)
        {
            this._adManager = adManager;
        }

        public void onAdAutoRefresh(string unitId)
        {
            Debug.Log("Developer callback onAdAutoRefresh :" + unitId);
        }

        public void onAdAutoRefreshFail(string unitId, string code, string message)
        {
            Debug.Log("Developer callback onAdAutoRefreshFail : " + unitId + "--code:" + code + "--msg:" + message);
        }

        /// <summary>
        /// After dispatching Clicked, loadBannerAd removes the current banner and loads another,
        /// which onAdLoad then shows.
        /// </summary>
        public void onAdClick(string unitId)
        {
            Debug.Log("Developer callback onAdClick :" + unitId);
              if (_adManager != null)
            {
                _adManager.OnAdClicked(AdsShowType.BannerAd);
                _adManager.loadBannerAd();
            }
        }

        public void onAdClose(string unitId)
        {
            Debug.Log("Developer callback onAdClose :" + unitId);
            if (_adManager != null)
            {
                _adManager.OnAdClosed(AdsShowType.BannerAd);
            }
        }

        public void onAdImpress(string unitId)
        {
            Debug.Log("Developer callback onAdImpress :" + unitId);
            if (_adManager != null)
            {
                _adManager.OnAdShown(AdsShowType.BannerAd);
            }
        }

        /// <summary>
        /// Every successful load, including those started after a click, is shown through
        /// showBannerAd.
        /// </summary>
        public void onAdLoad(string unitId)
        {
            Debug.Log("Developer callback onAdLoad :" + unitId);

            if (_adManager != null)
            {
                _adManager.showBannerAd();
            }
        
        }

        public void onAdLoadFail(string unitId, string code, string message)
        {
            Debug.Log("Developer callback onAdLoadFail : : " + unitId + "--code:" + code + "--msg:" + message);
        }

        public void onAdCloseButtonTapped(string unitId)
        {
            Debug.Log("onAdCloseButtonTapped : : " + unitId);
        }


    }
    #endregion

 
    /// <summary>
    /// Per-request state: source, type and callback are fixed at creation; the counters start at
    /// zero so each handler acts only on the first occurrence for that request.
    /// </summary>
    private class AdContext
    {
        public readonly object AdsEventSource;
        public readonly AdsShowType ShowType;
        public readonly Action Callback;

        public string UnitId;
        public int ClickTimes;
        public int RewardTimes;
        public int CloseTimes;

        public AdContext(object adsEventSource, AdsShowType showType, Action callback)
        {
            AdsEventSource = adsEventSource;
            this.ShowType = showType;
            this.Callback = callback;
        }
    }
}
