/*
 * Returns the dispatcher of the first context created, for code that has no injection.
 */
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class StrangeIocUtils
{
    public static IEventDispatcher GetContextDispatcher()
    {
        return MVCSContext.firstContext.dispatcher;
    }
}
