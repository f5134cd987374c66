using LitJson;
using UnityEngine;

/// <summary>
/// The game options, read once from Resources/GameOption.
/// </summary>
public class GameDefManager
{
    public static readonly GameDefManager INSTANCE = new GameDefManager();

    private JsonData options;

    public int GetGameOptionInt(int id)
    {
        if (options == null)
        {
            options = JsonMapper.ToObject(Resources.Load<TextAsset>("GameOption").text);
        }
        return (int)options[id.ToString()];
    }
}
