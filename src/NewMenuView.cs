/*
 * Menu and result-screen view for the red-packet (box) feature. Init looks up child objects by
 * fixed path depending on the active scene and adds Button components at run time. Their clicks go
 * either straight to dispatcher events or first through a rewarded video, whose callback is named
 * by a string. Result handlers fed by NewMenuMediator switch which buttons and countdown images
 * show in the box panel, and write the won amount and the wallet balance. isTimeGoOn is cleared
 * while a box panel is up and set again when it closes; canDoubleBoxIcon is public so the mediator
 * can check and toggle it.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.SceneManagement;

public class NewMenuView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }
    [Inject]
    public Model model { get; set; }

    internal const string Event_OnClickBoxBtn = "Event_OnClickBoxBtn";
    internal const string Event_OnClickSuccConBoxOpenBtn = "Event_OnClickSuccConBoxOpenBtn";
    internal const string Event_OnClickTriangleBtn = "Event_OnClickTriangleBtn";
    internal const string Event_OnClickCanDoubleBoxIcon = "Event_OnClickCanDoubleBoxIcon";
    internal const string Event_OnClickDoubleBtn = "Event_OnClickDoubleBtn";

    GameObject boxBtn;
    GameObject boxRightUpNowCoinText;
    GameObject succCon;
    GameObject succConAdCon;
    GameObject succConBoxCon;
    GameObject succConBoxConOpenBtn;
    GameObject boxCon;
    GameObject closeToNextBtn;
    GameObject timeThreeImage;
    GameObject timeTwoImage;
    GameObject timeOneImage;
    GameObject closeBtn;
    GameObject curNewCoinText;
    GameObject allNewCoinText;
    GameObject TriangleBtn;
    GameObject DoubleBtn;
    public GameObject canDoubleBoxIcon;
    GameObject guideCon;
    GameObject guideCloseBtn;
    internal GameObject guoguanTips;


    internal void Init()
    {
        // Only PlayScene and MapSelect assign boxBtn; in any other scene it stays null and the
        // AddComponent call below throws.
        if (SceneManager.GetActiveScene().name == "PlayScene")
        {
            boxBtn = base.gameObject.transform.Find("UpCenteScale").Find("UpCenter").Find("BoxIconBtn").gameObject;
            // && binds tighter than ||, so this reads: Android with its flag on, or iPhone with
            // its flag on. Other platforms leave the button in its scene state.
            if (Application.platform == RuntimePlatform.Android && GameSignalManager.getInstance().gpv_android_box_open || Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().gpv_ios_box_open)
            {
                boxBtn.SetActive(true);
            }
        }
        else if (SceneManager.GetActiveScene().name == "MapSelect")
        {
            boxBtn = base.gameObject.transform.Find("UpCenter").Find("BoxIconBtn").gameObject;
            if (Application.platform == RuntimePlatform.Android && GameSignalManager.getInstance().gpv_android_box_open || Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().gpv_ios_box_open)
            {
                boxBtn.SetActive(true);
            }
        }
        Button btn = boxBtn.AddComponent<Button>();
        btn.onClick.AddListener(OnClickBoxBtn);
        boxRightUpNowCoinText = boxBtn.transform.Find("NowCoinText").gameObject;
        // All panel fields below are assigned only in PlayScene, so the methods that use them
        // expect that scene; in MapSelect only boxBtn and its coin text exist.
        if (SceneManager.GetActiveScene().name == "PlayScene")
        {
            succCon = base.gameObject.transform.Find("SuccConUI").gameObject;
            succConAdCon = succCon.transform.Find("ScreenAdaption_SuccUI_Center").Find("Viewport").Find("ADCon").gameObject;
            succConBoxCon = succCon.transform.Find("ScreenAdaption_SuccUI_Center").Find("Viewport").Find("NewBoxCon").gameObject;
            succConBoxConOpenBtn = succConBoxCon.transform.Find("NewBoxBg").Find("OpenBtn").gameObject;
            Button succConBoxConOpenBtnBtn = succConBoxConOpenBtn.AddComponent<Button>();
            succConBoxConOpenBtnBtn.onClick.AddListener(OnClickSuccConBoxOpenBtn);

            boxCon = base.gameObject.transform.Find("BoxGetSuccCon").gameObject;
            closeToNextBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowCloseBtn").gameObject;
            Button closeBtn2 = closeToNextBtn.AddComponent<Button>();
            closeBtn2.onClick.AddListener(OnClickToNextLevel);
            timeThreeImage = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowThreeBtn").gameObject;
            timeTwoImage = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowTwoBtn").gameObject;
            timeOneImage = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TimeShowOneBtn").gameObject;
            closeBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("CloseBtn").gameObject;
            Button closeBtn3 = closeBtn.AddComponent<Button>();
            closeBtn3.onClick.AddListener(OnlyCloseBoxCon);
            curNewCoinText = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("BoxLeftShowCon").Find("ShowText").gameObject;
            allNewCoinText = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("BoxLeftShowCon").Find("ShowAnotherText").gameObject;
            TriangleBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("TriangleBtn").gameObject;
            Button trianglebtn = TriangleBtn.AddComponent<Button>();
            trianglebtn.onClick.AddListener(OnClickTriangleBtn);
            DoubleBtn = boxCon.transform.Find("BoxGetSuccConCenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg").Find("DoubleBtn").gameObject;
            Button doublebtn = DoubleBtn.AddComponent<Button>();
            doublebtn.onClick.AddListener(OnClickDoubleBtn);
            canDoubleBoxIcon = base.gameObject.transform.Find("BoxIconCon").Find("BoxIconCenter").Find("CanDoubleBoxIcon").gameObject;
            Button canDoubleBoxIconBtn = canDoubleBoxIcon.AddComponent<Button>();
            canDoubleBoxIconBtn.onClick.AddListener(OnClickCanDoubleBoxIcon);
            guideCon = base.gameObject.transform.Find("GuideTipsCon").gameObject;
            guideCloseBtn = guideCon.transform.Find("ScreenAdaption_OverUI_Center").Find("SureBtn").gameObject;
            Button guideCloseBtnBtn = guideCloseBtn.AddComponent<Button>();
            guideCloseBtnBtn.onClick.AddListener(OnClickGuideCon);
            guoguanTips = base.gameObject.transform.Find("LevelTipsCon").Find("TipsCenter").Find("gongxiguoguan").gameObject;
        }
    }
    void OnClickBoxBtn()
    {
        dispatcher.Dispatch(Event_OnClickBoxBtn);
    }

    internal void ResetNowCoinText(Model model)
    {
        if (model != null)
        {
            if (model.myEat != null)
            {
                if (model.myEat.wallet != null)
                {
                    // The coin text is turned on the first time a wallet exists and then stays on.
                    if (!boxRightUpNowCoinText.activeSelf)
                    {
                        boxRightUpNowCoinText.SetActive(true);
                    }
                    boxRightUpNowCoinText.GetComponent<Text>().text = model.myEat.wallet.balance.ToString();
                }
            }
        }
    }



    public bool isTimeGoOn = true;

    public void ShowSuccCon()
    {
        // A non-empty token means a box is available, so the box offer shows and isTimeGoOn is
        // cleared. Otherwise the ad container shows with a native ad.
        if (model.redGiftToken_Common != "")
        {
            succConBoxCon.SetActive(true);
            isTimeGoOn = false;
            succConAdCon.SetActive(false);
        }
        else
        {
            succConBoxCon.SetActive(false);
            isTimeGoOn = true;
            succConAdCon.SetActive(true);
            ToponAdManager.Instance.ShowNativeAd(EventSource.SuccNative);
        }
    }

    void OnClickSuccConBoxOpenBtn()
    {
        // The callback name is a string, so renaming OnClickSuccConBoxOpenBtn_adBack breaks the
        // link with no compile error. The open event is dispatched only from that callback.
        ToponAdManager.Instance.ShowVideo(EventSource.SuccConOpenBtn, base.gameObject, "OnClickSuccConBoxOpenBtn_adBack");
    }
    void OnClickSuccConBoxOpenBtn_adBack()
    {
        dispatcher.Dispatch(Event_OnClickSuccConBoxOpenBtn);
    }

    internal void Box_SuccBackSingle(ScBall_openBallSingle payload)
    {
        // Replaces the success panel with the box panel. Only the next-level and triangle buttons
        // show, with no countdown and no double offer.
        succCon.SetActive(false);
        boxCon.SetActive(true);
        ToponAdManager.Instance.ShowNativeAd(EventSource.BoxConNative);
        isTimeGoOn = false;
        closeToNextBtn.SetActive(true);
        timeThreeImage.SetActive(false);
        timeTwoImage.SetActive(false);
        timeOneImage.SetActive(false);
        closeBtn.SetActive(false);
        DoubleBtn.SetActive(false);
        TriangleBtn.SetActive(true);
        curNewCoinText.GetComponent<Text>().text = payload.packet.amount + "元";
        // model.myEat.wallet is read without a null check, so it has to be set by the time a
        // result arrives.
        allNewCoinText.GetComponent<Text>().text = "当前余额:" + model.myEat.wallet.balance.ToString() + "元";
    }

    void OnClickToNextLevel()
    {
        // Expects a SuccConView on the same GameObject; without one, GetComponent returns null and
        // this call throws.
        base.gameObject.GetComponent<SuccConView>().NextLevelNoInsert();
    }

    void OnClickTriangleBtn()
    {
        dispatcher.Dispatch(Event_OnClickTriangleBtn);
    }

    void OnClickDoubleBtn()
    {
        ToponAdManager.Instance.ShowVideo(EventSource.DoubleAdBtnBox, base.gameObject, "OnClickDoubleBtn_adBack");
    }
    void OnClickDoubleBtn_adBack()
    {
        dispatcher.Dispatch(Event_OnClickDoubleBtn);
    }
    void OnClickCanDoubleBoxIcon()
    {
        dispatcher.Dispatch(Event_OnClickCanDoubleBoxIcon);
    }

    internal void SuccBackCanDoubleFirst(ScBall_openBallSingle payload)
    {
        boxCon.SetActive(true);
        // The banner is hidden here and restored by OnlyCloseBoxCon.
        ToponAdManager.Instance.hideBannerAd();
        ToponAdManager.Instance.ShowNativeAd(EventSource.BoxConNative);
        isTimeGoOn = false;
        // firstTimeFlag 1 shows the close button at once with no double offer; any other value
        // starts the countdown with the double button.
        if (payload.packet.firstTimeFlag == 1)
        {
            closeToNextBtn.SetActive(false);
            timeThreeImage.SetActive(false);
            timeTwoImage.SetActive(false);
            timeOneImage.SetActive(false);
            closeBtn.SetActive(true);
            DoubleBtn.SetActive(false);
            TriangleBtn.SetActive(true);
        }
        else
        {
            closeToNextBtn.SetActive(false);
            timeThreeImage.SetActive(true);
            timeTwoImage.SetActive(false);
            timeOneImage.SetActive(false);
            closeBtn.SetActive(false);
            DoubleBtn.SetActive(true);
            TriangleBtn.SetActive(false);
            // Each step waits one second on scaled time: 3, then TimeTwo shows 2, TimeOne shows 1,
            // and TimeClose reveals the close button after three seconds in total.
            Invoke("TimeTwo", 1);
        }
        curNewCoinText.GetComponent<Text>().text = payload.packet.amount + "元";
        allNewCoinText.GetComponent<Text>().text = "当前余额:" + model.myEat.wallet.balance.ToString() + "元";
    }
    void TimeTwo()
    {
        // Each countdown step hides the previous image before showing the next, so only one number
        // shows at a time.
        timeThreeImage.SetActive(false);
        timeTwoImage.SetActive(true);
        Invoke("TimeOne", 1);
    }
    void TimeOne()
    {
        timeTwoImage.SetActive(false);
        timeOneImage.SetActive(true);
        Invoke("TimeClose", 1);
    }
    void TimeClose()
    {
        timeOneImage.SetActive(false);
        closeBtn.SetActive(true);
    }

    void OnlyCloseBoxCon()
    {
        boxCon.SetActive(false);
        ToponAdManager.Instance.CleanNativeAdView();
        ToponAdManager.Instance.reshowBannerAd();
        isTimeGoOn = true;

        // Hiding the icon lets NewMenuMediator.SendCanDoubleBoxInfo query again, since it only
        // sends while the icon is inactive.
        if (canDoubleBoxIcon.activeSelf)
        {
            canDoubleBoxIcon.SetActive(false);
        }
    }


    internal void SuccBackCanDoubleSecond(ScBall_openBallMultiple payload)
    {
        // CancelInvoke stops any pending TimeTwo, TimeOne or TimeClose, so a countdown still
        // running cannot bring a number image back after the doubled result is shown.
        CancelInvoke();
        closeToNextBtn.SetActive(false);
        timeThreeImage.SetActive(false);
        timeTwoImage.SetActive(false);
        timeOneImage.SetActive(false);
        closeBtn.SetActive(true);
        DoubleBtn.SetActive(false);
        TriangleBtn.SetActive(true);
        // The shown amount is the product, for example amount 3 with multiple 2 shows 6. The
        // balance line reads the model's wallet at this moment.
        curNewCoinText.GetComponent<Text>().text = payload.packet.amount * payload.packet.multiple + "元";
        allNewCoinText.GetComponent<Text>().text = "当前余额:" + model.myEat.wallet.balance.ToString() + "元";
    }

    //pc引导
    internal void ShowGuideUI()
    {
        guideCon.SetActive(true);
    }
    void OnClickGuideCon()
    {
        guideCon.SetActive(false);
        // Restores the time scale that NewMenuMediator.ShowGuideUI set to 0, which resumes Invoke
        // timers and other scaled-time code.
        Time.timeScale = 1;
    }
}
