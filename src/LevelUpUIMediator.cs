/*
 * Connects the level-up screen to the model and the app-wide dispatcher. On registration it
 * initialises the view, listens for the view's two events and stores the view under
 * UIName.LevelUpUI in model.UI_View_Dic so other code can look it up; OnRemove only detaches the
 * listeners. Leaving the screen hides it and any visible RedGiftAdUI, then requests the menu
 * screen. It also advances a per-level counter that, at its threshold on iOS or Android,
 * dispatches Clear_CreatBallNum.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class LevelUpUIMediator : EventMediator
{
    [Inject]
    public LevelUpUIView view { get; set; }

    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.init();
        view.dispatcher.AddListener(LevelUpUIView.BackToMenu, onViewClicked);
        view.dispatcher.AddListener(LevelUpUIView.Event_ReSetLevelTipsText, ReSetLevelTipsText);
        // Dictionary.Add throws if the key is already present, so a second registration under
        // LevelUpUI fails here.
        model.UI_View_Dic.Add(UIName.LevelUpUI, this.view);
    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener(LevelUpUIView.BackToMenu, onViewClicked);
        view.dispatcher.RemoveListener(LevelUpUIView.Event_ReSetLevelTipsText, ReSetLevelTipsText);
        Debug.Log("Mediator OnRemove");
    }


    void onViewClicked()
    {
        view.ShowVisible(false);
        View _view;
        model.UI_View_Dic.TryGetValue(UIName.RedGiftAdUI, out _view);
        // TryGetValue leaves _view null when RedGiftAdUI was never registered, and Unity's object
        // truth test then skips the hide.
        if (_view && _view.gameObject.activeSelf)
        {
            _view.ShowVisible(false);
        }
        dispatcher.Dispatch("LevelUpUI_LevelUpToOtherScreen", new UICommandData(UIName.MenuUI, true));
        //关卡插屏计数
        if (model.GetLevel("") > GameDefManager.INSTANCE.GetGameOptionInt(1405))
        {
            GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur++;
            // Example with a threshold of 3: three qualifying clicks take the count to 1, 2, 3,
            // and the third dispatches and resets it to 0. If the platform flag is off, or the
            // platform is neither iOS nor Android, the count is not reset and keeps rising, so
            // this check passes again on each later click.
            if (GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur >= GameSignalManager.getInstance().Level_Insert_Controller_Times)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur = 0;
                    }
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    if (GameSignalManager.getInstance().isCanShow_Level_InsertAd_android)
                    {  
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur = 0;
                    }
                }
            }
        }
    }

    void ReSetLevelTipsText()
    {
        view.ReSetLevelTipsText(model);
    }
}
