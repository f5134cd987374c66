/*
 * Mediates the game-over screen. OnRegister initialises the view, listens for six view events and
 * registers the view under UIName.OverUI in model.UI_View_Dic, and OnRemove detaches the same six
 * listeners. Button handlers hide the view and dispatch menu, restart or continue requests; the
 * continue path runs only after a rewarded video. onShow and Event_ChoiceUIState push model state
 * into the view.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// 游戏结束界面 
/// </summary>
public class OverUIMediator : EventMediator
{
    [Inject]
    public OverUIView view { get; set; }

    [Inject]
    public Model model { get; set; }


    public override void OnRegister()
    {
        view.init();

        view.dispatcher.AddListener("BackToMenu", onViewClicked);
        view.dispatcher.AddListener("ADPLAYMenu", onViewADClicked);
        view.dispatcher.AddListener("RESTMenu", onViewRestClicked);
        view.dispatcher.AddListener("Show", onShow);
        view.dispatcher.AddListener("Event_OnClickCloseBtn", OnClickCloseBtn);
        view.dispatcher.AddListener("Event_ChoiceUIState", Event_ChoiceUIState);
        // Dictionary.Add throws if OverUI is already registered.
        model.UI_View_Dic.Add(UIName.OverUI, this.view);

    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener("BackToMenu", onViewClicked);
        view.dispatcher.RemoveListener("ADPLAYMenu", onViewADClicked);
        view.dispatcher.RemoveListener("RESTMenu", onViewRestClicked);
        view.dispatcher.RemoveListener("Show", onShow);
        view.dispatcher.RemoveListener("Event_OnClickCloseBtn", OnClickCloseBtn);
        view.dispatcher.RemoveListener("Event_ChoiceUIState", Event_ChoiceUIState);
        Debug.Log("Mediator OnRemove");
    }

    void onShow()
    {
        // When the wallet is missing, -999 is passed in place of the wallet's withdrawal amount.
        if (model.myEat != null && model.myEat.wallet != null)
            view.ShowcurNum(model.GetScore(""), model.GetHighestScore(""), (float)model.myEat.wallet.moreXWithdrawalAmount);
        else
            view.ShowcurNum(model.GetScore(""), model.GetHighestScore(""), -999f);
    }

    void onViewClicked()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("OverUI_OverToOtherScreen", new UICommandData(UIName.MenuUI, true));
    }


    void onViewADClicked()
    {
        // AdPlayerComplete runs on this GameObject once the video ends
        ToponAdManager.Instance.ShowVideo(EventSource.OverADBtn, view.gameObject, "AdPlayerComplete");
    }
    void onViewRestClicked()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("OverUI_RestGame");
    }

    /// <summary>
    /// Reached only by name through the video callback, so its name must match the string passed in
    /// onViewADClicked.
    /// </summary>
    void AdPlayerComplete()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("OverUI_ContinueGame");
    }

    void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }

    void Event_ChoiceUIState()
    {
        // The model flag picks between the view's two layouts: 2 when it is set, 1 otherwise.
        if (model.isGameOverToOverUI)
        {
            view.ShowUI(2);
        }
        else
        {
            view.ShowUI(1);
        }
    }
}
