/*
 * Forwards each ShopUI_ToOtherScreen payload unchanged to UIController_ToOtherScreen, so shop
 * screen switches reach the shared UI handler.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;


public class ShopUICommand : EventCommand{
    [Inject]
    public Model model{get;set;}

    public override void Execute(){
        Retain ();
        dispatcher.AddListener ("ShopUI_ToOtherScreen", Shop_ShopToOtherScreen);
    }

    void Shop_ShopToOtherScreen(IEvent evt){
        dispatcher.Dispatch ("UIController_ToOtherScreen", evt.data);
    }
}
