/// <summary>
/// Holds the default locale, zh_CN, as an injectable singleton.
/// </summary>
public class GameProperties
{
    public string DefaultLocale = "zh_CN";
}
