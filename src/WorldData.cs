/// <summary>
/// The world chosen on the start screen.
/// </summary>
public class WorldData
{
    public static int world;
}

/// <summary>
/// The world the map screen opens on.
/// </summary>
public class SelectMapTouch
{
    public static int world;
}
