/*
 * Mediates the menu view and the red-packet (box) flow. OnRegister wires five view button events
 * to requests on the shared dispatcher and subscribes to five dispatcher replies, whose payloads
 * it casts and hands to view methods. It then refreshes the coin text and dispatches Meun_Command.
 * Reply handlers check view for null before touching it. Other public methods let outside code
 * trigger info requests, a resend cooldown, the one-time guide and the new-level tip.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;

public class NewMenuMediator : EventMediator
{
    [Inject]
    public NewMenuView view { get; set; }
    [Inject]
    public Model model { get; set; }

    /// <summary>
    /// Seconds that OpenSendDouleInfoCD waits before OpenCD sets IsSendDoubleBoxSendInfoCD back to
    /// true.
    /// </summary>
    public float DoubleBoxSendInfoCD = 15f;
    public bool IsSendDoubleBoxSendInfoCD = true;

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(NewMenuView.Event_OnClickBoxBtn, OnClickBoxBtn);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickSuccConBoxOpenBtn, OnClickSuccConBoxOpenBtn);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickTriangleBtn, OnClickTriangleBtn);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickCanDoubleBoxIcon, OpenCanDoubleBoxFirst);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickDoubleBtn, OnClickDoubleBtn);

        dispatcher.AddListener("Menu_ResetNowCoinText", ResetNowCoinText);
        dispatcher.AddListener("Box_SuccBackSingle", Box_SuccBackSingle);
        dispatcher.AddListener("Box_CanDoubleBoxInfoBack", Box_CanDoubleBoxInfoBack);
        dispatcher.AddListener("Box_SuccBackCanDoubleFirst", SuccBackCanDoubleFirst);
        dispatcher.AddListener("Box_SuccBackCanDoubleScend", SuccBackCanDoubleSecond);

        ResetNowCoinText();

        dispatcher.Dispatch("Meun_Command");
    }
    void OnClickBoxBtn()
    {
        //红包
        dispatcher.Dispatch("UIController_Send_BallGetMyEat");
    }

    void ResetNowCoinText()
    {
        if (view != null)
        {
            view.ResetNowCoinText(model);
        }
    }

    public void SendPassBoxInfo()
    {
        // The token is cleared before the request, so NewMenuView.ShowSuccCon shows the ad
        // container rather than the box until a token is stored again.
        model.redGiftToken_Common = "";
        dispatcher.Dispatch("UIController_GetRedGiftReceiveInfo", RedGiftState.Common);//获取红包信息
    }
    void OnClickSuccConBoxOpenBtn()
    {
        dispatcher.Dispatch("UIController_Send_Ball_openBallSingle", RedGiftState.Common);
    }




    void Box_SuccBackSingle(IEvent e)
    {
        if (view != null)
        {
            // The cast throws InvalidCastException if the event carries any other payload type.
            ScBall_openBallSingle payload = (ScBall_openBallSingle)e.data;
            view.Box_SuccBackSingle(payload);
        }
    }

    void OnClickTriangleBtn()
    {
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.TriangleUI, true));
    }

    public void SendCanDoubleBoxInfo()
    {
        if (view != null)
        {
            if (!view.canDoubleBoxIcon.activeSelf)//红包如果在当前场景下，为显示状态之下，则不会发送协议查询
            {
                dispatcher.Dispatch("UIController_GetRedGiftReceiveInfo", RedGiftState.CanDoubleBox);//获取金额状态
            }
        }
    }

    void Box_CanDoubleBoxInfoBack(IEvent e)
    {
        if (view != null)
        {
            ScBallGetBallState backData = (ScBallGetBallState)e.data;
            // Only resultCode 0 shows the icon; any other code leaves it as it is.
            if (backData.resultCode == 0)
            {
                if (!view.canDoubleBoxIcon.activeSelf)
                {
                    view.canDoubleBoxIcon.SetActive(true);
                    // Integer Random.Range excludes its upper bound, so point is 0 to 3. Point 0
                    // takes the final else branch, giving four positions with equal odds.
                    var point = UnityEngine.Random.Range(0, 4);
                    Vector3 pos;
                    if (point == 1)
                    {
                        pos = new Vector3(-76, -37, 0);
                    }
                    else if (point == 2)
                    {
                        pos = new Vector3(43, -300, 0);
                    }
                    else if (point == 3)
                    {
                        pos = new Vector3(202, 148, 0);
                    }
                    else
                    {
                        pos = new Vector3(-270, -122, 0);
                    }
                    // localPosition is relative to the icon's parent.
                    view.canDoubleBoxIcon.transform.localPosition = pos;
                }
            }
        }
    }

    void OpenCanDoubleBoxFirst()
    {
        dispatcher.Dispatch("UIController_Send_Ball_openBallSingle", RedGiftState.CanDoubleBox);//抢到2倍的红包
    }

    void SuccBackCanDoubleFirst(IEvent e)
    {
        if (view != null)
        {
            ScBall_openBallSingle payload = (ScBall_openBallSingle)e.data;
            view.SuccBackCanDoubleFirst(payload);
        }
    }

    void OnClickDoubleBtn()
    {
        dispatcher.Dispatch("UIController_Send_Ball_openBallDouble");
    }
    void SuccBackCanDoubleSecond(IEvent e)
    {
        if (view != null)
        {
            ScBall_openBallMultiple payload = (ScBall_openBallMultiple)e.data;
            view.SuccBackCanDoubleSecond(payload);
        }
    }

    public void OpenSendDouleInfoCD()
    {
        // Invoke finds OpenCD by name and runs on scaled time. Renaming OpenCD breaks this without
        // a compile error, and a time scale of 0 holds the timer.
        Invoke("OpenCD", DoubleBoxSendInfoCD);
    }
    void OpenCD()
    {
        IsSendDoubleBoxSendInfoCD = true;
    }

    //pc引导
    public void CloseDoubleIcon()
    {
        if (view != null)
        {
            view.canDoubleBoxIcon.SetActive(false);
        }
    }


    public void ShowGuideUI()
    {
        // GuideState is set to 1 before the guide shows, so the guide appears at most once per
        // saved preferences.
        if (PlayerPrefs.GetInt("GuideState", 0) == 0)
        {
            PlayerPrefs.SetInt("GuideState", 1);
            // Pausing scaled time also freezes Invoke timers until NewMenuView.OnClickGuideCon
            // sets the scale back to 1.
            Time.timeScale = 0;
            view.ShowGuideUI();
        }
    }
    //新关通知
    public void ShowGuoGuanTips(bool visible)
    {
        // guoguanTips is only found when NewMenuView.Init ran in PlayScene; in any other scene it
        // stays null and this line throws.
        view.guoguanTips.SetActive(visible);
    }
}
