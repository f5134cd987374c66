/// <summary>
/// Screen ids, the keys of Model.UI_View_Dic.
/// </summary>
public class UIName
{
    public const int MenuUI = 0;
    public const int TriangleUI = 1;
    public const int RedGiftAdUI = 2;
    public const int LevelUpUI = 3;
    public const int OverUI = 4;
    public const int ShopUI = 5;
    public const int TurnUI = 6;
}

/// <summary>
/// Red packet types, as the server knows them.
/// </summary>
public class RedGiftState
{
    public const int Common = 1;
    public const int CanDoubleBox = 2;
}
