// Stand-in for the ReYun and TalkingData analytics SDKs: starting one says so with Debug.Log.
using UnityEngine;

public class ReYunsdk
{
    public static readonly ReYunsdk Instance = new ReYunsdk();
    public void init(string appKey, string channel) { Debug.Log("[ReYun] started, channel " + channel); }
}

public class TalkingData
{
    public static readonly TalkingData Instance = new TalkingData();
    public void Init(int sdkType) { Debug.Log("[TalkingData] started, sdk type " + sdkType); }
}
