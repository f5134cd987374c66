/*
 * Drives the ad manager in a started game and checks two things: the ad events it dispatches and
 * the callbacks it runs, by method name, on a Target component. StartWithManagers records
 * Ads_CommonEvent, opens the main screen and creates the Target. Actions filters the heard events
 * by show type and returns their action types in dispatch order. Loading and ad callbacks land on
 * later frames rather than inside the calls, so each test advances time with Scenes.Frames before
 * checking.
 */
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Done is private and called from nowhere in these tests, so calls only rises when the manager
    /// invokes the method name passed as the string "Done".
    /// </summary>
    public class Target : MonoBehaviour
    {
        public int calls;
        void Done() { calls++; }
    }

    Target target;

    void StartWithManagers()
    {
        // Only Ads_CommonEvent is recorded, so every entry in heard can be cast to AdsEvent in
        // Actions and the asserts.
        Start("Ads_CommonEvent");
        Scenes.MainScreen();
        target = new GameObject("Target").AddComponent<Target>();
    }

    AdsActionType[] Actions(AdsShowType type)
    {
        // Keeps dispatch order, so one rewarded show yields Shown, Rewarded, Closed.
        return heard.FindAll(e => ((AdsEvent)e.data).ShowType == type).ConvertAll(e => ((AdsEvent)e.data).ActionType).ToArray();
    }

    [Fact]
    public void AdsLoadAfterTheDelayAndPlayThroughToTheirCallbacks()
    {
        StartWithManagers();
        // Loading is delayed: the video is not ready after 1.5 s but is ready after 2.5 s in
        // total, and the banner has written its placement to the log by then.
        Scenes.Frames(1.5f);
        Assert.False(ToponAdManager.Instance.IsVideoReady());
        Scenes.Frames(1f);
        Assert.True(ToponAdManager.Instance.IsVideoReady());
        Assert.True(ToponAdManager.Instance.IsNativeAdReady());
        Assert.Contains("banner at (0, 1740) size 1080x180", log.ToString());

        ToponAdManager.Instance.ShowVideo(EventSource.SuccConOpenBtn, target.gameObject, "Done");
        // The callback does not run inside ShowVideo; it fires on a following frame.
        Assert.Equal(0, target.calls);
        Scenes.Frames(0.1f);
        Assert.Equal(1, target.calls);
        Assert.Equal(new[] { AdsActionType.Shown, AdsActionType.Rewarded, AdsActionType.Closed }, Actions(AdsShowType.RewardedVideo));
        Assert.Equal(EventSource.SuccConOpenBtn, ((AdsEvent)heard[0].data).Source);
        // Ready again right after the show, so a watched video is replaced by a new load.
        Assert.True(ToponAdManager.Instance.IsVideoReady());
        // a second reward for the same show runs nothing
        object listener = typeof(ToponAdManager).GetField("_rewardedVideoListener", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ToponAdManager.Instance);
        ((AnyThinkAds.Api.ATRewardedVideoListener)listener).onReward("YOUR_REWARDED_VIDEO_PLACEMENT_ID");
        // The unchanged count of three events shows that the repeated reward also dispatched
        // nothing.
        Assert.Equal(1, target.calls);
        Assert.Equal(3, heard.Count);

        // The interstitial runs the same callback but reports only a Rewarded action under its own
        // show type.
        ToponAdManager.Instance.ShowInterstitialAd(EventSource.FailNative, false, target.gameObject, "Done");
        Scenes.Frames(0.1f);
        Assert.Equal(2, target.calls);
        Assert.Equal(new[] { AdsActionType.Rewarded }, Actions(AdsShowType.InterstitialAd));

        // A native ad reports only Shown and stays ready after showing.
        ToponAdManager.Instance.ShowNativeAd(EventSource.BoxConNative);
        Scenes.Frames(0.1f);
        Assert.Equal(new[] { AdsActionType.Shown }, Actions(AdsShowType.NativeAd));
        Assert.True(ToponAdManager.Instance.IsNativeAdReady());

        ToponAdManager.Instance.hideBannerAd();
        ToponAdManager.Instance.reshowBannerAd();
        // The AnyThink prefix is stripped so the last two log lines can be matched as plain text.
        Assert.EndsWith("hide banner YOUR_BANNER_PLACEMENT_ID\nshow banner again YOUR_BANNER_PLACEMENT_ID", log.ToString().Replace("[AnyThink] ", "").TrimEnd());
    }

    [Fact]
    public void AnInterstitialNotYetLoadedShowsOnceOnLoad()
    {
        StartWithManagers();
        Scenes.Frames(2.5f);
        // Shown after the load delay, this call uses up the loaded interstitial and passes no
        // callback.
        ToponAdManager.Instance.ShowInterstitialAd(EventSource.FailNative);
        Scenes.Frames(1 / 32f);
        // used up and reloading when the next show comes
        ToponAdManager.Instance.ShowInterstitialAd(EventSource.FailNative, false, target.gameObject, "Done");
        Scenes.Frames(0.5f);
        Assert.Equal(1, target.calls);
        // Two onInterstitialAdShow lines appear, one per show, and Done ran once because only the
        // second show named it.
        Assert.Equal(2, log.ToString().Split("onInterstitialAdShow").Length - 1);
    }

    [Fact]
    public void AVideoNotReadyKeepsTheCallerWaiting()
    {
        StartWithManagers();
        // Asked before the load delay: 2.5 s later nothing was called and no event was dispatched,
        // so the request is not replayed when the video loads.
        ToponAdManager.Instance.ShowVideo(EventSource.DoubleAdBtnBox, target.gameObject, "Done");
        Scenes.Frames(2.5f);
        Assert.Equal(0, target.calls);
        Assert.Empty(heard);
    }

    [Fact]
    public void OffDeviceAdsCountAsWatchedAtOnce()
    {
        // Overrides the constructor's Android setting before the managers start; both shows then
        // call Done at once, with no frames and no AnyThink log lines.
        Application.platform = RuntimePlatform.WindowsPlayer;
        StartWithManagers();
        ToponAdManager.Instance.ShowVideo(EventSource.SuccConOpenBtn, target.gameObject, "Done");
        ToponAdManager.Instance.ShowInterstitialAd(EventSource.FailNative, false, target.gameObject, "Done");
        Assert.Equal(2, target.calls);
        Scenes.Frames(2.5f);
        Assert.DoesNotContain("[AnyThink]", log.ToString());
    }
}
