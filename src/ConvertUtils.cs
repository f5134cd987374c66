/*
 * Converts a value to T with Convert.ChangeType under the invariant culture, so "0.5" parses as
 * 0.5 whatever the device's locale.
 */
using System;
using System.Globalization;

public class ConvertUtils
{
    public static T ConvertTo<T>(object value)
    {
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }
}
