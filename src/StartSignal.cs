/*
 * Parameterless strange signal type, so dispatching it passes no arguments.
 */
using strange.extensions.context.api;
using strange.extensions.signal.impl;

public class StartSignal : Signal {

}
