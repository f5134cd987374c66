/// <summary>
/// Where an ad was asked for.
/// </summary>
public enum EventSource
{
    SuccNative,
    SuccConOpenBtn,
    DoubleAdBtnBox,
    BoxConNative,
    FailNative,
    OverADBtn
}

public enum AdsShowType
{
    RewardedVideo,
    InterstitialAd,
    NativeAd,
    BannerAd
}

public enum AdsActionType
{
    Shown,
    Rewarded,
    Clicked,
    Closed
}

/// <summary>
/// The payload of Ads_CommonEvent.
/// </summary>
public class AdsEvent
{
    /// <summary>
    /// Source and Extra are typed object, so any value fits and neither is checked.
    /// </summary>
    public readonly object Source;
    public readonly AdsShowType ShowType;
    public readonly AdsActionType ActionType;
    public readonly object Extra;

    /// <summary>
    /// The fields are readonly, so an event stays as built.
    /// </summary>
    public AdsEvent(object source, AdsShowType showType, AdsActionType actionType, object extra)
    {
        Source = source;
        ShowType = showType;
        ActionType = actionType;
        Extra = extra;
    }
}
