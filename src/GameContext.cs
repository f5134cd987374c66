/*
 * Sets up the game's StrangeIoC context: four singletons, three view-to-mediator pairs and the
 * commands bound to ContextEvent.START. On launch it creates SettingManager and dispatches the
 * startup requests for switches, interstitial checks and the wallet. Because the bindings are
 * singletons, every class that injects Model, SettingManager or the message sender shares one
 * instance.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;

public class GameContext : MVCSContext
{
    public GameContext(ContextView view) : base(view)
    {
    }

    protected override void mapBindings()
    {
        injectionBinder.Bind<Model>().ToSingleton();
        injectionBinder.Bind<GameProperties>().ToSingleton();
        injectionBinder.Bind<Ball2kMessageSender>().ToSingleton();
        injectionBinder.Bind<SettingManager>().ToSingleton();

        mediationBinder.Bind<NewMenuView>().To<NewMenuMediator>();
        mediationBinder.Bind<LevelUpUIView>().To<LevelUpUIMediator>();
        mediationBinder.Bind<OverUIView>().To<OverUIMediator>();

        // All three commands are bound to START, so they are in place before Launch dispatches the
        // events below.
        commandBinder.Bind(ContextEvent.START).To<UICommand>().To<ShopUICommand>().To<TopUICommand>();
    }

    public override void Launch()
    {
        // base.Launch runs first; the requests after it rely on the START commands being bound.
        base.Launch();
        // the stored locale applies from the start
        injectionBinder.GetInstance<SettingManager>();
        // the server's switches and the wallet; the first wallet reply only fills the coin text
        dispatcher.Dispatch("UIController_CsVersionController_All");
        dispatcher.Dispatch("UIController_InstertShowCheck");
        dispatcher.Dispatch("UIController_InstertCheck_Times");
        dispatcher.Dispatch("UIController_Ios_RedGiftCheck");
        dispatcher.Dispatch("UIController_Send_BallGetMyEat");
    }
}
