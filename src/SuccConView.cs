using UnityEngine;

/// <summary>
/// The level-passed panels of the play screen.
/// </summary>
public class SuccConView : MonoBehaviour
{
    // on to the next level, with no interstitial in between
    public void NextLevelNoInsert()
    {
        base.gameObject.transform.Find("SuccConUI").gameObject.SetActive(false);
        base.gameObject.transform.Find("BoxGetSuccCon").gameObject.SetActive(false);
        ToponAdManager.Instance.CleanNativeAdView();
        ToponAdManager.Instance.reshowBannerAd();
        StrangeIocUtils.GetContextDispatcher().Dispatch("SuccUI_NextLevel");
    }
}
