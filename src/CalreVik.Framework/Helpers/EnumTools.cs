/*
 * Extension helpers that use reflection on an enum member's field to read its DisplayAttribute
 * name or its DescriptionAttribute text, fill placeholders in that text with arguments, parse
 * strings into enum values and list an enum's values. The formatting method builds on the
 * description lookup and logs to the class logger when formatting fails.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using NamedAttribute = System.ComponentModel.DataAnnotations.DisplayAttribute;
using NLog;

namespace CalreVik.Framework.Helpers;

/// <summary>
///     Helpers for Enum values
/// </summary>
public static class EnumTools
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public static string GetDescriptionFormat(this Enum value, params object[] args)
    {
        var result = GetDescription(value);
        try
        {
            // A missing description makes the format string null, and string.Format then throws.
            // Placeholders beyond the supplied args throw too, e.g. "{0} of {1}" with one arg. In
            // both cases the raw text, or null, is returned instead.
            return string.Format(result, args);
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Invalid call to GetDescriptionFormat for translation with value '" + result + "' with args count " + args.Length);
            return result;
        }
    }

    /// <summary>
    ///     Gets the name attribute of the enum
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string GetName(this Enum value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }

        // ToString gives the member name, so a value that matches no single member, such as an
        // undefined number or a combined flag value, finds no field and falls into the exception
        // below.
        var fieldInfo = value.GetType().GetField(value.ToString());

        if (fieldInfo == null)
        {
            throw new ArgumentException("The value " + value + " does not exist in enum", "value");
        }

        var namedAttibutes = (NamedAttribute[]) fieldInfo.GetCustomAttributes(typeof (NamedAttribute), false);
        string result = null;
        // Only the first attribute counts, and a member without one yields null.
        if (namedAttibutes.Length != 0)
        {
            result = namedAttibutes[0].Name;
        }

        return result;
    }

    /// <summary>
    ///     Gets the description attribute of the enum
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string GetDescription(this Enum value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }

        var fieldInfo = value.GetType().GetField(value.ToString());

        if (fieldInfo == null)
        {
            throw new ArgumentException("The value " + value + " does not exist in enum", "value");
        }

        var descriptionAttributes = (DescriptionAttribute[]) fieldInfo.GetCustomAttributes(typeof (DescriptionAttribute), false);
        string result = null;
        if (descriptionAttributes.Length != 0)
        {
            result = descriptionAttributes[0].Description;
        }

        return result;
    }

    /// <summary>
    ///     Convert an enum to its value
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="value"></param>
    /// <param name="ignoreCase"></param>
    /// <returns></returns>
    public static T Parse<T>(this string value, bool ignoreCase = false) where T: struct
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enum type. Was : " + typeof(T).Name);
        }
        try
        {
            // Enum.Parse also accepts numeric strings and comma-separated names. A null or unknown
            // name is rethrown as an ArgumentException that carries the original error.
            return (T)Enum.Parse(typeof(T), value, ignoreCase);
        }
        catch (Exception ex)
        {
            throw new ArgumentException("Unable to parse " + value + " as a possible value of enum " + typeof(T).Name, ex);
        }
    }

    /// <summary>
    ///     Return Enum values as a collection
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static IEnumerable<T> GetValues<T>() where T :struct
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enum type. Was : " + typeof(T).Name);
        }
        // The values come back sorted by their underlying number.
        return Enum.GetValues(typeof(T)).Cast<T>();
    }

}
