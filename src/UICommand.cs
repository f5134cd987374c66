/*
 * Acts as the central UI controller: once executed it retains itself and subscribes handlers that
 * turn UI events into server requests through MessageSender, and server replies into Model updates
 * and further dispatches. Requests and replies work in pairs, such as GetRedGiftReceiveInfo then
 * BackRedGiftReceiveInfo, whose stored token the later open-box request sends back. Server switch
 * options land in the GameSignalManager singleton, whose flags then gate box requests and decide
 * which option queries are still sent.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


public class UICommand : EventCommand{
    [Inject]
    public Model model{get;set;}

    [Inject]
    public Ball2kMessageSender MessageSender{get;set;}


    public override void Execute(){
        // Retain keeps the command alive after Execute returns; without it the command is released
        // and the listeners added below would stop being served.
        Retain ();
        Debug.Log ("UI控制器");
        dispatcher.AddListener ("UIController_ToOtherScreen", UIController_ToOtherScreen);
        dispatcher.AddListener ("UIController_MenuTipsUIShow", UIController_MenuTipsUIShow);
        dispatcher.AddListener ("UIController_GetRedGiftReceiveInfo", GetRedGiftReceiveInfo);
        dispatcher.AddListener ("UIController_BackRedGiftReceiveInfo", BackRedGiftReceiveInfo);
        dispatcher.AddListener ("UIController_Send_Ball_openBallSingle", OpenRedGiftSendSingle);
        dispatcher.AddListener ("UIController_Send_Ball_openBallDouble", OpenRedGiftSendDouble);
        dispatcher.AddListener ("UIController_Back_Ball_openBallSingle", OpenRedGiftBackSingle);
        dispatcher.AddListener ("UIController_Back_Ball_openBallDouble", OpenRedGiftBackDouble);
        dispatcher.AddListener ("UIController_Send_BallGetMyEat", Send_BallGetMyEat);
        dispatcher.AddListener ("UIController_Back_BallGetMyEat", Back_BallGetMyEat);
        dispatcher.AddListener ("UIController_Triangle_SendUserInfo", Triangle_SendUserInfo);

        dispatcher.AddListener ("UIController_Triangle_GetNowCoinBack", Triangle_BackUserInfo);
        dispatcher.AddListener ("UIController_Triangle_GetTriangleHistory", GetTriangleHistory);
        dispatcher.AddListener ("UIController_Triangle_GetTriangleHistory_Back", GetTriangleHistory_Back);
        dispatcher.AddListener ("UIController_VersionController", VersionController);
        dispatcher.AddListener ("UIController_Ios_RedGiftCheck", Ios_RedGiftCheck);

        dispatcher.AddListener ("UIController_InstertShowCheck", InsertShowCheck);
        dispatcher.AddListener ("UIController_InstertCheck_Times", InsertCheck_Times);
        dispatcher.AddListener ("UIController_ScVersionControler_back", ScVersionController_back);
        dispatcher.AddListener ("UIController_CsVersionController_All", CsVersionController_All);

       
    }

    //UI跳转
    void UIController_ToOtherScreen(IEvent evt){
        View v;
        // The payload must be a UICommandData whose UIname is a key in UI_View_Dic; the found view
        // is shown or hidden per IsShow.
        model.UI_View_Dic.TryGetValue ((evt.data as UICommandData).UIname,out v);
        v.ShowVisible ((evt.data as UICommandData).IsShow);
        // Showing any screen but RedGiftAdUI raises the menu tips once: showing ShopUI while
        // isShowMenuTipsUI is false sets the flag and dispatches true, which reaches
        // Menu_ShowTipsUI; this file never clears the flag, so later shows skip it.
        if ((evt.data as UICommandData).UIname != UIName.RedGiftAdUI) {
            if ((evt.data as UICommandData).IsShow && !model.isShowMenuTipsUI) {
                model.isShowMenuTipsUI = true; 
                dispatcher.Dispatch ("UIController_MenuTipsUIShow", true);
            }
        }
        // Shop, turn and game-over screens hide the banner on every switch, whether IsShow is true
        // or false.
        if (((evt.data as UICommandData).UIname == UIName.ShopUI) || ((evt.data as UICommandData).UIname == UIName.TurnUI) || ((evt.data as UICommandData).UIname == UIName.OverUI)) {
            ToponAdManager.Instance.hideBannerAd ();
        }
    }

    void UIController_MenuTipsUIShow(IEvent evt){
        dispatcher.Dispatch ("Menu_ShowTipsUI", evt.data);
    }

    /// <summary>
    /// Requests box info for the int payload only when the running platform's box switch, set from
    /// option 2002 or 2003 in ScVersionController_back, is on.
    /// </summary>
    void GetRedGiftReceiveInfo(IEvent evt){
        if ((Application.platform == RuntimePlatform.Android && GameSignalManager.getInstance().gpv_android_box_open) 
            || (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().gpv_ios_box_open)) {
            MessageSender.GetRedGiftReceiveInfo ((int)evt.data);
        }
    }

    /// <summary>
    /// Caches the packet token per box type for the later open request: resultCode 0 stores
    /// packetToken, any other code stores an empty string, and other packet types are ignored.
    /// </summary>
    void BackRedGiftReceiveInfo(IEvent evt){
        ScBallGetBallState backData = ((ScBallGetBallState)evt.data);

        if (backData.packetType == RedGiftState.Common) {
            if (backData.resultCode == 0) {
                model.redGiftToken_Common = backData.packetToken;
            } else {
                model.redGiftToken_Common = "";
            }
        }else if (backData.packetType == RedGiftState.CanDoubleBox) {
            if (backData.resultCode == 0) {
                model.redGiftToken_CanDouble = backData.packetToken;
                // Only the double box tells the box view its info arrived; the common box stores
                // its token silently.
                dispatcher.Dispatch ("Box_CanDoubleBoxInfoBack", backData);
            } else {
                model.redGiftToken_CanDouble = "";
            }
        }
    }

    /// <summary>
    /// Sends the token cached by BackRedGiftReceiveInfo; the common box goes out unconditionally,
    /// the double box also needs the platform's box switch.
    /// </summary>
    void OpenRedGiftSendSingle(IEvent e){
        if ((int)e.data == RedGiftState.Common) {
            MessageSender.SendBall_openBallSingle (model.redGiftToken_Common);
        }
        else if ((int)e.data == RedGiftState.CanDoubleBox) {
            if ((Application.platform == RuntimePlatform.Android && GameSignalManager.getInstance().gpv_android_box_open) 
                || (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().gpv_ios_box_open)) {
                MessageSender.SendBall_openBallSingle (model.redGiftToken_CanDouble);
            }
        }
    }

    void OpenRedGiftBackSingle(IEvent e){
        var d = (ScBall_openBallSingle)e.data;
        // Stores the whole reply as TriangleInfo, which OpenRedGiftBackDouble later patches, and
        // copies its wallet into myEat so the coin refresh below shows the new balance.
        model.TriangleInfo = d;
        model.myEat.wallet = d.wallet;
        // Common finishes the box, CanDoubleBox reports the first of its two opens.
        if(d.packet.packetType == RedGiftState.Common){
            dispatcher.Dispatch ("Box_SuccBackSingle", d);
        }else if(d.packet.packetType == RedGiftState.CanDoubleBox){
            dispatcher.Dispatch ("Box_SuccBackCanDoubleFirst", d);
        }
        dispatcher.Dispatch ("Menu_ResetNowCoinText");
    }
        
    void OpenRedGiftSendDouble(IEvent e){
        // Uses the double-box token with no platform switch check.
        MessageSender.SendBall_openBallMultiple (model.redGiftToken_CanDouble);
    }


    void OpenRedGiftBackDouble(IEvent e){
        var d = (ScBall_openBallMultiple)e.data;
        // Relies on TriangleInfo having been set by OpenRedGiftBackSingle, since only packet and
        // wallet are replaced here.
        model.TriangleInfo.packet = d.packet;
        model.TriangleInfo.wallet = d.wallet;
        model.myEat.wallet = d.wallet;
        dispatcher.Dispatch ("Box_SuccBackCanDoubleScend", d);
        dispatcher.Dispatch ("Menu_ResetNowCoinText");
    }

    void Send_BallGetMyEat(){
        MessageSender.CsBallGetMyEat ();
    }

    /// <summary>
    /// Replaces the whole myEat record; the first reply while isCanFirstGetMyEatInfo is true clears
    /// it and only refreshes the coin text, each later reply opens TriangleUI through
    /// Menu_MoveToOtherScreen.
    /// </summary>
    void Back_BallGetMyEat(IEvent e){
        var d = (ScBallGetMyEat)e.data;
        model.myEat = d;
        if (model.isCanFirstGetMyEatInfo) {
            model.isCanFirstGetMyEatInfo = false;
            dispatcher.Dispatch ("Menu_ResetNowCoinText");
        }else{
            dispatcher.Dispatch ("Menu_MoveToOtherScreen", new UICommandData(UIName.TriangleUI, true));
        }
    }

    void Triangle_SendUserInfo(IEvent e){
        // The payload must be a CsBallWithdraw; it is forwarded unchanged.
        CsBallWithdraw userinfo = e.data as CsBallWithdraw;
        MessageSender.Cs_Ball_Withdraw(userinfo);
    }

    void Triangle_BackUserInfo(IEvent e){
        ScBallWithdraw backInfo = (ScBallWithdraw)e.data;
        // The wallet is applied before the coin refresh so the menu reads the new balance;
        // withdrawalOrder then goes to the triangle view.
        model.myEat.wallet = backInfo.wallet;
        dispatcher.Dispatch ("Menu_ResetNowCoinText");
        dispatcher.Dispatch ("UIController_Triangle_GetNowCoinBackSuccToTriangleUI", backInfo.withdrawalOrder);
    }

    void GetTriangleHistory(){
        MessageSender.CsGetTriangleHistory ();
    }

    void GetTriangleHistory_Back(IEvent e){
        ScWithdrawalOrdersHistory backData = (ScWithdrawalOrdersHistory)e.data;
        dispatcher.Dispatch ("UIController_Triangle_GetTriangleHistoryBack_ToView", backData);
    }

    /// <summary>
    /// Each reply carries one optionId and value and is compared against every known option, so
    /// this one handler serves the iOS box check, four insert-ad switches and two count settings.
    /// </summary>
    void VersionController(IEvent e){
        ScSystem_VersionController info = (ScSystem_VersionController)e.data;
        Debug.LogFormat("[NetMessage] 版本控制返回 {0}",info);
        // Option 1501 set to "1" opens the iOS box and sets isIosShowBox, which stops
        // Ios_RedGiftCheck from asking again.
        if (info.optionId == "1501" && info.value == "1"){
            GameSignalManager.getInstance().isIosShowBox = true;
            dispatcher.Dispatch ("Menu_Open_IosRedGift");
        }

        // Switches are only turned on here; a value other than "1" leaves an earlier true in
        // place.
        if (info.optionId == GameSignalManager.getInstance().InsertAd_id_level_ios && info.value == "1" ){
            GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios = true;
        }
        if (info.optionId == GameSignalManager.getInstance().InsertAd_id_box_ios && info.value == "1" ){
            GameSignalManager.getInstance().isCanShow_box_InsertAd_ios = true;
        }
        if (info.optionId == GameSignalManager.getInstance().InsertAd_id_level_android && info.value == "1" ){
            GameSignalManager.getInstance().isCanShow_Level_InsertAd_android = true;
        }
        if (info.optionId == GameSignalManager.getInstance().InsertAd_id_box_android && info.value == "1" ){
            GameSignalManager.getInstance().isCanShow_box_InsertAd_android = true;
        }
        // Count options take the value whatever it is; int.Parse throws if the string is not an
        // integer.
        if (info.optionId == GameSignalManager.getInstance().Level_Insert_Controller_Times_ID){
            GameSignalManager.getInstance().Level_Insert_Controller_Times = int.Parse(info.value);
        }
        if (info.optionId == GameSignalManager.getInstance().Box_GiveUp_Controller_Times_ID){
            GameSignalManager.getInstance().Box_GiveUp_Controller_Times = int.Parse(info.value);
        }
    }

    void Ios_RedGiftCheck(){
        // Queries option 1501 for the running app version, on iPhone only and only until
        // isIosShowBox is set.
        if (Application.platform == RuntimePlatform.IPhonePlayer && !GameSignalManager.getInstance().isIosShowBox){
            MessageSender.CsSystem_VersionController (Application.version, "1501");
        }
    }

    void InsertShowCheck(){
        // Asks for each insert-ad switch of the current platform that is still off, so one call
        // sends zero to two requests.
        if (Application.platform == RuntimePlatform.IPhonePlayer) { 
            if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios) {
                MessageSender.CsSystem_VersionController (Application.version, GameSignalManager.getInstance().InsertAd_id_level_ios);
            }
            if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_ios) {
                MessageSender.CsSystem_VersionController (Application.version, GameSignalManager.getInstance().InsertAd_id_box_ios);
            }
        }

        if (Application.platform == RuntimePlatform.Android) { 
            if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_android) {
                MessageSender.CsSystem_VersionController (Application.version, GameSignalManager.getInstance().InsertAd_id_level_android);
            }
            if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_android) {
                MessageSender.CsSystem_VersionController (Application.version, GameSignalManager.getInstance().InsertAd_id_box_android);
            }
        }
    }

    void InsertCheck_Times(){
        // While a count still equals 99999 it is requested under version "default"; once
        // VersionController stores the server's number the request stops.
        if (GameSignalManager.getInstance().Level_Insert_Controller_Times == 99999){
            MessageSender.CsSystem_VersionController ("default", GameSignalManager.getInstance().Level_Insert_Controller_Times_ID);
        }
        if (GameSignalManager.getInstance().Box_GiveUp_Controller_Times == 99999) {
            MessageSender.CsSystem_VersionController ("default", GameSignalManager.getInstance().Box_GiveUp_Controller_Times_ID);
        }
   
    }

    void ScVersionController_back(IEvent e){
        ScVersionController_backType info = (ScVersionController_backType)e.data;
        Debug.LogFormat("[NetMessage] gpv版本控制返回准备分析派发 {0}",info);
        // Cleared on arrival; then every item is scanned, and only value1 "1" enables an option.
        GameSignalManager.getInstance ().isSendGPV_Controller = false;
        for (int i = 0;i<info.items.Length;i++) {
            // Option 2001 applies on every platform and takes value2 as the count: value1 "1" with
            // value2 "3" opens all inserts with a count of 3.
            if (info.items [i].optionId == "2001" && info.items [i].value1 == "1") {
                GameSignalManager.getInstance ().gpv_all_insert_open = true;
                GameSignalManager.getInstance ().gpv_all_insert_times = int.Parse(info.items [i].value2);
            }

            // Option 2002 is read only on Android and 2003 only on iPhone, feeding the box
            // switches checked by GetRedGiftReceiveInfo and OpenRedGiftSendSingle.
            if (Application.platform == RuntimePlatform.Android) {
                if (info.items [i].optionId == "2002" && info.items [i].value1 == "1") {
                    GameSignalManager.getInstance ().gpv_android_box_open = true;
                }
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                if (info.items [i].optionId == "2003" && info.items [i].value1 == "1") {
                    GameSignalManager.getInstance ().gpv_ios_box_open = true;
                }
            }
        }
    }

    void CsVersionController_All()
    {
        MessageSender.CsVersionController_All();
    }
}

    
//data
public class UICommandData{
    /// <summary>
    /// UIname is the UI_View_Dic key and IsShow the wanted visibility.
    /// </summary>
    public int UIname;
    public bool IsShow;
    /// <summary>
    /// Stays 0 with the two-argument constructor; nothing in UICommand reads it.
    /// </summary>
    public int UIState;

    public UICommandData(int uiName,bool isShow){
        UIname = uiName;
        IsShow = isShow;
    }

    public UICommandData(int uiName, bool isShow,int uiState){
        UIname = uiName;
        IsShow = isShow;
        UIState = uiState;
    }
        
}
