/*
 * Relays each TopUI_Command_FlyEffect payload unchanged as TopUI_FlyEffect, staying retained so
 * its listener keeps firing.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;


public class TopUICommand : EventCommand{
    [Inject]
    public Model model{get;set;}

    public override void Execute(){
        Retain ();
        dispatcher.AddListener ("TopUI_Command_FlyEffect", FlyEffect);
    }

    void FlyEffect(IEvent evt){
        dispatcher.Dispatch ("TopUI_FlyEffect", evt.data);
    }
}
