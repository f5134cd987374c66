/// <summary>
/// The locale the game speaks.
/// </summary>
public class LocaleContextHolder
{
    private static string locale = "";

    public static string GetLocale()
    {
        return locale;
    }

    // an empty locale keeps the current one
    public static void SetLocale(string newLocale)
    {
        if (!string.IsNullOrEmpty(newLocale))
        {
            locale = newLocale;
        }
    }
}
