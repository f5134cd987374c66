using strange.extensions.context.impl;

/// <summary>
/// The scene's context view: the game starts here.
/// </summary>
public class GameRoot : ContextView
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        context = new GameContext(this);
    }
}
